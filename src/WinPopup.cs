using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result popup: grants the match's gems and shows them in "Gem"; after a watched ad it shows
/// the ad reward instead.
/// </summary>
public class WinPopup : MonoBehaviour
{
    void Start()
    {
        // Scenes without a GameUI (the combat scene) have no ad reward to register for.
        if (SceneSingleton<GameUI>.Instance != null)
        {
            SceneSingleton<GameUI>.Instance.SetWinPopup(gameObject);
        }
        int gem = GemTable.GetLevelWin();
        GameData.AddGem(gem);
        ShowGem(gem);
    }

    /// <summary>
    /// GameUI has already added the ad reward.
    /// </summary>
    public void EndAdMovie()
    {
        ShowGem(GemTable.GetLevelWinAds());
    }

    void ShowGem(int gem)
    {
        transform.Find("Gem").GetComponent<Text>().text = "+" + gem.ToString("#,##0");
    }
}
