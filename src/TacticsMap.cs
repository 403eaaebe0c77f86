/*
 * Init spawns each building in the map table as an Obstacle unit. It uses the Obstacle stats with
 * the width of the same-named Obstacle entry, a pooled view of the same-named prefab, and the
 * item's position and rotation.
 */
using game;

/// <summary>
/// The level map's buildings: static obstacles in the middle of the field, on no side.
/// </summary>
public static class TacticsMap
{
	private static Obstacle[] _obstacles = {
		new Obstacle(Str.Building01, 600),
		new Obstacle(Str.Building02, 400),
		new Obstacle(Str.Building03, 400),
		new Obstacle(Str.Building04, 600),
	};

	private static ObstacleMap _map = new ObstacleMap(
		new ObstacleMap.Item(Str.Building01, -2200, 1000, 0),
		new ObstacleMap.Item(Str.Building02, 2300, 400, 9000),
		new ObstacleMap.Item(Str.Building03, -2300, -400, 9000),
		new ObstacleMap.Item(Str.Building04, 2200, -1000, 0)
	);

	public static void Init()
	{
		foreach (ObstacleMap.Item item in _map.items) {
			Props props = new Props();
			props.Copy(Stat.Get(UID.Obstacle));
			foreach (Obstacle obstacle in _obstacles) {
				if (obstacle.name == item.name) {
					// When no entry matches, the width from the stats is kept; when several match,
					// the last one wins.
					props._width = obstacle.width;
				}
			}

			ObstacleController view = MyPool.Instantiate(Res.GetPrefab(item.name)).GetComponent<ObstacleController>();
			GameLogic.InitUnit(ObstacleUnit.Create(), UID.Obstacle, SIDE.NONE, props, new d2.Vector(item.posX, item.posY), view);
			// By Util.ToQuaternion, rotation 0 faces +x and 9000 faces +y.
			view.transform.rotation = Util.ToQuaternion(item.rot);
		}
	}
}
