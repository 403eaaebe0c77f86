/*
 * One of the eight deck slots, showing the unit at its index in GameData.CombatDeck and clearing
 * that slot when clicked. CombatDeckManager creates each button, sets index and calls SetImage.
 * OnClick empties the slot through the deck manager and tells CombatSlotManager to deselect the
 * unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatDeckButton : MonoBehaviour {
	public int index;
	public Sprite noneSelected;
	CombatSlotManager _slotManager;
	CombatDeckManager _deckManager;	
	/// <summary>
	/// Stored by SetImage so OnClick can still name the removed unit after the slot has been set to
	/// None.
	/// </summary>
	game.UID _uid;

	void Start () {
		_slotManager = GameObject.Find("GameManagers").GetComponent<CombatSlotManager>();
		_deckManager = GameObject.Find("GameManagers").GetComponent<CombatDeckManager>();
	}
	
	public void SetImage(game.UID uid){
		_uid = uid;
		// An empty slot shows the placeholder sprite and hides the price panel.
		if (uid == game.UID.None){
			transform.Find("Button").GetComponent<Image>().sprite = noneSelected;
			transform.Find("Image").gameObject.SetActive(false);
		}else{
			transform.Find("Button").GetComponent<Image>().sprite = Res.GetSprite(uid);
			transform.Find("Image").gameObject.SetActive(true);
			transform.Find("Image/Price").GetComponent<Text>().text = game.Stat.Get(uid)._coin.ToString();
		}
	}

	public void OnClick(){
		// RemoveDeck writes None into GameData and saves first, then the stored uid tells the slot
		// manager which unit to deselect; clicking an empty slot passes None.
		_deckManager.RemoveDeck(index);
		transform.Find("Button").GetComponent<Image>().sprite = noneSelected;
		transform.Find("Image").gameObject.SetActive(false);
		_slotManager.CancelSelected(_uid);
		_uid = game.UID.None;
	}
}
