using System;
using System.Collections.Generic;
using UnityEngine;

// Combining FromA with FromB (either order) gives ID; dismantling ID gives ToA and ToB.
[Serializable]
public class ItemData : IData
{
	public string ID;
	public string FromA;
	public string FromB;
	public string ToA;
	public string ToB;

	public object GetKey ()
	{
		return ID;
	}
}

public class ItemTable : ScriptableObject
{
	public List<ItemData> Datas = new List<ItemData> ();
}
