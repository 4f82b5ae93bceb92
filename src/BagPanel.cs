/*
 * Shows the bag as a grid of item buttons built from ItemController.Instance.Items. SelectItem
 * keeps the Selected list and each button's flag in step, and each change rebuilds the detail
 * images through UpdateDetail. Equip and Dismantle act on exactly one selected item and Combine on
 * exactly two, passing item names to ItemController and rebuilding the grid afterwards. LockPanel
 * is raised while a combine animation runs, and hiding the panel may bring up the terrifying
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BagPanel : UpdateMeshColorPanel
{
    public Transform StartPoint;
    public Transform DetailParent;
    public ItemButton ItemIconPrefab;
    public ItemImage ItemDetailPrefab;
    public Vector3 Offset;
    public Vector3 DetailOffset;

    public List<ItemButton> Items;
    public List<ItemButton> Selected;
    public List<ItemImage> DetailItems;
    public GameObject LockPanel;
    
    public void Equip()
    {
        // Acts only when exactly one item is selected; otherwise the call does nothing and plays
        // no sound.
        if(Selected.Count == 1)
        {
            ItemController.Instance.Equip(Selected[0].Name);
            Hide();
        }
    }

    protected override void OnPanelShowing()
    {
        LockPanel.SetActive(false);
        base.OnPanelShowing();

        ResetItems();
    }

    public void ResetItems()
    {
        StartPoint.Clear();
        Selected.Clear();
        DetailParent.Clear();
        Items.Clear();

        for (int i = 0; i < ItemController.Instance.Items.Count; i++)
        {
            var newitem = GameManager.Instantiate<ItemButton>(ItemIconPrefab);
            newitem.Name = ItemController.Instance.Items[i];
            newitem.sprite.SetSprite(ItemController.Instance.Items[i] + "_m");
            newitem.transform.parent = StartPoint;
            // Lays buttons out five to a row, with rows going downward: index 7 sits at column 2,
            // row 1, which is (2 * Offset.x, -Offset.y).
            newitem.transform.localPosition = new Vector3((i % 5) * Offset.x, (i / 5) * -Offset.y, 0);
            Items.Add(newitem);

            // Re-selects the item ItemController marks as current, so it shows as chosen each time
            // the grid is rebuilt.
            if (!string.IsNullOrEmpty(ItemController.Instance.CurrentItem) && newitem.Name == ItemController.Instance.CurrentItem)
            {
                SelectItem(newitem);
            }
        }
    }

    public void Combine()
    {
        // The lock goes up before any check. The failure branches take it down again, while on
        // success it stays up until CombineCoroutine ends.
        LockPanel.SetActive(true);

        if (Selected.Count == 2)
        {
            // A null or empty name from ItemController.Combine means the pair gives no item, and
            // that case only plays the error sound.
            var newItem = ItemController.Instance.Combine(Selected[0].Name, Selected[1].Name);
            if (string.IsNullOrEmpty(newItem) == false)
            {
                StartCoroutine(CombineCoroutine(newItem));
                GameManager.Sound.PlaySE(Sounds.se_itemmix);
            }
            else
            {
                GameManager.Sound.PlaySE(Sounds.se_itemerror);
                LockPanel.SetActive(false);
            }
        }
        else
        {
            GameManager.Sound.PlaySE(Sounds.se_itemerror);
            LockPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the merge: both detail images slide to x = 0 and fade out over 0.5 s. After 0.25 s the
    /// result's image appears transparent at the centre and fades in over 0.25 s, and after another
    /// 0.2 s the grid is rebuilt with the result selected. It reads DetailItems[0] and [1], the
    /// images UpdateDetail made for the selected pair.
    /// </summary>
    IEnumerator CombineCoroutine(string newItem)
    {
        var gap = 0.5f;

        iTween.MoveTo(DetailItems[0].gameObject, iTween.Hash("x", 0, "time", gap, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(DetailItems[1].gameObject, iTween.Hash("x", 0, "time", gap, "easetype", iTween.EaseType.linear));
        DetailItems[0].Image.ColorTo(new Color(1, 1, 1, 0), gap);
        DetailItems[0].Text.ColorTo(new Color(1, 1, 1, 0), gap);
        DetailItems[1].Image.ColorTo(new Color(1, 1, 1, 0), gap);
        DetailItems[1].Text.ColorTo(new Color(1, 1, 1, 0), gap);

        yield return new WaitForSeconds(gap/2);
        var newItemImage = GameObject.Instantiate(ItemDetailPrefab) as ItemImage;
        var newSprite = newItemImage.Image;
        newItemImage.Text.text = Localize.Format(newItem);
        newSprite.color = new Color(1,1,1,0);
        newItemImage.Text.color = new Color(1, 1, 1, 0);
        newItemImage.transform.parent = DetailParent;
        newItemImage.transform.localPosition = Vector3.zero;
        newSprite.SetSprite(newItem);
        newItemImage.Text.ColorTo(new Color(1, 1, 1, 1), gap / 2);
        newSprite.ColorTo(new Color(1, 1, 1, 1), gap/2);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);
        // The rebuild replaces every button, so the result is found again by name; break stops at
        // the first button with that name.
        ResetItems();
        foreach (var item in Items)
            if (item.Name == newItem)
            {
                SelectItem(item);
                break; 
            }
        LockPanel.SetActive(false);
    }

    public void Dismantle()
    {
        if(Selected.Count == 1)
        {
            var items = ItemController.Instance.Dismantle(Selected[0].Name);
            if(items.Length > 0)
            {
                ResetItems();
                // Every button whose name is among the results is selected, but SelectItem allows
                // only two selections, so a third match clears the earlier ones.
                foreach (var item in Items)
                    foreach (var itemName in items)
                        if (item.Name == itemName) SelectItem(item);

                GameManager.Sound.PlaySE(Sounds.se_itemmix);
            }
            else
            {
                GameManager.Sound.PlaySE(Sounds.se_itemerror);
            }
        }
        else
        {
            GameManager.Sound.PlaySE(Sounds.se_itemerror);
        }
    }

    public void SelectItem(ItemButton item)
    {
        // Selecting a new item while two are already selected first clears every selection: with A
        // and B chosen, tapping C leaves only C.
        if (!item.Selected)
        {
            if (Selected.Count > 1)
            {
                foreach (var item2 in Items) item2.Selected = false;
                Selected.Clear();
            }
        }

        item.Selected = !item.Selected;

        if (item.Selected)
        {
            Selected.Add(item);
        }
        else
        {
            // Any deselection also clears ItemController's current item and resets the HUD bag
            // icon to btn_item.
            ItemController.Instance.CurrentItem = null;
            Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite("btn_item");
            Selected.Remove(item);
        }

        UpdateDetail();
    }

    public void UpdateDetail()
    {
        DetailParent.Clear();
        DetailItems.Clear();

        foreach(var item in Selected)
        {
            var newItem = GameObject.Instantiate(ItemDetailPrefab) as ItemImage;
            var newSprite = newItem.Image;
            newItem.Text.text = Localize.Format(item.Name);
            newItem.transform.parent = DetailParent;
            newItem.transform.localPosition = DetailOffset;
            newSprite.SetSprite(item.Name);
            DetailItems.Add(newItem);
        }
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
    }
}
