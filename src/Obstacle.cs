/// <summary>
/// Holds an obstacle's name together with its integer width.
/// </summary>
class Obstacle {
	public string name;
	public int width;

	public Obstacle( string name, int width ) {
		this.name = name;
		this.width = width;
	}
}
