// Each name is also the clip name under Resources/Sounds.
public enum Sounds
{
	/// <summary>
	/// PlaySE treats this name as silence.
	/// </summary>
	None,
	se_ashioto,
	se_blad,
	se_bloodlast,
	se_bomb,
	se_btn,
	se_catstep,
	se_dondon,
	se_getcoin,
	se_getmoney,
	se_ghost,
	se_heart,
	se_hibi,
	se_hole,
	se_itemerror,
	se_itemget,
	se_itemmix,
	se_kaese2,
	se_keyopen,
	se_kioku2,
	se_lightnoiz,
	se_partslide,
	se_post_open,
	se_shock,
	se_tobira,
	se_todome,
	se_voice_umeki2,
	se_waterdrop1,
	se_waterdrop2,
	se_yane
}

/// <summary>
/// Each name is a clip that PlayBGM loads from Resources/Sounds.
/// </summary>
public enum Musics
{
	bgm_title,
	bgm_telop
}
