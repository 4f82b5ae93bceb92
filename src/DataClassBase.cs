/*
 * ScriptableObject base for data assets, carrying an integer data version.
 */
using UnityEngine;

public class DataClassBase : ScriptableObject
{
	public int DATA_VERSION = 0;
}
