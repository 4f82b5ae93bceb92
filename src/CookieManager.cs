/*
 * Persists the server session cookie in PlayerPrefs and derives a token from it. RequestBase sends
 * the cookie with each request and passes any Set-Cookie header back here. The static helpers work
 * through the singleton Instance, so it must exist before they are called.
 */
using UnityEngine;

public class CookieManager : Singleton<CookieManager>
{
    private const string COOKIE_STORE_KEY = "COOKIE_STORE";

    public string Cookie = string.Empty;

    public string Token = string.Empty;

    protected override void Initialize()
    {
        GetCookie();
    }

    public static void SetCookie( string cookie )
    {
        Instance.Cookie = cookie;
        PlayerPrefs.SetString( COOKIE_STORE_KEY, cookie );
        PlayerPrefs.Save();

        SetToken( cookie );
    }

    public static void SetToken( string cookie )
    {
        string token = cookie;
        token  = token.Split(';')[0];
        // The token is the text between the first and second '=' of the part before the first ';'.
        // For example, "sid=abc; path=/" gives "abc". A cookie without '=' throws
        // IndexOutOfRangeException.
        token  = token.Split('=')[1].Trim();
        Instance.Token = token;
    }

    #region 値の取り出し
    public static bool HasCookie()
    {
        return GetCookie().Length > 0;
    }

    public static string GetCookie()
    {
        // Every read reloads from PlayerPrefs and overwrites the in-memory Cookie.
        Instance.Cookie = PlayerPrefs.GetString(COOKIE_STORE_KEY, string.Empty);
        return Instance.Cookie;
    }

    public static string GetCookieName()
    {
        Debug.Log(GetCookie().Substring(0, GetCookie().IndexOf('=')));
        return GetCookie().Substring(0, GetCookie().IndexOf('='));
    }

    public static string GetCookieValue()
    {
        // Returns everything after the first '=', attributes included: "sid=abc; path=/" gives
        // "abc; path=/".
        return GetCookie().Substring(GetCookie().IndexOf('=') + 1, GetCookie().Length - GetCookie().IndexOf('=') - 1);
    }

    public static string GetToken()
    {
        // The token is derived lazily; an empty stored cookie leaves it empty.
        if (Instance.Token == string.Empty)
        {
            string cookie = GetCookie();
            if (cookie != string.Empty)
            {
                SetToken(cookie);
            }
        }
        return Instance.Token;
    }
    #endregion

    public void OnApplicationQuit()
    {
        PlayerPrefs.SetString(COOKIE_STORE_KEY, Instance.Cookie);
        PlayerPrefs.Save();
    }
    
}
