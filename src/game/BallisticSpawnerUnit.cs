using d2;

namespace game
{
	/// <summary>
	/// A single-shell spawner: a MultiBallisticSpawnerUnit with its own pool.
	/// </summary>
	public class BallisticSpawnerUnit : MultiBallisticSpawnerUnit
	{
		public static new BaseUnit Create()
		{
			return Pool<BallisticSpawnerUnit>.Instance.Acquire();
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<BallisticSpawnerUnit>.Instance.Release(this);
		}
	}
}
