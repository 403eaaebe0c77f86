using d2;

namespace game
{
	/// <summary>
	/// What a unit tells its view; UnitController is the scripts' implementation.
	/// </summary>
	public interface IUnitView
	{
		void OnInit(BaseUnit unit, Vector pos, int rotation, int altitude);
		void OnMove(Vector pos, int altitude);
		void OnStop(Vector pos);
		void OnRotate(int rotation, int turretRotation);
		void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount);
		void OnDie(ATTACK_TYPE attackType);
		void OnDestroyUnit();
		void OnExplode(BaseUnit target, Vector hitPos, int hitHeight);
		void OnHit(int hp, int curHp, int damage, bool critical);
		void OnSetState(BaseUnit.STATE state);
	}
}
