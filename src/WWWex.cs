/*
 * Requests a URL with WWW inside a coroutine and gives up once progress stalls for longer than
 * TimeOut seconds, logging progress, errors and the downloaded size. The stall timer restarts
 * whenever progress changes, so a slow but moving download is not cut off. The request is disposed
 * on timeout, on error and on success.
 */
using System.Collections;
using UnityEngine;

public class WWWex : MonoBehaviour
{
    public float TimeOut;//超时

    private IEnumerator RequestPost(string URL)
    {
        // Counts unscaled seconds since progress last changed, not since the request began.
        float time = 0f;//计时器
        float progress = 0f;

        WWW www = new WWW(URL);
        //一直访问直到连接错误或者超时或者成功完成访问任务
        while (!www.isDone && www.error == null)
        {
            //进度不一致，即是有过进度
            if (www.progress != progress)
            {
                //重新记时且更新过的进度
                time = 0f;
                progress = www.progress;
            }
            else//进度一样时计时
            {
                time += Time.unscaledDeltaTime;//暂停时也计时
            }

            Debug.Log("www progress:" + Mathf.RoundToInt(www.progress * 100) + "%");

            //超时就失败
            if (time > TimeOut)
            {
                Debug.LogError("www timeout occured:" + time);
                //资源回收并结束
                www.Dispose();
                yield break;
            }

            // Yields once per frame, so each check sees the progress reached in the frame before.
            yield return new WaitForEndOfFrame();
        }

        if (www.error != null)
        {
            Debug.LogError("www error:" + www.error);
            www.Dispose();//资源回收
            yield break;
        }

        Debug.Log("www done:" + www.size);
        www.Dispose();//资源回收
    }

    private void WWWErrorAction(WWW www)
    {
        www.Dispose();
    }
}
