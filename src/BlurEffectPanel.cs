/*
 * While shown, halves the current chapter's audio volume, keeping the old value in volume and
 * putting it back when the panel hides.
 */
using Assets.Scripts;
using UnityEngine;

public class BlurEffectPanel : Panel
{
    public float volume;
    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        volume = EscapeGameController.Instance.CurrentChapter.Audio.volume;
        EscapeGameController.Instance.CurrentChapter.Audio.volume = volume * 0.5f;
    }

    protected override void OnPanelHideing()
    {
        base.OnPanelHideing();
        EscapeGameController.Instance.CurrentChapter.Audio.volume = volume;
    }
}
