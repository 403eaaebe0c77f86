using System.Collections.Generic;

namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.Unit
public class Unit {

    public int _id;
    public Vector _pos = new Vector();
    public int _rotation;
    /// <summary>
    /// The physics units whose boxes overlap this one, refilled by every Physics.Update.
    /// </summary>
    public List<Unit> _collided = new List<Unit>();
    public int _weight;
    public AABB _aabb = new AABB();

    public int _layerBit;
    public int _width;
    public int _height;
    /// <summary>
    /// True while the unit collides, can be found and Exists.
    /// </summary>
    public bool _physics;
    /// <summary>
    /// True while Physics updates the unit.
    /// </summary>
    public bool _alive;
    public Cell _cell;

    public void Initialize(int id, int layerBit, Vector pos, int rotation, int width, int height, bool physics) {
        _id = id;
        _layerBit = layerBit;
        _pos.Set(pos);
        _rotation = rotation;
        _width = width;
        _height = height;
        _physics = physics;
        _collided.Clear();
        _aabb.Set(_pos, _width, _height);
        Physics.Add(this);
    }

    public virtual void Update() {
    }

    public void Move(Vector v) {
        _pos.Add(v);
    }

    public void Rotate(int rotation) {
        Rotate(ref _rotation, rotation);
    }

    public static void Rotate(ref int rotation, int delta) {
        rotation = Math.WrapTo360(rotation + delta);
    }

    /// <summary>
    /// The unit stops colliding, being found and existing, but is still updated.
    /// </summary>
    public void RemovePhysics() {
        Physics.RemovePhysics(this);
    }

    /// <summary>
    /// The unit leaves the simulation.
    /// </summary>
    public void Destroy() {
        Physics.Remove(this);
    }
}

} // namespace d2 {
