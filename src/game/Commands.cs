/*
 * Holds three pooled unit commands that follow one pattern. Set stores the arguments, and Do
 * applies them to the given unit: damage through Hit, a move target from the x100 and y100 values
 * through SetMoveTarget, or an attack target through SetAttackTarget. Release hands the object
 * back to its type's Pool for reuse.
 */
namespace game
{
    using d2;

    public class DamageUnitCommand : IUnitCommand
    {
        public Damage _damage;

        public void Set(Damage damage)
        {
            this._damage = damage;
        }

        public void Do(BaseUnit unit)
        {
            unit.Hit(_damage);
        }

        public void Release()
        {
            // After Release the pool may hand this instance out again, so callers must stop using
            // it. Set overwrites every field on reuse.
            Pool<DamageUnitCommand>.Instance.Release(this);
        }
    }

    public class MoveUnitCommand : IUnitCommand
    {
        public int _x100;
        public int _y100;
        public bool _force;

        public void Set(int x100, int y100, bool force)
        {
            this._x100 = x100;
            this._y100 = y100;
            // _force is passed through unchanged to SetMoveTarget along with both coordinates.
            this._force = force;
        }

        public void Do(BaseUnit unit)
        {
            unit.SetMoveTarget(_x100, _y100, _force);
        }

        public void Release()
        {
            Pool<MoveUnitCommand>.Instance.Release(this);
        }
    }

    public class AttackUnitCommand : IUnitCommand
    {
        public BaseUnit _target;

        public void Set(BaseUnit target)
        {
            this._target = target;
        }

        public void Do(BaseUnit unit)
        {
            unit.SetAttackTarget(_target);
        }

        public void Release()
        {
            Pool<AttackUnitCommand>.Instance.Release(this);
        }
    }
}
