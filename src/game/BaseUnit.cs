/*
 * Runs one battle unit's frame: Update drains the queued commands, then dispatches on STATE to a
 * handler that moves, turns, picks targets or fires. Moving states pair with stopping states: a
 * mover switches to its stop counterpart once the target is between min and max range, and the
 * stop handler switches back when even the nearest enemy is outside it. Stop handlers record
 * _lastStopState so COOL can return there after the attack cooldown. Hit lowers HP, and at zero
 * Die broadcasts ON_DIE and removes physics. The unit is destroyed at once or after a delay spent
 * in DEAD. Static scratch vectors are shared by every instance and hold values only within one
 * call.
 */
using d2;
using System.Collections.Generic;

namespace game
{
    public class BaseUnit : Unit
    {
        /// <summary>
        /// Only MOVE gives a nonzero CurrentSpeed (see SetState). NONE and DESTROY run no per-frame
        /// logic in Update.
        /// </summary>
        public enum STATE
        {
            NONE, MOVE, STOP, MOVE_FORCE, STOP_ONLY, MOVE_ATTACK, STOP_ATTACK, MOVE_TARGET, STOP_TARGET, MOVE_COMBAT, STOP_COMBAT, ATTACK, ATTACK2, COOL, DEAD, DESTROY
        }

        /// <summary>
        /// Scratch vector for CheckBehind/CheckLeft, rewritten on every call.
        /// </summary>
        protected static Vector _checker = new Vector();
        protected static Vector _hitPos = new Vector();

        /// <summary>
        /// Scratch pair: Init uses them to measure the fire offset, and LineRectIntersect uses _v1
        /// as the segment end.
        /// </summary>
        private static Vector _v1 = new Vector();
        private static Vector _v2 = new Vector();

        protected static List<Unit> _enemiesInRange = new List<Unit>();
        /// <summary>
        /// One array reused by every Die call, so each death overwrites the previous message's
        /// contents.
        /// </summary>
        private static int[] onDieParam = new int[3];

        /// <summary>
        /// Indexed by the side's int value, so only the two sides that fit in a length-2 array can
        /// be stored.
        /// </summary>
        protected static STATE[] startState = new STATE[2];

        public int Id { get { return _id; } }
        public IUnitView View { get { return _view; } }
        public SIDE Side { get { return _side; } }
        public SIDE OppSide { get { return CONSTANT.OPP_SIDES[(int)_side]; } }
        public int OppLayerMask { get { return CONSTANT.OPP_LAYER_MASK[(int)_side]; } }
        /// <summary>
        /// Adds bit 2 (NONE_LAYER_MASK) to the opposing side's layer bit.
        /// </summary>
        public int TargetLayerMask { get { return CONSTANT.OPP_LAYER_MASK[(int)_side] | CONSTANT.NONE_LAYER_MASK; } }
        public STATE State { get { return _state; } }
        public int CurHp { get { return _curHp; } }
        public UID Uid { get { return _props._uid; } }
        public UNIT_TYPE Type { get { return _props._type; } }
        public ATTACK_TYPE AttackType { get { return _props._attackType; } }
        public int Hp { get { return _props._hp; } }
        public int MinRange { get { return _props._minRange; } }
        public int MaxRange { get { return _props._maxRange; } }
        public int MultiFireSize { get { return _props._multiFireSize; } }
        public int Radius { get { return _props._radius; } }
        public int Coin { get { return _props._coin; } }
        public NATION Nation { get { return _props._nation; } }
        public int CurrentSpeed { get { return _currentSpeed; } }

        protected IUnitView _view;
        protected SIDE _side;
        protected STATE _state;
        /// <summary>
        /// The stop state that OnCool returns to once the cooldown has elapsed.
        /// </summary>
        protected STATE _lastStopState;

        protected Vector _firePos = new Vector();
        protected Vector _forward;

        protected int _curHp;
        protected int _altitude;
        protected int _turretRotation;

        /// <summary>
        /// The reference is only followed after Physics.Exist(_targetId) passes, because Die
        /// removes a unit from physics before it is destroyed.
        /// </summary>
        protected BaseUnit _target;
        protected int _targetId;
        /// <summary>
        /// Die also writes this, so in DEAD it holds the death frame that the destroy delay counts
        /// from.
        /// </summary>
        protected int _lastAttackFrame;

        /// <summary>
        /// Hides the base class field with the game's Props type.
        /// </summary>
        protected new Props _props;

        protected List<IUnitCommand> _commandList = new List<IUnitCommand>();

        protected int _currentSpeed;

        /// <summary>
        /// Fire offset held as angle plus distance so GetFirePos can rotate it with the hull.
        /// </summary>
        protected int _firePosRotation;
        protected int _firePosDistance;

        /// <summary>
        /// Squared ranges let range checks compare squared distances without a square root.
        /// </summary>
        protected int _minRangePow2;
        protected int _maxRangePow2;

        protected Damage _damage;

        protected Vector _targetPos = new Vector();
        protected Vector _movePos = new Vector();

        protected const int CHECK_FRAME_MOD = 4;
        /// <summary>
        /// id % CHECK_FRAME_MOD spreads nearest-enemy rescans across four frames.
        /// </summary>
        protected int _checkFrameMod;

        protected const int CCW = 1;
        protected const int CW = -1;
        /// <summary>
        /// Turn direction while colliding; 0 means none has been chosen for the current collision
        /// run.
        /// </summary>
        protected int _rotDir;
        protected int _lastColFrame;

        protected int _sightPow2;

        public BaseUnit() { }

        #region Init
        /// <summary>
        /// Subclass Init overrides finish before the view sees the unit, and OnInitEnd runs after
        /// the view has been notified.
        /// </summary>
        public void InvokeInit(int id, Vector pos, SIDE side, Props props, IUnitView view)
        {
            Init(id, pos, side, props, view);

            _view.OnInit(this, _pos, _rotation, _altitude);
            OnInitEnd();
        }

        /// <summary>
        /// Resets the runtime fields and clears the command queue, so calling it again on a used
        /// instance starts from a clean state.
        /// </summary>
        public virtual void Init(int id, Vector pos, SIDE side, Props props, IUnitView view)
        {
            _view = view;

            _props = props;
            _side = side;
            _state = STATE.NONE;
            _lastStopState = STATE.NONE;

            _curHp = _props._hp;
            _altitude = 0;

            _target = null;
            _targetId = -1;
            _lastAttackFrame = 0;

            // The layer bit is 1 << side, the start facing comes from the side, and _width is used
            // for both box dimensions.
            Initialize(id, 1 << (int)_side, pos, GetRotationBySide(_side), _props._width, _props._width, true);

            // _forward is the per-frame step: length _speed along the facing. RotateAll rebuilds
            // it after every turn.
            _forward = Vector.CreateByRotation(_rotation, _props._speed);
            _turretRotation = _rotation;

            _damage = Damage.GetDamageObj(_props);

            _currentSpeed = 0;

            _weight = _props._weight;

            _v1.Set(0, 0);
            // The fire offset is turned into a distance and an angle measured from the origin, so
            // it can later be rotated by the hull rotation.
            _v2.Set(_props._firePosX, _props._firePosY);

            _firePosDistance = _v1.Distance(_v2);
            _firePosRotation = Physics.LookRotation(_v1, _v2);

            _commandList.Clear();

            // For example, id 7 gives 3, so this unit rescans on frames 3, 7, 11 and so on.
            _checkFrameMod = id % CHECK_FRAME_MOD;

            _rotDir = 0;

            _lastColFrame = 0;

            _minRangePow2 = Math.Pow2(_props._minRange);
            _maxRangePow2 = Math.Pow2(_props._maxRange);

            // Sight is never less than Grid.MaxX. If _maxRange is smaller, sight is Grid.MaxX, and
            // the value is stored squared for CheckInRangePow2.
            var sight = System.Math.Max(Grid.MaxX, _props._maxRange);
            _sightPow2 = sight * sight;
        }

        protected virtual void OnInitEnd() { }
        #endregion

        public void MoveForward()
        {
            Move(_forward);
            _view.OnMove(_pos, _altitude);
        }

        public bool CheckBehind(Vector pos)
        {
            // Tests the vector from this unit to pos against the facing vector.
            return _forward.CheckBehind(_checker.SetByDiff(pos, _pos));
        }

        public bool CheckLeft(Vector pos)
        {
            return _forward.CheckLeft(_checker.SetByDiff(pos, _pos));
        }

        public bool CheckLeft(Unit rhs)
        {
            return _forward.CheckLeft(_checker.SetByDiff(rhs._pos, _pos));
        }

        public override void Update()
        {
            // Commands run first, so a state they set is handled in the same frame.
            ProcessCommand();

            switch (_state)
            {
                case STATE.MOVE: OnMove(); break;
                case STATE.STOP: OnStop(); break;

                case STATE.MOVE_FORCE: OnMoveForce(); break;
                case STATE.STOP_ONLY: OnStopOnly(); break;

                case STATE.MOVE_ATTACK: OnMoveAttack(); break;
                case STATE.STOP_ATTACK: OnStopAttack(); break;

                case STATE.MOVE_TARGET: OnMoveTarget(); break;
                case STATE.STOP_TARGET: OnStopTarget(); break;

                case STATE.MOVE_COMBAT: OnMoveCombat(); break;
                case STATE.STOP_COMBAT: OnStopCombat(); break;

                case STATE.ATTACK: OnAttack(); break;
                case STATE.ATTACK2: OnAttack2(); break;
                case STATE.COOL: OnCool(); break;
                case STATE.DEAD: OnDead(); break;
                case STATE.DESTROY: break;
            }
        }

        protected virtual void OnMove()
        {
            // Keeps the current target while it exists. Otherwise it retargets, and if no enemy is
            // left it idles this frame.
            if (!Physics.Exist(_targetId) && !SetNearestEnemy())
            { return; }

            if (_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                SetState(STATE.STOP);
                return;
            }

            // A collision steers the unit away this frame instead of turning toward the target.
            MoveForward();
            if (!CheckCollision())
            {
                RotateToMove();
            }

            // On this unit's check frame, retargets so a nearer enemy can replace the one being
            // chased.
            if (IsCheckFrame() && !SetNearestEnemy())
            { return; }
        }

        protected virtual void OnStop()
        {
            _view.OnStop(_pos);
            _lastStopState = STATE.STOP;

            if (!Physics.Exist(_targetId) && !SetNearestEnemy())
            { return; }

            if (_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                // Fires only once the turn toward the target completes; while turning it just
                // holds position.
                if (RotateToTarget())
                {
                    _targetPos.Set(_target._pos);
                    Attack();
                }
                return;
            }

            // Out of range: switches to the nearest enemy, and moves only if that enemy is also
            // out of range.
            if (!SetNearestEnemy())
            { return; }

            if (!_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                SetState(STATE.MOVE);
            }
        }

        /// <summary>
        /// Goes to _movePos and ignores enemies. Within one step of it, the unit snaps there unless
        /// it is colliding, and stops in STOP_ONLY either way.
        /// </summary>
        protected virtual void OnMoveForce()
        {
            if (_pos.Distance(_movePos) <= _props._speed)
            {
                if (!CheckCollision())
                {
                    _pos.Set(_movePos);
                }

                SetState(STATE.STOP_ONLY);
            }
            else
            {
                MoveForward();
                if (!CheckCollision())
                {
                    RotateToMovePos();
                }
            }
        }

        /// <summary>
        /// Holds position: fires on in-range targets and retargets, but never starts moving again.
        /// </summary>
        protected virtual void OnStopOnly()
        {
            _view.OnStop(_pos);
            _lastStopState = STATE.STOP_ONLY;

            if (!Physics.Exist(_targetId) && !SetNearestEnemy())
            { return; }

            if (_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                if (RotateToTarget())
                {
                    _targetPos.Set(_target._pos);
                    Attack();
                }
                return;
            }

            if (!SetNearestEnemy())
            { return; }
        }

        protected virtual void OnMoveAttack()
        {
            if (!Physics.Exist(_targetId) && !SetNearestEnemy())
            { return; }

            // An enemy in range interrupts the march, and STOP_ATTACK sends the unit back to
            // MOVE_ATTACK once nothing is in range.
            if (_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                SetState(STATE.STOP_ATTACK);
                return;
            }

            if (_pos.Distance(_movePos) <= _props._speed)
            {
                if (!CheckCollision())
                {
                    _pos.Set(_movePos);
                }

                // Reaching the destination ends in STOP_ONLY, so the unit no longer resumes
                // marching.
                SetState(STATE.STOP_ONLY);
            }
            else
            {
                MoveForward();
                if (!CheckCollision())
                {
                    RotateToMovePos();
                }
            }

            if (IsCheckFrame() && !SetNearestEnemy())
            { return; }
        }

        protected virtual void OnStopAttack()
        {
            _view.OnStop(_pos);
            _lastStopState = STATE.STOP_ATTACK;

            if (!Physics.Exist(_targetId) && !SetNearestEnemy())
            { return; }

            if (_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                if (RotateToTarget())
                {
                    _targetPos.Set(_target._pos);
                    Attack();
                }
                return;
            }

            if (!SetNearestEnemy())
            { return; }

            if (!_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                SetState(STATE.MOVE_ATTACK);
            }
        }

        /// <summary>
        /// Chases only the assigned target with no retargeting. When that target is gone, the unit
        /// falls back to STOP_ONLY.
        /// </summary>
        protected virtual void OnMoveTarget()
        {
            if (!Physics.Exist(_targetId))
            {
                SetState(STATE.STOP_ONLY);
                return;
            }

            if (_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                SetState(STATE.STOP_TARGET);
                return;
            }

            MoveForward();
            if (!CheckCollision())
            {
                RotateToMove();
            }
        }

        protected virtual void OnStopTarget()
        {
            _view.OnStop(_pos);
            _lastStopState = STATE.STOP_TARGET;

            if (!Physics.Exist(_targetId))
            {
                SetState(STATE.STOP_ONLY);
                return;
            }

            if (!_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                SetState(STATE.MOVE_TARGET);
                return;
            }

            if (RotateToTarget())
            {
                _targetPos.Set(_target._pos);
                Attack();
            }
        }

        protected virtual void OnMoveCombat()
        {
            if (!Physics.Exist(_targetId) && !SetNearestEnemy())
            { return; }

            if (_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                SetState(STATE.STOP_COMBAT);
                return;
            }

            MoveForward();
            if (!CheckCollision())
            {
                // Steers toward the target while it is within sight. Beyond sight it heads
                // straight for the far edge on its own side's course.
                if (_pos.CheckInRangePow2(_target._pos, _sightPow2))
                {
                    RotateToMove();
                }
                else
                {
                    SetCombatEndPos();
                    RotateToMovePos();
                }
            }

            if (IsCheckFrame() && !SetNearestEnemy())
            { return; }
        }

        protected virtual void OnStopCombat()
        {
            _view.OnStop(_pos);
            _lastStopState = STATE.STOP_COMBAT;

            if (!Physics.Exist(_targetId) && !SetNearestEnemy())
            { return; }

            if (_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                if (RotateToTarget())
                {
                    _targetPos.Set(_target._pos);
                    Attack();
                }
                return;
            }

            if (!SetNearestEnemy())
            { return; }

            if (!_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
            {
                SetState(STATE.MOVE_COMBAT);
            }
        }

        protected virtual void OnAttack()
        {
            Attack();
            _view.OnStop(_pos);
        }

        protected virtual void OnAttack2() { }

        protected virtual void OnCool()
        {
            _view.OnStop(_pos);
            // For example, with _attackCoolFrame 25 and a last attack on frame 100, the unit waits
            // until frame 125 and then resumes its last stop state.
            if (GameLogic.Frame - _lastAttackFrame < _props._attackCoolFrame)
            {
                return;
            }

            SetState(_lastStopState);
        }

        protected virtual void OnDead()
        {
            // For example, a death on frame 200 with _destroyDelayFrame 50 is destroyed on frame
            // 250.
            if (GameLogic.Frame - _lastAttackFrame < _props._destroyDelayFrame)
            {
                return;
            }

            DestroyUnit();
        }

        #region Attack Collision
        protected bool CheckCollision()
        {
            // No contact: the turn direction is cleared, and the caller does its own steering.
            if (_collided.Count == 0)
            {
                _rotDir = 0;
                return false;
            }

            // The direction is chosen once and kept until contact ends, so the unit does not flip
            // its turn each frame. Each collider is cast to BaseUnit.
            if (_rotDir == 0)
            {
                // A collider moving at this unit's own speed gives CCW. Otherwise the direction
                // depends on which side of the facing the collider lies.
                if (((BaseUnit)_collided[0]).CurrentSpeed == _props._speed)
                {
                    _rotDir = CCW;
                }
                else
                {
                    _rotDir = CheckLeft(_collided[0]) ? CCW : CW;
                }
            }
            RotateAll(_props._rotateSpeed * _rotDir);
            _lastColFrame = GameLogic.Frame;

            // true tells the caller to skip its own steering this frame.
            return true;
        }
        #endregion

        #region Fire
        protected virtual void Attack() { }

        protected virtual void Die(ATTACK_TYPE attackType = ATTACK_TYPE.N)
        {
            // The death frame is stored for OnDead's destroy delay.
            _lastAttackFrame = GameLogic.Frame;
            SetState(STATE.DEAD);

            OnDie(attackType);

            // Sends [id, side, uid]; UnitsBySide uses the id and side to drop the unit from its
            // side's list.
            int[] param = onDieParam;
            param[0] = _id;
            param[1] = (int)_side;
            param[2] = (int)_props._uid;
            GameLogic.SendMessage(MESSAGE_TYPE.ON_DIE, param);

            // Removing physics makes Physics.Exist fail for units targeting this one, so they
            // retarget.
            RemovePhysics();

            if (_props._destroyDelayFrame == 0)
            { DestroyUnit(); }
        }

        protected virtual void DestroyUnit() { DestroyBase(); }

        /// <summary>
        /// DESTROY makes Update a no-op from then on.
        /// </summary>
        protected void DestroyBase()
        {
            SetState(STATE.DESTROY);
            _view.OnDestroyUnit();
            Destroy();
        }

        protected virtual void OnDie(ATTACK_TYPE attackType)
        {
            _view.OnDie(attackType);
        }
        #endregion

        #region Set
        public static void SetStartState(SIDE side, STATE state)
        {
            startState[(int)side] = state;
        }

        public virtual void SetState(STATE state)
        {
            // Setting the same state again is ignored, so the view is not notified twice.
            if (_state == state)
            { return; }

            _state = state;
            // Only MOVE reports _props._speed; every other state, including the other MOVE_
            // states, reports 0.
            _currentSpeed = _state == STATE.MOVE ? _props._speed : 0;
            _view.OnSetState(_state);
        }

        public virtual void Hit(Damage damage)
        {
            // A unit already at 0 HP ignores further hits, so Die runs once.
            if (_curHp > 0)
            {
                bool isCritical;
                // Damage is capped at the remaining HP. For example, 50 against 30 HP reports 30
                // and leaves 0, which triggers Die.
                int realDamage = System.Math.Min(_curHp, damage.Calc(this, out isCritical));
                _curHp -= realDamage;
                _view.OnHit(_props._hp, _curHp, realDamage, isCritical);
                if (_curHp <= 0)
                {
                    _curHp = 0;
                    Die(damage.AttackType);
                }
            }
        }
        #endregion

        #region Command
        public virtual void ProcessCommand()
        {
            // Dead or destroyed units leave their queued commands unprocessed.
            if (_state == STATE.DEAD || _state == STATE.DESTROY)
            { return; }

            // The queue is drained oldest first, so of two commands queued in one frame, the newer
            // one runs last and its state wins.
            while (_commandList.Count > 0)
            {
                IUnitCommand c = _commandList[0];
                _commandList.RemoveAt(0);

                c.Do(this);
                // Release follows Do, so a command is not touched again after Release.
                c.Release();
            }
        }

        public virtual void EnqueueCommand(IUnitCommand command)
        {
            _commandList.Add(command);
        }
        #endregion

        #region Misc
        /// <summary>
        /// Hundredths of a degree: DOWN starts at 90°, any other side at 270°.
        /// </summary>
        public static int GetRotationBySide(SIDE side) { return side == SIDE.DOWN ? 9000 : 27000; }

        /// <summary>
        /// Linear scan of the opposing side's list by squared distance; on a tie the earlier unit
        /// wins. With an empty list it returns false and the old target stays.
        /// </summary>
        protected virtual bool SetNearestEnemy()
        {
            BaseUnit nearest = null;
            int distance = int.MaxValue;
            List<BaseUnit> list = GameLogic.GetUnitList(OppSide);
            for (int i = 0; i < list.Count; i++)
            {
                int d = _pos.DistancePow2(list[i]._pos);
                if (d < distance)
                {
                    distance = d;
                    nearest = list[i];
                }
            }

            if (nearest == null)
            { return false; }

            _target = nearest;
            _targetId = _target._id;
            return true;
        }

        /// <summary>
        /// Angles are in hundredths of a degree. It returns a signed step toward toRotation along
        /// the shorter arc, capped at rotateSpeed.
        /// </summary>
        protected static int GetRotationToTarget(int curRotation, int toRotation, int rotateSpeed, out bool done)
        {
            // For example, from 35000 to 1000 the raw gap is 34000. That exceeds 18000, so the
            // turn goes CCW over 2000, and with rotateSpeed 500 the result is +500 with done
            // false.
            int distance = Math.Abs(curRotation - toRotation);

            int direction;
            if (distance > 180 * 100)
            {
                direction = curRotation > toRotation ? CCW : CW;
                distance = 360 * 100 - distance;
            }
            else
            {
                direction = curRotation > toRotation ? CW : CCW;
            }

            // The test is strict: when the gap equals rotateSpeed, done stays false, and the next
            // call returns a zero step with done true.
            if (rotateSpeed > distance)
            {
                rotateSpeed = distance;
                done = true;
            }
            else
            {
                done = false;
            }

            return direction * rotateSpeed;
        }

        /// <summary>
        /// Turns toward _target for firing and returns whether the facing has been reached.
        /// </summary>
        protected virtual bool RotateToTarget()
        {
            int toRotation = Physics.LookRotation(_pos, _target._pos);
            bool done;
            RotateAll(GetRotationToTarget(_rotation, toRotation, _props._rotateSpeed, out done));
            _view.OnRotate(_rotation, _turretRotation);
            return done;
        }

        protected virtual bool RotateToMove()
        {
            int toRotation = Physics.LookRotation(_pos, _target._pos);
            bool done;
            RotateAll(GetRotationToTarget(_rotation, toRotation, _props._rotateSpeed, out done));
            _view.OnRotate(_rotation, _turretRotation);
            return done;
        }

        /// <summary>
        /// Same as RotateToTarget, but aims at _movePos.
        /// </summary>
        protected virtual bool RotateToMovePos()
        {
            int toRotation = Physics.LookRotation(_pos, _movePos);
            bool done;
            RotateAll(GetRotationToTarget(_rotation, toRotation, _props._rotateSpeed, out done));
            _view.OnRotate(_rotation, _turretRotation);
            return done;
        }

        protected void RotateAll(int rotation)
        {
            Rotate(rotation);
            // A turret is turned by the same delta as the hull, so any offset between them is
            // kept.
            if (_props._turret)
            {
                Rotate(ref _turretRotation, rotation);
            }
            _view.OnRotate(_rotation, _turretRotation);
            // Rebuilding _forward makes the next MoveForward follow the new heading.
            _forward.SetByRotation(_rotation, _props._speed);
        }

        protected void SplashDamage(Vector pos, int radius, int mask)
        {
            var targets = new List<Unit>();
            // Every unit on mask that overlaps the circle gets a damage command. Each one is cast
            // to BaseUnit.
            Physics.OverlapCirclePrecise(pos, radius, mask, targets);

            foreach (var target in targets)
            {
                GiveDamage((BaseUnit)target);
            }
        }

        /// <summary>
        /// The damage is queued rather than applied, so it takes effect when the target next runs
        /// ProcessCommand. Every command carries this unit's single _damage object.
        /// </summary>
        protected void GiveDamage(BaseUnit target)
        {
            var duc = Pool<DamageUnitCommand>.Instance.Acquire();
            duc.Set(_damage);
            target.EnqueueCommand(duc);
        }

        protected virtual void GetFirePos(Vector firePos)
        {
            // The stored offset angle is added to the hull rotation, not the turret rotation, and
            // placed around _pos.
            firePos.SetByRotation(Math.WrapTo360(_rotation + _firePosRotation), _firePosDistance, _pos);
        }

        /// <summary>
        /// With Rand.Next(100), _accuracy works as a percentage. A _scatter of 0 always counts as
        /// accurate.
        /// </summary>
        protected bool GetAccuracy() { return Rand.Next(100) < _props._accuracy || _props._scatter == 0; }

        protected int GetFireAngle(int angle)
        {
            return Math.WrapTo360(angle + (_props._scatter == 0 ? 0 : Rand.Next(-_props._scatter, _props._scatter)));
        }

        protected int GetScatter(int rhs, int scatter)
        {
            return rhs + (scatter == 0 ? 0 : Rand.Next(-scatter, scatter));
        }

        protected void ApplyScatter(Vector pos, Vector targetPos, Vector targetPos2)
        {
            int d = pos.Distance(targetPos);
            // The spread grows with distance. For example, scatter 200 at distance 500 with
            // _maxRange 1000 gives r = 100, applied to each axis independently.
            int r = _props._scatter * d / _props._maxRange;

            targetPos2.Set(
                GetScatter(targetPos._x, r),
                GetScatter(targetPos._y, r)
            );
        }

        /// <summary>
        /// True on one frame in every CHECK_FRAME_MOD, chosen by _checkFrameMod.
        /// </summary>
        protected bool IsCheckFrame() { return GameLogic.Frame % CHECK_FRAME_MOD == _checkFrameMod; }

        protected static bool LineRectIntersect(Vector pos, int rotation, int range, BaseUnit target)
        {
            // Builds a segment of length range from pos along rotation in the shared _v1 and tests
            // it against the target's box.
            _v1.SetByRotation(rotation, range, pos);

            return LiangBarsky.CheckIntersect(pos, _v1._x - pos._x, _v1._y - pos._y, target._aabb, _v2);
        }

        protected void SetCombatEndPos()
        {
            // Keeps x and targets the far edge: Grid.MaxY for DOWN, Grid.MinY otherwise.
            _movePos.Set(_pos._x, _side == SIDE.DOWN ? Grid.MaxY : Grid.MinY);
        }
        #endregion

        #region Command Sender
        /// <summary>
        /// Applies immediately, unlike the Enqueue variants. forceMove selects MOVE_FORCE, which
        /// ignores enemies, over MOVE_ATTACK, which engages them.
        /// </summary>
        public void SetMoveTarget(int x100, int y100, bool forceMove)
        {
            _movePos.Set(x100, y100);
            if(forceMove)
            {
                SetState(STATE.MOVE_FORCE);
            }
            else
            {
                SetState(STATE.MOVE_ATTACK);
            }
        }

        /// <summary>
        /// Sets the target directly, so it is assumed to be non-null.
        /// </summary>
        public void SetAttackTarget(BaseUnit target)
        {
            _target = target;
            _targetId = target.Id;
            SetState(STATE.MOVE_TARGET);
        }

        public void EnqueueMoveTarget(int x100, int y100, bool forceMove)
        {
            // Clamps the destination into the grid. For example, an x above Grid.MaxX becomes
            // Grid.MaxX.
            x100 = Math.Clamp(x100, Grid.MinX, Grid.MaxX);
            y100 = Math.Clamp(y100, Grid.MinY, Grid.MaxY);
            var muc = Pool<MoveUnitCommand>.Instance.Acquire();
            muc.Set(x100, y100, forceMove);

            EnqueueCommand(muc);
        }

        public void EnqueueAttackTarget(BaseUnit target)
        {
            // A pooled command that takes effect at the next ProcessCommand.
            var auc = Pool<AttackUnitCommand>.Instance.Acquire();
            auc.Set(target);

            EnqueueCommand(auc);
        }
        #endregion
    }
}
