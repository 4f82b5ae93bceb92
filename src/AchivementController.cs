/*
 * Unlocks achievements once per key. After a one-second delay it asks the Google Plus service to
 * unlock, then records success as a PlayerPrefs flag of 1, so keys already flagged are not sent
 * again.
 */
using UnityEngine;
using System.Collections;

public class AchivementController : Singleton<AchivementController>
{
    public void Unlock( string key )
    {
        StartCoroutine(UnlockCoroutine(key));
    }

    public IEnumerator UnlockCoroutine( string key )
    {
        // WaitForSeconds follows Time.timeScale, so this delay does not elapse while the scale is
        // 0.
        yield return new WaitForSeconds(1.0f);

        if(!string.IsNullOrEmpty(key))
        {
            if(PlayerPrefs.GetInt(key, 0) == 0)
            {
                // A failed unlock leaves the flag at 0, so a later call tries again.
                GameManager.Service.GooglePlus.UnlockAchievement(key, (b) => {
                    if(b)
                    {
                        PlayerPrefs.SetInt(key, 1);
                        PlayerPrefs.Save();
                    }
                });
            }
        }
    }
}
