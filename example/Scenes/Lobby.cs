public static partial class Scenes
{
	/// <summary>
	/// The level start: Lobby loads the current level's stage and then the Game scene.
	/// </summary>
	static void Lobby()
	{
		Add<global::Lobby>("Lobby");
	}
}
