using System;
using System.Collections.Generic;
using UnityEngine;

// Stage is the chapter index, -1 for every chapter. Key+"_title" and Key+"_content" are the text keys.
[Serializable]
public class HintData : IData
{
	public int Stage;
	public string Key;

	public object GetKey ()
	{
		return Key;
	}
}

public class HintTable : ScriptableObject
{
	public List<HintData> Datas = new List<HintData> ();
}
