/*
 * Runs the deck screen's eight-slot deck for the chosen nation, held in GameData.CombatDeck and
 * saved per nation. On a first visit with no saved nation, Start writes default decks for USA, GER
 * and SOV and selects USA. InitializeDeck loads a nation's deck, empties slots holding locked epic
 * units, and rebuilds one CombatDeckButton per slot. AddDeck and RemoveDeck change a slot and save
 * at once, and buttonMask is shown whenever any slot is empty. AdMovie records whether the
 * rewarded ad was watched during this scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CombatDeckManager : MonoBehaviour {
	public GameObject pfDeck;
	public RectTransform DeckParent;
	public GameObject buttonMask;
	CombatSlotManager _slotManager;
	bool _adMovieFlag;
	readonly int MAX_DECK = 8;	
	List<GameObject> _deckButtons = new List<GameObject>();

	void Awake()
	{
		// Runs before any Start in the scene, so GameData is set up before Start reads it.
		Initializer.Awake ();
		Initializer.Init ();
		_adMovieFlag = false;
		// Clears any one-time epic from an earlier visit, so it must be earned again in each
		// scene.
		RandomEpic.Clear ();
	}
	
	void Start () {
		game.NATION nation = GameData.GetCombatNation();
		// 국가 처음 들어올 때 (세이브데이터 없을 때)
		if (nation == game.NATION.NONE) {
			// CombatDeck is used as scratch space: each nation's eight units are written into it
			// and saved before it is cleared for the next nation.
			GameData.CombatDeck.Clear();
			GameData.CombatDeck.Add(game.UID.U_Rifle);
			GameData.CombatDeck.Add(game.UID.U_SMG);
			GameData.CombatDeck.Add(game.UID.U_MG);
			GameData.CombatDeck.Add(game.UID.U_Sniper);
			GameData.CombatDeck.Add(game.UID.U_GreyHound);
			GameData.CombatDeck.Add(game.UID.U_Wolverine);
			GameData.CombatDeck.Add(game.UID.U_Sherman);
			GameData.CombatDeck.Add(game.UID.U_Priest);
			GameData.SetCombatDeckByNation (game.NATION.USA);
			
			GameData.CombatDeck.Clear();
			GameData.CombatDeck.Add(game.UID.G_Rifle);
			GameData.CombatDeck.Add(game.UID.G_SMG);
			GameData.CombatDeck.Add(game.UID.G_MG);
			GameData.CombatDeck.Add(game.UID.G_Sniper);
			GameData.CombatDeck.Add(game.UID.G_Puma);
			GameData.CombatDeck.Add(game.UID.G_StugIII);
			GameData.CombatDeck.Add(game.UID.G_PanzerIV);
			GameData.CombatDeck.Add(game.UID.G_Wespe);
			GameData.SetCombatDeckByNation (game.NATION.GER);
			
			GameData.CombatDeck.Clear();
			GameData.CombatDeck.Add(game.UID.S_Rifle);
			GameData.CombatDeck.Add(game.UID.S_SMG);
			GameData.CombatDeck.Add(game.UID.S_MG);
			GameData.CombatDeck.Add(game.UID.S_Sniper);
			GameData.CombatDeck.Add(game.UID.S_Ba64);
			GameData.CombatDeck.Add(game.UID.S_Bt7);
			GameData.CombatDeck.Add(game.UID.S_T34);
			GameData.CombatDeck.Add(game.UID.S_Su76);
			GameData.SetCombatDeckByNation (game.NATION.SOV);
			// USA becomes the shown nation on a first visit; InitializeDeck reloads its deck over
			// the SOV defaults left in CombatDeck.
			nation = game.NATION.USA;
		}
		_slotManager = GameObject.Find("GameManagers").GetComponent<CombatSlotManager>();
		InitializeDeck(nation);
		// Converts nation to the dropdown index, the inverse of Dropdown_IndexChanged: nation
		// value 1 becomes index 0.
		GameObject.Find("Canvas/FlagControl/FlagControl").GetComponent<FlagControl> ().Init ((int)(nation - 1));
	}

	void InitializeDeck(game.NATION nation){
		GameData.GetCombatDeckByNation(nation);

		int childCount = DeckParent.transform.childCount;
		// Removes every existing slot button before the rebuild below, so no old buttons remain.
		for (int i = childCount - 1; i >= 0; i--) {
			Destroy(DeckParent.transform.GetChild(i).gameObject);
		}
		_deckButtons.Clear ();
		// Saved before the loop so that later AddDeck and RemoveDeck calls save to this nation.
		GameData.SetCombatNation (nation);
		// Reads indexes 0 to 7, so CombatDeck must hold at least MAX_DECK entries at this point.
		for (int i = 0 ; i < MAX_DECK; i++) {
			game.UID uid = GameData.CombatDeck[i];
			if (uid != game.UID.None)
			{
				game.Props p = game.Stat.Get(uid);
				// An epic-tier unit that is neither purchased nor the current random epic is
				// cleared from the slot. The change is not saved here; the next AddDeck or
				// RemoveDeck saves it.
				if (p._tier == game.TIER.E && !GameData.CheckUnitPurchased(uid))
				{
                    if (RandomEpic.Check(uid) == false)
                    {
                        GameData.CombatDeck[i] = game.UID.None;
                    }					
				}
			}
			GameObject btn = Instantiate(pfDeck,DeckParent);
			btn.GetComponent<CombatDeckButton>().index = i;
			btn.GetComponent<CombatDeckButton>().SetImage(GameData.CombatDeck[i]);
			_deckButtons.Add(btn);
		}
	}

	public void Dropdown_IndexChanged(int index){
		// Dropdown index 0 becomes nation value 1, matching the conversion in Start.
		game.NATION nation = (game.NATION)(index + 1);
		InitializeDeck(nation);
		_slotManager.SetNation(nation);
		buttonMask.SetActive(HasEmpty());
	}

	public bool HasEmpty(){
		for (int i = 0; i < MAX_DECK; i++) {
			if (GameData.CombatDeck[i] == game.UID.None){
				return true;
			}
		}
		return false;
	}

	public void RemoveDeck(int index){
		GameData.CombatDeck [index] = game.UID.None;
		// A removal always leaves an empty slot, so the mask is turned on without calling
		// HasEmpty.
		buttonMask.SetActive(true);
		GameData.SetCombatDeckByNation(GameData.GetCombatNation());
	}

	public void AddDeck(game.UID uid){
		// Fills the first empty slot; with slots 2 and 5 empty, uid goes into 2. A full deck is
		// left unchanged but is still saved.
		for (int i = 0 ; i < MAX_DECK; i++) {
			if (GameData.CombatDeck[i] == game.UID.None){
				GameData.CombatDeck[i] = uid;
				_deckButtons[i].GetComponent<CombatDeckButton>().SetImage(uid);
				break;
			}
		}
		GameData.SetCombatDeckByNation(GameData.GetCombatNation());
		buttonMask.SetActive(HasEmpty());
	}

	public bool AdMovie {
		get {
			return _adMovieFlag;
		}
		// Latches: once true, every later write is ignored, including false, and only Awake resets
		// it.
		set {
			if (_adMovieFlag){
				return;
			}
			_adMovieFlag = value;
		}
	}
}
