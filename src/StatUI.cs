using UnityEngine.UI;

/// <summary>
/// The Stat screen: the gem count and the stat rows of the unit a button names, row i in
/// "Stats/Key{i}" and "Stats/Val{i}".
/// </summary>
public class StatUI : SceneSingleton<StatUI>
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

    public void ShowStat(string uidName)
    {
        game.UID uid = (game.UID)System.Enum.Parse(typeof(game.UID), uidName);
        var rows = StatDisplay.Get(uid);
        for (int i = 0; i < rows.Count; i++)
        {
            transform.Find("Stats/Key" + i).GetComponent<Text>().text = rows[i].key;
            transform.Find("Stats/Val" + i).GetComponent<Text>().text = rows[i].val;
        }
    }
}
