/*
 * Static string table keyed by id, then by system language.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameString : MonoBehaviour
{
	private static Dictionary<string, Dictionary<SystemLanguage, string>> sStringMap;
}
