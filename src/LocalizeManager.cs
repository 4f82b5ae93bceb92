/*
 * Chooses the language package, and with it the fonts, for the system language, falling back to
 * English. CurrentPackage picks on first read if Initialize has not run yet.
 */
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
		// Gives null when neither matches, so CurrentPackage stays null and picks again on every
		// read.
		return Array.Find (Packages, x => x.Language == Application.systemLanguage)
			?? Array.Find (Packages, x => x.Language == SystemLanguage.English);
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
