/*
 * Base event logic for interactive objects in a chapter, plus a coin pickup subclass. An EventItem
 * is restored by Initialize, started by EventStart and finished through Excute or Complete.
 * Complete opens the panel for its Content and, unless IsNeedContentComplete is set, calls
 * CompletedByContent, which shows and hides the configured objects, starts the chained
 * OnCompleteStart events and saves. Progress lives in SaveLoadMonoBehaviour data keyed by SaveKey,
 * with a separate PlayerPrefs flag under CompletedKey that other content reads.
 */
using UnityEngine;
public class CoinTouchEventItem : TouchEventItem {
    public override void Complete() {
 base.Complete();
 // The coin amount comes from the object name: "Coin_5" becomes 5. A name whose remainder is not
 // an integer makes ToInt32 throw.
 var r = System.Convert.ToInt32 (this.name.Replace ("Coin_", string.Empty));
 Singleton<EffectController>.Instance.ShowCoinEffect (this.transform.position, r, false);
 ItemController.Instance.Coin.Value += r;
 ItemController.Instance.Save (true);
 GameManager.Sound.PlaySE (Sounds.se_getcoin);
 PlayerPrefs.SetInt(CompletedKey, 1);
 PlayerPrefs.Save();
    }
}
public class EventItem : SaveLoadMonoBehaviour {
    public virtual EventTypes Type { get { return EventTypes.Normal; } }
    public string CompletedKey;
    public string UnlockAchivement;
    public string SaveKey;
    public ChapterController Chapter;
    public EscapeContent Content;
    public EventItem[] OnCompleteStart;
    public GameObject[] OnStartHidden;
    public GameObject[] OnCompleteHidden;
    public GameObject[] OnStartShow;
    public GameObject[] OnCompleteShow;
    public bool IsAutoStart;
    public bool IsStart;
    public bool IsExcuting;
    public bool IsCompleted;
    public bool IsOneShot;
    public bool IsNeedContentComplete;
    public string CompletedSound;
    public bool IsCompleting;
    public bool DebugExcute;
    public virtual void Initialize() {
        // LoadData returns false when no marker was saved under SaveKey, so the default setup
        // below runs only for items that were never saved.
        if (!LoadData()) {
            foreach (GameObject h in OnStartHidden) {
                h.SetActive(false);
            }

            IsStart = false;
            if (IsAutoStart) {
                // EventStart saves the marker, so on the next load this item takes the LoadData
                // path instead.
                EventStart();
            }
            IsExcuting = false;
            IsCompleted = false;
        }
    }
    public override void Load() {
    }
    public virtual bool LoadData() {
        // The marker is written by Save(true). The start and completion flags are read only when
        // the marker exists.
        var r = this.GetData<int>(SaveKey,0) == 1;
        if (!r) {
            return r;
        }
        IsStart = this.GetData<int>(SaveKey+"IsStart",0) == 1;
        if (IsStart) {
            foreach (GameObject
                     h in OnStartShow) {
                h.SetActive(true);
            }
        }
        IsCompleted = this.GetData<int>(SaveKey+"IsCompleted",0) == 1;
        if (IsCompleted) {
            foreach (GameObject h in OnCompleteShow) {
                h.SetActive(true);
            }
            foreach (GameObject h in OnCompleteHidden) {
                h.SetActive(false);
            }
        }
        return r;
    }
    public virtual void Save() {
        this.Save(true);
    }
    public override void Save(bool commit) {
        if (commit) {
            // Only the existence marker is written here. The state flags are set by EventStart and
            // CompletedByContent before they call Save.
            SetData(SaveKey, 1);
            this.SaveData();
        }
    }
    public virtual void Excute() {
        IsExcuting = true;
        Complete();
    }
    public virtual void EventStart() {
        // A one-shot item that has completed cannot be restarted. Any other item is reset to
        // started and not completed.
        if (this.IsCompleted && this.IsOneShot) {
            return;
        }
        IsStart = true;
        IsExcuting = false;
        IsCompleted = false;
        foreach (GameObject h in OnStartShow) {
            h.SetActive(true);
        }
        SetData(SaveKey+"IsStart", true);
        this.Save();
    }
    void Update() {
        if (DebugExcute) {
            DebugExcute = false;
            Excute();
        }
    }
    public virtual void Complete() {
        // Only one-shot items are guarded. Other items run the full completion again on each call.
        if (IsOneShot) {
            if (IsCompleting || IsCompleted) {
                return;
            }
        }
        IsCompleting = true;
        // The casts are tried in order, so content that is an EscapeInformation opens the detail
        // panel first. Content of none of the three types opens no panel.
        if (Content != null) {
            var j = Content as EscapeInformation;
            if (j != null) {
                EscapeGameController.Instance.CallDetailPanel(j);
            } else {
                var i = Content as EscapeItem;
                if (i != null) {
                    EscapeGameController.Instance.CallItemDetailPanel(i);
                } else {
                    var k = Content as EscapeSmallGame;
                    if (k != null) {
                        EscapeGameController.Instance.CallGamePanel(k);
                    }
                }
            }
        }
        // With IsNeedContentComplete set, completion is left to the content, which must call
        // CompletedByContent itself.
        if (!IsNeedContentComplete) {
            this.CompletedByContent();
        }
        if (!string.IsNullOrEmpty (this.UnlockAchivement)) {
            Singleton<AchivementController>.Instance.Unlock (this.UnlockAchivement);
        }
        if (!string.IsNullOrEmpty (this.CompletedKey)) {
            PlayerPrefs.SetInt(CompletedKey, 1);
            PlayerPrefs.Save();
        }
        GameManager.Sound.PlaySE (this.CompletedSound);
    }
    public virtual void CompletedByContent() {
        IsCompleted = true;
        foreach (GameObject h in OnCompleteShow) {
            h.SetActive(true);
        }
        foreach (GameObject h in OnCompleteHidden) {
            h.SetActive(false);
        }
        // Chained events start after this item's objects are toggled, so they see the completed
        // scene state.
        foreach (EventItem s in OnCompleteStart) {
            s.EventStart();
        }
        SetData(SaveKey+"IsCompleted", true);
        this.Save();
    }
}
