/*
 * On start, plays the cat step sound, turns off the chapter's audio object and shows the heart
 * effect two seconds later. On completion, shows the girl-voice text after two seconds.
 */
using UnityEngine;
using System.Collections;

public class S2CatHeadEventItem : TouchEventItem
{
    public Animator CatHead;

    public override void EventStart()
    {
        base.EventStart();

        GameManager.Sound.PlaySE(Sounds.se_catstep);
        Chapter.Audio.gameObject.SetActive(false);

        StartCoroutine(PlaySounds());
    }


    IEnumerator PlaySounds()
    {
        yield return new WaitForSeconds(2);

        Singleton<EffectController>.Instance.ShowHeartEffect(0.7f,5);
    }


    public override void CompletedByContent()
    {
        base.CompletedByContent();

        // Invoke finds ShowText by name, so this string must follow any rename.
        Invoke("ShowText", 2);
    }

    public void ShowText() {
        Singleton<GUIGroup>.Instance.Text.Show(Strings.text_s2_girlvoice);
    }
}
