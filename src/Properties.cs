/// <summary>
/// Global switches read across the app. MultiData changes how SaveLoadMonoBehaviour builds and
/// clears its keys.
/// </summary>
public class Properties
{
    /// <summary>
    /// アプリケーションＩＤを指定します
    /// </summary>
    public static string BundleID = "com.example.horror";

    /// <summary>
    /// iTunes、アンドロイドマーケットのアプリケーションＩＤ</summary>
    /// <remarks>アプリケーション単位のユーザー情報などを取得する際に使用されます</remarks>
    public static int ApplicationID;

    /// <summary>
    /// 正式版
    /// </summary>
    public static bool Release;

    /// <summary>
    /// 複数箇所にセーブ出来るようにする場合true
    /// </summary>
    /// <remarks>真の場合複数の箇所に対してセーブ出来る様になります</remarks>
    public static bool MultiData;

    /// <summary>
    /// 広告を表示しない場合true
    /// </summary>
    public static bool UnAdvertisment;

    /// <summary>
    /// ポーズされたらセーブする
    /// </summary>
    public static bool AutoSaveOnPause;

    /// <summary>
    /// アプリーケーションが終了する際にセーブする
    /// </summary>
    public static bool AutoSaveOnQuit;
}
