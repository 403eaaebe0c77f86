/*
 * One unit in the selectable list, showing its sprite, coin price, whether it is already in the
 * deck, and a lock for epic units that are neither purchased nor the current random epic. Clicking
 * adds the unit to the first empty deck slot through CombatDeckManager, then refreshes the
 * selected mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatSlotButton : MonoBehaviour {
	CombatDeckManager DeckManager;
	public  game.UID Uid;
	void Start () {
		DeckManager = GameObject.Find("GameManagers").GetComponent<CombatDeckManager>();
	}
	public void SetImage(game.UID uid){
		Uid = uid;
		transform.Find("Button").GetComponent<Image>().sprite = Res.GetSprite(uid);
		transform.Find("Image/Price").GetComponent<Text>().text = game.Stat.Get(uid)._coin.ToString();
		CheckSelected();
		game.Props p = game.Stat.Get(uid);
		// Same test CombatDeckManager.InitializeDeck uses to empty slots, so a unit locked here is
		// removed from the deck when the deck is rebuilt.
		if (p._tier == game.TIER.E && !GameData.CheckUnitPurchased(uid) && !RandomEpic.Check(uid))
		{
			transform.Find("Lock").GetComponent<Image>().gameObject.SetActive(true);
		}else{
			transform.Find("Lock").GetComponent<Image>().gameObject.SetActive(false);
		}
	}

	public void CheckSelected(){
		// The mark is shown if Uid appears in any of the eight slots.
		if (GameData.CombatDeck.Contains(Uid)){
			transform.Find("Selected").gameObject.SetActive(true);
		}else{
			transform.Find("Selected").gameObject.SetActive(false);
		}
	}
	
	public void OnClick(){
		// A full deck ignores the click; AddDeck would otherwise save without changing anything.
		if (!DeckManager.HasEmpty()) {
			return;
		}
		DeckManager.AddDeck(Uid);
		CheckSelected();
	}
}
