/*
 * Builds the row of combat slot buttons for one nation and keeps a lookup from each unit to its
 * slot object. SetNation empties the parent and collects that nation's unit IDs from the UID enum.
 * It then instantiates the slots grouped by tier, with splitters between the groups, and fills
 * _uidDic as it goes. ActivateOnetimeEpic and CancelSelected later reach a single slot's
 * CombatSlotButton through that dictionary, so they need SetNation to have run first.
 */
using System.Collections.Generic;
using System;

using game;

using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// 전투 슬롯 관리
/// <para>국가에 따라 슬롯의 유닛</para>
/// </summary>
public class CombatSlotManager : MonoBehaviour
{
    public GameObject pfSlot;
    public GameObject pfSplitter;
    public RectTransform SlotParent;

    private List<UID> _uidList = new List<UID>();
    private Dictionary<UID, GameObject> _uidDic = new Dictionary<UID, GameObject>();
    /// <summary>
    /// 국가가 바뀌면 슬롯의 유닛을 변경
    /// </summary>
    /// <param name="nation"></param>
    public void SetNation( NATION nation )
    {
        ClearSlot();
        // Indexes the prefix table by nation value minus one, so a nation value of 0 would ask for
        // index -1 and throw.
        MakeCardList( VIEW_CONSTANT.NATION_PREFIXES[(int)nation - 1] );
        AddUnits( TIER.S );
        AddSplitter();
        AddUnits( TIER.V );
        AddSplitter();
        // Slot order is S-tier units, a splitter, V-tier units, a splitter, then E-tier units.
        AddUnits( TIER.E );
    }

    private void ClearSlot()
    {
        _uidList.Clear();
        int count = SlotParent.transform.childCount;
        // Destroy takes effect at the end of the frame, so childCount and GetChild stay valid for
        // the whole loop.
        for ( int i = ( count - 1 ); i >= 0; i-- )
        {
            Destroy( SlotParent.transform.GetChild( i ).gameObject );
        }
        _uidDic.Clear();
    }

    private void MakeCardList( string nationPrefix )
    {
        foreach ( UID uid in Enum.GetValues( typeof( UID ) ) )
        {
            if ( uid.ToString().StartsWith( nationPrefix ) )
            {
                if ( uid.Check() )
                {
                    _uidList.Add( uid );
                }
            }
        }
        // Sorting by enum value fixes the order of the slots within each tier.
        _uidList.Sort();
    }

    private void AddSplitter()
    {
        Instantiate( pfSplitter, SlotParent );
    }

    private void AddUnits( TIER tier )
    {
        foreach ( UID uid in _uidList )
        {
            if ( Stat.Get( uid )._tier == tier )
            {
                GameObject obj = Instantiate( pfSlot, SlotParent );
                obj.GetComponent<CombatSlotButton>().SetImage( uid );

                // Add throws if the same UID arrives twice; units whose tier is none of S, V or E
                // never get a slot or an entry.
                _uidDic.Add( uid, obj );
            }
        }
    }

    public void ActivateOnetimeEpic()
    {
        if( Stat.Get( RandomEpic._epic1 )._nation == GameData.GetCombatNation() )
        {
            // The indexer throws if the epic has no slot in the current list, so the epic must
            // belong to the nation passed to SetNation.
            _uidDic[RandomEpic._epic1].GetComponent<CombatSlotButton>().SetImage( RandomEpic._epic1 );
        }
    }

    public void CancelSelected( UID uid )
    {
        GameObject obj = _uidDic[uid];
        CombatSlotButton slotButton= obj.GetComponent<CombatSlotButton>();
        slotButton.CheckSelected();
    }
}
