/*
 * Serializable item record whose Total is Count plus Credit, so 3 plus 2 gives 5. AddCredit raises
 * both Credit and StageCredit, while RemoveCredit lowers only Credit.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemInfo
{
	public string Name;
	public int Price;
	
	public int Count = 0;
	private int Credit = 0;
	private int StageCredit = 0;
	
	public int Total{ get { return Count + Credit; }}

	public void AddCredit (int count)
	{
		Credit += count;
		StageCredit += count;
	}
	
	public void RemoveCredit (int count)
	{
		Credit -= count;
	}

	public int GetCredit(){
		return Credit;
	}
	
	public void SetCredit(int credit){
		Credit = credit;
	}

	public int GetStageCredit(){
		return StageCredit;
	}
	
	public void SetStageCredit(int stageCredit){
		StageCredit = stageCredit;
	}
}
