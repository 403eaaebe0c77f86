/*
 * Activates only the map at the given index and records that index in MatchInfo; an out-of-range
 * index hides every map and records nothing.
 */
using UnityEngine;

public class MapLoader : SceneSingleton<MapLoader>
{
    public GameObject[] _maps;

    public void Init(int mapNo) {
        for (int i = 0; i < _maps.Length; i++) {
            if (i == mapNo) {
                _maps[i].SetActive(true);
                MatchInfo._mapNo =  i;
            } else {
                _maps[i].SetActive(false);
            }
        }
    }

    public int MaxSize {
        get { return _maps.Length; }
    }
}
