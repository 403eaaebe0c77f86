/*
 * Keeps one free list per type T, created on first Instance access, which also registers the
 * list's Clear with PoolManager; Acquire pops a released object or constructs a new one.
 */
using System.Collections.Generic;

namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.Pool
public class Pool<T> where T : new() {

    static Pool<T> _inst = null;

    Stack<T> _free = new Stack<T>();

    public static Pool<T> Instance {
        get {
            if (_inst == null) {
                _inst = new Pool<T>();
                PoolManager.Add(_inst._free.Clear);
            }
            return _inst;
        }
    }

    public T Acquire() {
        // A popped object comes back in whatever state it was released in, so callers
        // re-initialise it.
        return _free.Count > 0 ? _free.Pop() : new T();
    }

    public void Release(T obj) {
        _free.Push(obj);
    }
}

} // namespace d2 {
