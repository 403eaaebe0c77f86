using System.Collections.Generic;
using System.IO;
using game;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the current level: reads its stage from Resources "Data/Stage/LEVEL", fills MatchInfo
/// and loads the match scene.
/// </summary>
public class Lobby : MonoBehaviour
{
	private void Start()
	{
		TextAsset file = Resources.Load<TextAsset>("Data/Stage/" + GameData.GetCurrentLevel());
		stage.StageData data = new stage.StageData();
		data.Unpack(new BinaryReader(new MemoryStream(file.bytes)));

		List<UnitInfo> down = new List<UnitInfo>();
		List<UnitInfo> up = new List<UnitInfo>();
		foreach (stage.UnitInfo unit in data.unitInfos) {
			// Map coordinates: y < 0 is DOWN's half. UP's positions are kept mirrored, as
			// CustomManager.GetUnitInfos does.
			if (unit.y < 0) {
				down.Add(new UnitInfo((UID)unit.uid, new d2.Vector(unit.x, unit.y)));
			} else {
				up.Add(new UnitInfo((UID)unit.uid, new d2.Vector(-unit.x, -unit.y)));
			}
		}

		// The stage's nation is the enemy's; the player's is that of its own units.
		NATION myNation = down.Count > 0 ? game.Util.GetNation(down[0].uid) : NATION.NONE;
		MatchInfo.Down.Init(PLAYER_MODE.INPUT, 0, "User", 10, myNation, down);
		MatchInfo.Up.Init(PLAYER_MODE.INPUT_AI, 1, "COM", 10, (NATION)data.nation, up);
		MatchInfo.Setting(GAME_MODE.LEVEL, SIDE.DOWN);

		SceneManager.LoadScene("Game");
	}
}
