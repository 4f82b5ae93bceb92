/*
 * Owns the player's inventory list, equipped item and coin balance, and persists them through the
 * SaveLoadMonoBehaviour data store. Awake registers the static Instance and loads saved state.
 * Every method that changes the inventory or selection saves straight away. Equip and UseItem also
 * keep the HUD bag icon in step with CurrentItem. Combine and Dismantle look up recipes in
 * MasterDates.Items.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemController : SaveLoadMonoBehaviour
{
    public static ItemController Instance;
    public EncryptedInt Coin;

    public tk2dSpriteCollectionData ItemAtlas;
    /// <summary>
    /// 当前装备物品
    /// </summary>
    public string CurrentItem;
    /// <summary>
    /// 物品列表
    /// </summary>
    public List<string> Items;

    void Awake()
    {
        Instance = this;
        Load();
    }

    public override void Save(bool commit)
    {
        SetData("ItemControllerCurrentItem", CurrentItem);
        SetData("ItemControllerItems", Items);
        SetData("CEncrypted", Coin.EncryptedValue);
        SaveData();
    }

    public override void Load()
    {
        CurrentItem = GetData<string>("ItemControllerCurrentItem", string.Empty);
        Items = GetData<List<string>>("ItemControllerItems", new List<string>());
        // The coin balance is stored only in its encrypted form under "CEncrypted" and rebuilt
        // through the EncryptedInt constructor.
        Coin = new EncryptedInt(GetData<string>("CEncrypted", "b"));

        if (!string.IsNullOrEmpty(this.CurrentItem))
        {
            // An item's bag icon is its ID with "_u" appended; nothing is set when no item is
            // equipped.
            Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite(this.CurrentItem + "_u");
        }
    }

    public void Equip(string id)
    {
        this.CurrentItem = id;
        Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite(id + "_u");
        Save(true);
    }

    public void UseItem()
    {
        // Removes only the first copy of the equipped ID, then clears the selection and restores
        // the default "btn_item" icon.
        Items.Remove(this.CurrentItem);
        this.CurrentItem = string.Empty;
        Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite("btn_item");
        Save(true);
    }

    /// <summary>
    /// 合并物品
    /// </summary>
    /// <param name="id1"></param>
    /// <param name="id2"></param>
    /// <returns></returns>
    public string Combine(string id1, string id2)
    {
        string result = string.Empty;
        // Argument order does not matter and the loop never stops early, so the last matching row
        // wins; a row with FromA "a" and FromB "b" matches both Combine("a","b") and
        // Combine("b","a").
        foreach (var item in MasterDates.Items)
        {
            if (item.FromA == id1 || item.FromA == id2)
            {
                if(item.FromB==id1 || item.FromB==id2)
                {
                    result = item.ID;
                }
            }
        }
        // On success the product is added and one copy of each source removed; with no match the
        // list is unchanged and an empty string is returned, though Save still runs.
        if (!string.IsNullOrEmpty(result))
        {
            Items.Add(result);
            Items.Remove(id1);
            Items.Remove(id2);
        }
        Save(true);
        return result;
    }

    /// <summary>
    /// 将物品拆分
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string[] Dismantle(string id)
    {
        List<string> result = new List<string>();
        foreach (var item in MasterDates.Items)
        {
            if (item.ID == id)
            {
                if (!string.IsNullOrEmpty(item.ToA))
                {
                    result.Add(item.ToA);
                    Items.Add(item.ToA);
                }
                if (!string.IsNullOrEmpty(item.ToB))
                {
                    result.Add(item.ToB);
                    Items.Add(item.ToB);
                }
                // The source is removed only when its row yields at least one part; an unknown ID
                // or a row without parts returns an empty array.
                if (result.Count > 0)//分解成功
                {
                    Items.Remove(id);
                }
                break;
            }
        }
        Save(true);
        return result.ToArray();
    }

    public void AddItem(string item)
    {
        Items.Add(item);
        Save(true);
    }

    public bool Contains(string item)
    {
        return Items.Contains(item);
    }
}
