/*
 * Chooses units for the computer side. Init copies the deck's unit ids. Each Update gathers the
 * deck units whose coin cost is at most curMoney and asks the combat game to create one of them at
 * random; it does nothing if none are affordable. GetRandomDeck picks a nation other than the
 * player's and builds an eight-unit deck from that nation's ids that pass Check and are not tier
 * E.
 */
using d2;
using game;
using System.Collections.Generic;
using UnityEngine;

public class CombatAI
{
    private List<UID> _deck;
    private List<UID> _temp;

    public void Init(List<UnitInfo> deck) {
        _deck = new List<UID>();
        _temp = new List<UID>();
        for (int i=0; i<deck.Count; i++)
            _deck.Add(deck[i].uid);
    }

    public void Update(GameCombatPve gameCombat, int curMoney) {
        _temp.Clear();
        for(int i=0; i<_deck.Count; i++)
        {
            int coin = Stat.Get(_deck[i])._coin;
            if (coin > curMoney)
                continue;

            _temp.Add(_deck[i]);
        }

        if (_temp.Count == 0)
            return;

        // Shuffling and taking the first element picks one affordable unit, so an id listed twice
        // in the deck has twice the chance.
        Util.ShuffleSysRand<UID>(_temp);
        gameCombat.CreateUnitAI(_temp[0]);
    }

    public static void GetRandomDeck(NATION userNation, out NATION aiNation, List<UnitInfo> list)
    {
        aiNation = GetRandomNation(userNation);
        // The prefix table is indexed by the nation's value minus one. A unit belongs to the
        // nation when its enum name starts with that prefix.
        string nationPrefix = VIEW_CONSTANT.NATION_PREFIXES[(int)aiNation - 1];

        List<UID> units = new List<UID>();

        units.Clear();
        foreach (UID uid in System.Enum.GetValues(typeof(UID)))
        {
            if (!uid.ToString().StartsWith(nationPrefix))
                continue;

            if (!uid.Check())
                continue;

            if(Stat.Get(uid)._tier != TIER.E)
            {
                units.Add(uid);
            }
        }

        Util.ShuffleSysRand(units);

        list.Clear();
        // Takes the first eight ids after shuffling, so the nation needs at least eight eligible
        // units and no id is picked twice.
        for (int i = 0; i < 8; i++)
        {
            list.Add(new UnitInfo(units[i], new Vector()));
        }

        Debug.Log(">>>>> AI deck:" + list[0].uid + "," + list[1].uid + "," + list[2].uid + "," + list[3].uid + "," + list[4].uid + "," + list[5].uid + "," + list[6].uid + "," + list[7].uid);
    }

    private static NATION GetRandomNation(NATION input)
    {
        List<NATION> selector = new List<NATION>();

        foreach (NATION nation in System.Enum.GetValues(typeof(NATION)))
        {
            // NONE, MAX and the user's nation are excluded, so the AI never plays the user's nation.
            if (nation == NATION.NONE || nation == NATION.MAX || nation == input)
                continue;

            selector.Add(nation);
        }

        return selector[Util.SysRandNext(0, selector.Count)];
    }
}
