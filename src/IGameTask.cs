/// <summary>
/// Work posted to GameManager.PostGameTask; it runs at the start of the next fixed frame.
/// </summary>
public interface IGameTask {
	void Do();
}
