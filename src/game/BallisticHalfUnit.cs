using d2;

namespace game
{
	/// <summary>
	/// A BallisticUnit on a flatter arc, half as high.
	/// </summary>
	public class BallisticHalfUnit : BallisticUnit
	{
		public static new BaseUnit Create()
		{
			return Pool<BallisticHalfUnit>.Instance.Acquire();
		}

		protected override int GetPeak(int distance)
		{
			return base.GetPeak(distance) / 2;
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<BallisticProps>.Instance.Release((BallisticProps)_props);
			Pool<BallisticHalfUnit>.Instance.Release(this);
		}
	}
}
