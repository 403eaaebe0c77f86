/*
 * A projectile-spawning unit whose turret turns separately from its hull and which can keep
 * shooting during a forced move. Create and DestroyUnit take the unit from its Pool and return it.
 * OnInitEnd clears the forced-move flag. OnMoveForce steps toward _movePos and fires at the
 * current or nearest enemy in range once the turret faces it. OnAttack and OnCool call
 * MoveOnAttack first, so a forced move keeps advancing during the attack and cooldown states.
 */
namespace game
{
    using d2;

    public class TurretProjectileSpawnerUnit : ProjectileSpawnerUnit
    {
        private bool _moveForce;

        public static BaseUnit Create()
        {
            return Pool<TurretProjectileSpawnerUnit>.Instance.Acquire();
        }

        protected override void DestroyUnit()
        {
            // Base teardown runs before the instance goes back to the pool, where Create may hand
            // it out again.
            this.DestroyBase();
            Pool<TurretProjectileSpawnerUnit>.Instance.Release(this);
        }

        protected override void OnInitEnd()
        {
            base.OnInitEnd();
            // Clearing the flag on init keeps a reused instance from continuing a previous owner's
            // forced move.
            this._moveForce = false;
        }

        protected override bool RotateToTarget()
        {
            // Only _turretRotation turns toward the target, and the unchanged hull _rotation goes
            // to the view. The result says whether GetRotationToTarget found the target within its
            // angle.
            int rotation = Physics.LookRotation(_pos, this._target._pos);
            bool targetInAngle = false;
            Unit.Rotate(ref this._turretRotation, BaseUnit.GetRotationToTarget(this._turretRotation, rotation, this._props._rotateSpeed, out targetInAngle));
            this._view.OnRotate(this._rotation, this._turretRotation);
            return targetInAngle;
        }

        protected override void GetFirePos(Vector firePos)
        {
            // The fire point circles the unit with the turret: its angle is the turret rotation
            // plus a fixed offset, passed through Math.WrapTo360, at _firePosDistance from _pos.
            firePos.SetByRotation(Math.WrapTo360(_turretRotation + _firePosRotation), _firePosDistance, _pos);
        }

        protected override void OnMoveForce()
        {
            this._moveForce = true;
            // Within one step, meaning distance at most _speed, the unit snaps to _movePos unless
            // colliding, then stops and clears the flag. For example, with speed 5 and 3 left it
            // arrives this step.
            if (this._pos.Distance(_movePos) <= this._props._speed)
            {
                if (! CheckCollision())
                {
                    this._pos.Set(this._movePos);
                }
                this.SetState(BaseUnit.STATE.STOP_ONLY);
                this._moveForce = false;
            }
            else
            {
                this.MoveForward();
                if (! CheckCollision())
                {
                    this.RotateToMovePos();
                }
                // Uses the remembered target first and otherwise looks for the nearest enemy. A
                // target outside the squared min–max range band triggers a new nearest-enemy
                // search instead of a shot.
                if (this._targetId.Exist() || this.SetNearestEnemy())
                {
                    if (this._pos.CheckBetweenRangePow2(_target._pos, this._minRangePow2, this._maxRangePow2))
                    {
                        if (this.RotateToTarget())
                        {
                            this._targetPos.Set(this._target._pos);
                            this.Attack();
                        }
                    }
                    else
                    {
                        this.SetNearestEnemy();
                    }
                }
            }
        }

        protected override void OnAttack()
        {
            MoveOnAttack();
            base.OnAttack();
        }

        protected override void OnCool()
        {
            MoveOnAttack();
            base.OnCool();
        }

        protected void MoveOnAttack()
        {
            // Does nothing unless a forced move is under way. Unlike OnMoveForce, arriving here
            // neither stops the unit nor clears the flag.
            if (! this._moveForce)
            {
                return;
            }

            if (this._pos.Distance(_movePos) <= this._props._speed)
            {
                if (!CheckCollision())
                {
                    this._pos.Set(this._movePos);
                }
            }
            else
            {
                this.MoveForward();
                if (!CheckCollision())
                {
                    this.RotateToMovePos();
                }
            }

        }

        public TurretProjectileSpawnerUnit()
        {
        }
    }
}
