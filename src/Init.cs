using UnityEngine.UI;

/// <summary>
/// The Home screen's start: loads the game data once and shows the gem count.
/// </summary>
public class Init : SceneSingleton<Init>
{
    public Text AmountGem;

    void Awake()
    {
        Initializer.Awake();
        Initializer.Init();
    }

    void Start()
    {
        UpdateGem();
    }

    public void UpdateGem()
    {
        AmountGem.text = GameData.GetGem().ToString("#,##0");
    }
}
