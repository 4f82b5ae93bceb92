/*
 * Saves textures as PNG files under the persistent data path and loads textures from URLs, local
 * files or Base64 text. The URL loaders run as coroutines started on GameManager.Instance, so that
 * object has to be active while a download is pending. Results arrive either through a callback or
 * by loading into a renderer's material texture.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System;

/// <summary>
/// 创建和处理Texture。
/// </summary>
public static class TextureFactory
{
    public static void SaveTexture(string fileName, Texture2D texture)
    {
        byte[] bytes = texture.EncodeToPNG();

        // FileMode.Create replaces any existing file with the same name.
        using (FileStream fileStream = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Create))
        {
            using (BinaryWriter binary = new BinaryWriter(fileStream))
            {
                binary.Write(bytes);
            }
        }
    }

    public static void LoadTexture(string url, Action<Texture2D> callback)
    {
        GameManager.Instance.StartCoroutine(LoadTextureCoroutine(url, callback));
    }

    /// <summary>
    /// 协同程序加载WWW需加载的Texture
    /// </summary>
    private static IEnumerator LoadTextureCoroutine(string url, Action<Texture2D> callback)
    {
        WWW www = new WWW(url);

        yield return www;
        // On an error the callback is not called, so the caller gets no notice of the failure.
        if (www.error == null)
        {
            callback(www.texture);
        }

        www.Dispose();
        www = null;
    }

    public static void LoadTexture(string url, Renderer renderer, TextureFormat format)
    {
        GameManager.Instance.StartCoroutine(LoadTextureCoroutine(url, renderer, format));
    }

    /// <summary>
    /// 协同程序加载WWW需加载的Texture
    /// </summary>
    private static IEnumerator LoadTextureCoroutine(string url, Renderer renderer, TextureFormat format)
    {
        // A 4x4 placeholder is set first; LoadImageIntoTexture then resizes it to the downloaded
        // image.
        renderer.material.mainTexture = new Texture2D(4, 4, format, false);
        // Downloads again on every pass for as long as the coroutine runs, reloading into the same
        // texture and releasing each download.
        while (true)
        {
            WWW www = new WWW(url);
            yield return www;
            www.LoadImageIntoTexture((Texture2D)renderer.material.mainTexture);
            www.Dispose();
        }
    }

    /// <summary>
    /// 将Base64编码的字符串转为Texture
    /// </summary>
    public static Texture LoadTexture(string base64)
    {
        // FromBase64String throws FormatException when the text is not valid Base64.
        byte[] b = Convert.FromBase64String(base64);

        // The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded image.
        Texture2D tex = new Texture2D(1, 1, TextureFormat.RGB24, false);

        // 高质量：TextureFormat.RGBA32
        // 中质量：TextureFormat.RGB24

        tex.LoadImage(b);

        return tex;
    }

    /// <summary>
    /// 加载本地文件
    /// </summary>
    private static void LoadLocalTexture(string fileName, Action<Texture2D> callback)
    {
        string url = "file://" + Path.Combine(Application.persistentDataPath, fileName);
        LoadTexture(url, callback);
    }
}
