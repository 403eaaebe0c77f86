/*
 * Declares a command that acts on a BaseUnit through Do, with a separate Release step.
 */
namespace game
{
	public interface IUnitCommand
	{
		void Do(BaseUnit unit);
		void Release();
	}
}
