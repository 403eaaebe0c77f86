/*
 * Holds one unit type's stats, which BaseUnit reads each frame. A unit keeps a reference rather
 * than a copy, so every unit given the same Props sees the same values. Fields are set by the long
 * constructor or by Copy.
 */
using d2;

namespace game
{
    public class Props
    {
        public UID _uid;
        public UNIT_TYPE _type;
        public ATTACK_TYPE _attackType;
        /// <summary>
        /// Init uses this for both the width and the height of the unit's physics box.
        /// </summary>
        public int _width;
        public int _hp;
        public int _damage;
        /// <summary>
        /// Length of the per-frame _forward step. It is also the distance at which a move target
        /// counts as reached and the unit snaps onto it.
        /// </summary>
        public int _speed;
        /// <summary>
        /// Maximum turn per frame, in hundredths of a degree, as used by GetRotationToTarget.
        /// </summary>
        public int _rotateSpeed;
        /// <summary>
        /// BaseUnit squares both ranges and fires only when the squared distance falls between
        /// them.
        /// </summary>
        public int _minRange;
        public int _maxRange;
        /// <summary>
        /// Frames a unit waits in COOL, counted from its last attack frame.
        /// </summary>
        public int _attackCoolFrame;
        public int _attackStartFrame;
        public int _multiFireCoolFrame;
        public int _multiFireSize;
        /// <summary>
        /// Frames spent in DEAD before the unit is destroyed; 0 destroys it inside Die.
        /// </summary>
        public int _destroyDelayFrame;
        public int _radius;
        public int _coin;
        public int _weight;
        /// <summary>
        /// Muzzle offset in the unit's own frame, converted to distance and angle in Init.
        /// </summary>
        public int _firePosX;
        public int _firePosY;
        public int _firePosHeight;
        public int _muzzleVelocity;
        /// <summary>
        /// 0 disables spread in GetFireAngle and ApplyScatter and makes GetAccuracy always true.
        /// ApplyScatter scales it by distance over _maxRange.
        /// </summary>
        public int _scatter;
        public int _accuracy;
        /// <summary>
        /// When set, RotateAll turns the turret together with the hull.
        /// </summary>
        public bool _turret;
        public bool _physics; 
        public UID _deploy;
        public UID _arm2uid;
        public int _arm2count;

		public TIER _tier;
		public NATION _nation;	//GER: German / USA: United States of America / SOV: USSR
		public int _criticalRatio;
		public int _criticalDamage;
		public int _gem;

        public string Name { get { return _uid.ToString(); } }

        public Props() { }

        public Props(UID uid, UNIT_TYPE type, ATTACK_TYPE attackType, int width, int hp, int damage, int speed,
            int rotateSpeed, int minRange, int maxRange, int attackCoolFrame, int attackStartFrame, int multiFireCoolFrame,
           int multiFireSize, int destroyDelayFrame, int radius, int coin, int weight, int firePosX, int firePosY, int firePosHeight, int muzzleVelocity, int scatter, int accuracy,
           bool turret, bool physics, UID deploy, UID arm2uid, int arm2count, TIER tier, int criticalRatio, int criticalDamage, int gem, NATION nation)
        {
            _uid = uid;
            _type = type;
            _attackType = attackType;
            _width = width;
            _hp = hp;
            _damage = damage;
            _speed = speed;
            _rotateSpeed = rotateSpeed;
            _minRange = minRange;
            _maxRange = maxRange;
            _attackCoolFrame = attackCoolFrame;
            _attackStartFrame = attackStartFrame;
            _multiFireCoolFrame = multiFireCoolFrame;
            _multiFireSize = multiFireSize;
            _destroyDelayFrame = destroyDelayFrame;
            _radius = radius;
            _coin = coin;
            _weight = weight;
            _firePosX = firePosX;
            _firePosY = firePosY;
            _firePosHeight = firePosHeight;
            _muzzleVelocity = muzzleVelocity;
            _scatter = scatter;
            _accuracy = accuracy;
            _turret = turret;
            _physics = physics;
            _deploy = deploy;
            _arm2uid = arm2uid;
            _arm2count = arm2count;

            _tier = tier;
            _criticalRatio = criticalRatio;
            _criticalDamage = criticalDamage;
            _gem = gem;

            _nation = nation;
        }

        /// <summary>
        /// Overwrites this instance field by field, so holders of the reference see the new values.
        /// Any added field has to be listed here as well as in the constructor.
        /// </summary>
        public void Copy(Props rhs)
        {
            _uid = rhs._uid;
            _type = rhs._type;
            _attackType = rhs._attackType;
            _width = rhs._width;
            _hp = rhs._hp;
            _damage = rhs._damage;
            _speed = rhs._speed;
            _rotateSpeed = rhs._rotateSpeed;
            _minRange = rhs._minRange;
            _maxRange = rhs._maxRange;
            _attackCoolFrame = rhs._attackCoolFrame;
            _attackStartFrame = rhs._attackStartFrame;
            _multiFireCoolFrame = rhs._multiFireCoolFrame;
            _multiFireSize = rhs._multiFireSize;
            _destroyDelayFrame = rhs._destroyDelayFrame;
            _radius = rhs._radius;
            _coin = rhs._coin;
            _weight = rhs._weight;
            _firePosX = rhs._firePosX;
            _firePosY = rhs._firePosY;
            _firePosHeight = rhs._firePosHeight;
            _muzzleVelocity = rhs._muzzleVelocity;
            _scatter = rhs._scatter;
            _accuracy = rhs._accuracy;
            _turret = rhs._turret;
            _physics = rhs._physics;
            _deploy = rhs._deploy;
            _arm2uid = rhs._arm2uid;
            _arm2count = rhs._arm2count;

            _tier = rhs._tier;
            _criticalRatio = rhs._criticalRatio;
            _criticalDamage = rhs._criticalDamage;
            _gem = rhs._gem;

            _nation = rhs._nation;
        }
    }
}
