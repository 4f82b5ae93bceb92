using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton holding the item and hint tables, with static Items and Hints shortcuts to their Datas
/// lists.
/// </summary>
public class MasterDates : Singleton<MasterDates>
{
    public ItemTable itemTable;
    public HintTable hintTable;

    public static List<ItemData> Items
    {
        get { return Singleton<MasterDates>.Instance.itemTable.Datas; }
    }

    public static List<HintData> Hints
    {
        get { return Singleton<MasterDates>.Instance.hintTable.Datas; }
    }
}
