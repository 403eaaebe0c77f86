using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A unit slot on the Custom screen; a click selects its unit for placing.
/// </summary>
public class CustomUnitButton : MonoBehaviour
{
    game.UID _uid;
    bool _locked;

    public void Set(game.UID uid)
    {
        _uid = uid;
        game.Props p = game.Stat.Get(uid);
        GetComponent<Image>().sprite = Res.GetSprite(uid);
        transform.Find("Price").GetComponent<Text>().text = p._coin.ToString();
        // Locked like CombatSlotButton: an epic that is neither bought nor the one-time epic.
        _locked = p._tier == game.TIER.E && !GameData.CheckUnitPurchased(uid) && !RandomEpic.Check(uid);
        transform.Find("Lock").gameObject.SetActive(_locked);
    }

    public void OnClick()
    {
        if (_locked)
        {
            return;
        }
        SceneSingleton<CustomUI>.Instance.Select(_uid);
    }
}
