/// <summary>
/// Groups the achievement identifiers as string constants under the names used in code. Each is a
/// plain string, which fits AchivementController.Unlock. That method uses its key both as the id
/// sent to the unlock call and as the PlayerPrefs flag marking the achievement as done.
/// </summary>
public class Achivements
{
    public const string 鳴らない呼鈴 = "YOUR_ACHIEVEMENT_ID_01";

    public const string 不可解な死 = "YOUR_ACHIEVEMENT_ID_02";
    
    public const string 愛しき鳴声 = "YOUR_ACHIEVEMENT_ID_03";
    
    public const string 暗闇からの目線 = "YOUR_ACHIEVEMENT_ID_04";
    
    public const string 鏡の世界 = "YOUR_ACHIEVEMENT_ID_05";

    public const string BedFace2 = "YOUR_ACHIEVEMENT_ID_06";

    public const string 小さな命の逆襲 = "YOUR_ACHIEVEMENT_ID_07";

    public const string 覗いた代償 = "YOUR_ACHIEVEMENT_ID_08";

    public const string 母の苦渋 = "YOUR_ACHIEVEMENT_ID_09";

    public const string 母への復讐 = "YOUR_ACHIEVEMENT_ID_11";

    public const string 照らされる悲劇 = "YOUR_ACHIEVEMENT_ID_12";

    public const string 恐怖宣伝 = "YOUR_ACHIEVEMENT_ID_13";

    public const string SNS_SHARE = "YOUR_ACHIEVEMENT_ID_14";

    public const string ENDING = "YOUR_ACHIEVEMENT_ID_15";

    public const string CompletedCoin100 = "YOUR_ACHIEVEMENT_ID_16";
    public const string CompletedText100 = "YOUR_ACHIEVEMENT_ID_17";
    public const string Completed100     = "YOUR_ACHIEVEMENT_ID_18";

    public const string 絵合わせ上等 = "YOUR_ACHIEVEMENT_ID_19";

    public const string 金庫上等 = "YOUR_ACHIEVEMENT_ID_20";

    public const string ボタン上等 = "YOUR_ACHIEVEMENT_ID_21";
}
