using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// The static constructor runs on first use of any member, Encrypt included. If it throws, every
/// later use of Native throws TypeInitializationException.
/// </summary>
public static class Native
{
	/// <summary>
	/// DES takes exactly 8 key bytes, so this constant must encode to 8 UTF-8 bytes. Changing it
	/// makes strings encrypted earlier undecryptable.
	/// </summary>
	private const string TRIPLEDES_KEY = "CHANGEME";		// キーは必ず8バイト。

	// AndroidのUniqueID
	private static string UniqueID;

	private static AndroidJavaClass androidNative;

	// スタティック
	static Native()
	{
		// Every method name passed to CallStatic below must exist as a static method on this Java
		// class. A mismatch fails only at run time.
		androidNative = new AndroidJavaClass("jp.tortatra.util.Native");
	}

	//#########################################################################
	//#########################################################################
	//#########################################################################
	public static string Encrypt(string text)
	{
		// Public members only forward to the Private methods in the region below.
		return PrivateEncrypt(text);
	}

	public static string Decrypt(string text)
	{
		return PrivateDecrypt(text);
	}

	//#########################################################################
	//#########################################################################
	//#########################################################################
	public static void ShowIndicator()
	{
		PrivateShowIndicator();
	}
	    
	public static void HideIndicator()
	{
		PrivateHideIndicator();
	}

	//#########################################################################
	//#########################################################################
	//#########################################################################
	/// <summary>
	/// Request purchase item.
	/// </summary>
	/// <param name="key"> Item key.</param>
	public static void RequestPurchase(string key)
	{
		PrivateRequestPurchase(key);
	}

	/// <summary>
	/// GAへイベント通知をする
	/// </summary>
	/// <param name="page">購入したページをトラックする名前を渡す.</param>
	public static void TrackPageView(string page)
	{
		PrivateTrackPageView(page);
	}

	/// <summary>
	/// Google Playのレビュー画面へ遷移する。
	/// </summary>
	public static void GoReview()
	{
		PrivateGoReview();
	}

	/// <summary>
	/// Google Playの開発者のページへ遷移する。
	/// </summary>
	public static void GoDeveloperSite()
	{
		PrivateGoDeveloperSite();
	}

	/// <summary>
	/// システムブラウザを起動して指定したURLを表示させる。
	/// 端末に設定されているデフォルトのブラウザで開く場合はこちらから。
	/// </summary>
	/// <param name="url">URL.</param>
	public static void OpenURL(string url)
	{
		PrivateOpenURL(url);
	}

	/// <summary>
	/// 端末ロックの状態を取得する。
	/// </summary>
	/// <returns>true is ON flag.</returns>
	public static bool GetScreenLockMode()
	{
		return PrivateGetScreenLockMode();
	}

	/// <summary>
	/// 端末ロックの対応を変更する。
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public static void SetScreenLockMode(bool flag)
	{
		PrivateSetScreenLockMode(flag);
	}

	/// <summary>
	/// アプリケーションが起動された日付を取得する。
	/// </summary>
	/// <returns>The application boot time.</returns>
	public static DateTime GetApplicationBootTime()
	{
		return PrivateGetApplicationBootTime();
	}

	/// <summary>
	/// アプリケーションを終了する。
	/// </summary>
	public static void ApplicationQuit()
	{
		PrivateApplicationQuit();
	}

	/// <summary>
	/// ADMOBの表示（非表示）をする。
	/// </summary>
	/// <param name="visibility">If set to <c>true</c> visibility.</param>
	public static void SetAdmobVisibility(bool visibility)
	{
		PrivateSetAdmobVisibility(visibility);
	}

	/// <summary>
	/// 端末固有のIDを取得する
	/// </summary>
	/// <returns>The user I.</returns>
	public static string GetUniqueID()
	{
		return PrivateGetUniqueID();
	}

	/// <summary>
	/// モデル名を取得する
	/// </summary>
	/// <returns>The model.</returns>
	public static string GetModel()
	{
		return PrivateGetModel();
	}

	/// <summary>
	/// 製造元を取得する
	/// </summary>
	/// <returns>The manufacturer.</returns>
	public static string GetManufacturer()
	{
		return PrivateGetManufacturer();
	}

	/// <summary>
	/// AndroidのアプリのバージョンNoを取得する。
	/// </summary>
	/// <returns>The version.</returns>
	public static string GetAppVersion()
	{
		return PrivateGetAppVersion();
	}

	/// <summary>
	/// Googleメールでメールを送信する
	/// </summary>
	/// <param name="address">アドレス.</param>
	/// <param name="cc">Carbon Copi.</param>
	/// <param name="bcc">BlindCarbon Copi.</param>
	/// <param name="subject">件名.</param>
	/// <param name="body">本文.</param>
	public static void MailTo(string address, string cc, string bcc, string subject, string body)
	{
		PrivateMailTo(address, cc, bcc, subject, body);
	}

	/// <summary>
	/// インストールしているパッケージチェックをする
	/// </summary>
	/// <param name="pacakg_name">Pacakg_name.</param>
	public static bool CheckInstallPackage(string pacakg_name)
	{
		return PrivateCheckInstallPackage(pacakg_name);
	}

	/// <summary>
	/// ネットワークチェックを行う
	/// </summary>
	/// <returns><c>true</c>, if connected was ised, <c>false</c> otherwise.</returns>
	public static bool IsConnectedNetwork()
	{
		return PrivateIsConnectedNetwork();
	}

	/// <summary>
	/// senderIdを取得する。
	/// </summary>
	public static void RequestRegistrationId()
	{
		PrivateRequestRegistrationId();
	}

	public static string RequestPurchaseProductPrice(string key)
	{
		return PrivateRequestPurchaseProductPrice(key);
	}

	/// <summary>
	/// Google Playで開発者のアプリ一覧を表示する。
	/// </summary>
	public static void ShowEDGESApps()
	{
		// Unlike the other navigation calls, this goes through Application.OpenURL and not through
		// the Java class.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}

	#region private methods
	// Private method
	//#########################################################################
	//#########################################################################
	//#########################################################################
	/// <summary>
	/// 暗号化用のメソッド
	/// </summary>
	private static string PrivateEncrypt(string text)
	{
		// Steps are UTF-8, then DES-CBC with PKCS7, then Base64. PKCS7 always adds padding, so 3
		// bytes become 8 (12 Base64 characters) and 8 bytes become 16 (24 characters).
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();
		des.Key = Encoding.UTF8.GetBytes(TRIPLEDES_KEY);
		// PrivateDecrypt sets the same key, IV, mode and padding. Both methods must change
		// together or decryption fails.
		des.IV = des.Key;
		des.Mode = CipherMode.CBC;
		des.Padding = PaddingMode.PKCS7;

		ICryptoTransform encryptor = des.CreateEncryptor();
		byte[] encrypt = Encoding.UTF8.GetBytes(text);

		return Convert.ToBase64String(encryptor.TransformFinalBlock(encrypt, 0, encrypt.Length));
	}

	/// <summary>
	/// 復号化用のメソッド
	/// </summary>
	private static string PrivateDecrypt(string text)
	{
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();
		des.Key = Encoding.UTF8.GetBytes(TRIPLEDES_KEY);
		des.IV = des.Key;
		des.Mode = CipherMode.CBC;
		des.Padding = PaddingMode.PKCS7;

		ICryptoTransform decryptor = des.CreateDecryptor();
		// Throws FormatException for text that is not Base64, and CryptographicException when the
		// padding does not check out, for example with a different key.
		byte[] decrypt = Convert.FromBase64String(text);

		// Strips every NUL character, including any that were part of the original text.
		return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(decrypt, 0, decrypt.Length)).Replace("\0", string.Empty);
	}
	//#########################################################################
	//#########################################################################
	//#########################################################################
	private static void PrivateShowIndicator()
	{

	}

	private static void PrivateHideIndicator()
	{

	}
	//#########################################################################
	//#########################################################################
	//#########################################################################
	/// <summary>
	/// Request purchase item.
	/// </summary>
	/// <param name="key"> Item ID.</param>
	private static void PrivateRequestPurchase(string key)
	{
		androidNative.CallStatic("requestPurchase", key);
	}

	/// <summary>
	/// GAへイベント通知をする
	/// </summary>
	/// <param name="page">購入したページをトラックする名前を渡す.</param>
	private static void PrivateTrackPageView(string page)
	{
		// The page name is passed unchanged; Track.OnPurchase adds the "buy/" prefix before
		// calling this.
		androidNative.CallStatic("trackPageView", page);
	}

	/// <summary>
	/// Google Playのレビュー画面へ遷移する。
	/// </summary>
	private static void PrivateGoReview()
	{
		androidNative.CallStatic("goReview");
	}

	/// <summary>
	/// Google Playの開発者のページへ遷移する。
	/// </summary>
	private static void PrivateGoDeveloperSite()
	{
		androidNative.CallStatic("goDeveloperSite");
	}

	/// <summary>
	/// システムブラウザを起動して指定したURLを表示させる。
	/// 端末に設定されているデフォルトのブラウザで開く場合はこちらから。
	/// </summary>
	/// <param name="url">URL.</param>
	private static void PrivateOpenURL(string url)
	{
		androidNative.CallStatic("openURL", url);
	}

	/// <summary>
	/// 端末ロックの状態を取得する。
	/// </summary>
	/// <returns>true is ON flag.</returns>
	private static bool PrivateGetScreenLockMode()
	{
		// The generic argument must match the Java return type, here boolean.
		return androidNative.CallStatic<bool>("getScreenLockMode");
	}

	/// <summary>
	/// 端末ロックの対応を変更する。
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private static void PrivateSetScreenLockMode(bool flag)
	{
		androidNative.CallStatic("setScreenLockMode", flag);
	}

	/// <summary>
	/// アプリケーションが起動された日付を取得する。
	/// </summary>
	/// <returns>The application boot time.</returns>
	private static DateTime PrivateGetApplicationBootTime()
	{
		// A null, empty or unparsable result all give DateTime.MinValue, which callers can test
		// for.
		var time = androidNative.CallStatic<string>("getApplicationBootTime");
		if (!string.IsNullOrEmpty(time))
		{
			var result = DateTime.MinValue;
			// TryParse uses the current culture and leaves result at MinValue on failure.
			DateTime.TryParse(time, out result);
			return result;
		}
		return DateTime.MinValue;
	}

	/// <summary>
	/// アプリケーションを終了する。
	/// </summary>
	private static void PrivateApplicationQuit()
	{
		androidNative.CallStatic("quit");
	}

	/// <summary>
	/// ADMOBの表示（非表示）をする。
	/// </summary>
	/// <param name="visibility">If set to <c>true</c> visibility.</param>
	private static void PrivateSetAdmobVisibility(bool visibility)
	{
		androidNative.CallStatic("setAdmobVisibility", visibility);
	}

	/// <summary>
	/// 端末固有のIDを取得する
	/// </summary>
	/// <returns>The user I.</returns>
	private static string PrivateGetUniqueID()
	{
		if (string.IsNullOrEmpty(UniqueID))
		{
			// The concatenation turns a null from Java into an empty string. An empty value is not
			// treated as cached, so the Java call repeats until it returns text.
			UniqueID = string.Empty + androidNative.CallStatic<string>("getUniqueID");
		}
		return UniqueID;
	}

	/// <summary>
	/// モデル名を取得する
	/// </summary>
	/// <returns>The model.</returns>
	private static string PrivateGetModel()
	{
		return androidNative.CallStatic<string>("getModel");
	}

	/// <summary>
	/// 製造元を取得する
	/// </summary>
	/// <returns>The manufacturer.</returns>
	private static string PrivateGetManufacturer()
	{
		return androidNative.CallStatic<string>("getManufacturer");
	}

	/// <summary>
	/// AndroidのアプリのバージョンNoを取得する。
	/// </summary>
	/// <returns>The version.</returns>
	private static string PrivateGetAppVersion()
	{
		return androidNative.CallStatic<string>("getAppVersion");
	}

	/// <summary>
	/// Googleメールでメールを送信する
	/// </summary>
	/// <param name="address">アドレス.</param>
	/// <param name="cc">Carbon Copi.</param>
	/// <param name="bcc">BlindCarbon Copi.</param>
	/// <param name="subject">件名.</param>
	/// <param name="body">本文.</param>
	private static void PrivateMailTo(string address, string cc, string bcc, string subject, string body)
	{
		// Arguments are matched by position, so this order must equal the Java parameter order.
		androidNative.CallStatic("mailTo", address, cc, bcc, subject, body);
	}

	/// <summary>
	/// インストールしているパッケージチェックをする
	/// </summary>
	/// <param name="pacakg_name">Pacakg_name.</param>
	private static bool PrivateCheckInstallPackage(string pacakg_name)
	{
		return androidNative.CallStatic<bool>("checkInstallPackage", pacakg_name);
	}

	/// <summary>
	/// ネットワークチェックを行う
	/// </summary>
	/// <returns><c>true</c>, if connected was ised, <c>false</c> otherwise.</returns>
	private static bool PrivateIsConnectedNetwork()
	{
		// The Java method name differs from the C# name.
		return androidNative.CallStatic<bool>("isConnected");
	}

	/// <summary>
	/// senderIdを取得する。
	/// </summary>
	private static void PrivateRequestRegistrationId()
	{
		androidNative.CallStatic("requestRegistrationId");
	}

	/// <summary>
	/// Public despite the Private prefix, so it can be called directly.
	/// </summary>
	public static string PrivateRequestPurchaseProductPrice(string key)
	{
		return androidNative.CallStatic<string>("requestPurchaseProductPrice", key);
	}
	#endregion
}
