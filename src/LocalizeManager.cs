using System;
using UnityEngine;

public class LocalizeManager : Singleton<LocalizeManager>
{
	public LanguagePackage[] Packages;
	LanguagePackage current;

	public LanguagePackage CurrentPackage { get { return current ?? (current = Pick ()); } }

	protected override void Initialize ()
	{
		Localize.Load ();
		current = Pick ();
	}

	LanguagePackage Pick ()
	{
		var list = Packages ?? new LanguagePackage[0];
		var p = Array.Find (list, x => x != null && x.Language == Application.systemLanguage)
			?? Array.Find (list, x => x != null && x.Language == SystemLanguage.English)
			?? new LanguagePackage { Language = SystemLanguage.English };
		// Size 0 keeps the labels' own size.
		if (p.Font == null)
			p.Font = new FontPackage ();
		return p;
	}
}

[Serializable]
public class LanguagePackage
{
	public SystemLanguage Language;
	public FontPackage Font;
}

[Serializable]
public class FontPackage
{
	public tk2dFontData BitmapFont;
	public float Size;
	public UIFont NGUIFont;
	public Font MeshFont;
}
