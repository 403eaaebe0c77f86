/*
 * Declares a receiver of messages keyed by MESSAGE_TYPE, with an untyped payload.
 */
namespace game
{
	public interface IReceiver
	{
		void OnMessage(MESSAGE_TYPE messageType, object obj);
	}
}
