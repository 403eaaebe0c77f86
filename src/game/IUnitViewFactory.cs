/*
 * Declares a factory that gives the IUnitView for a unit's UID.
 */
namespace game
{
	public interface IUnitViewFactory
	{
		IUnitView OnCreate(UID uid);
	}
}
