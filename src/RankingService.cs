/*
 * Asks the private server's Ranking GetRanking for one page and passes the reply's Rankings list
 * to onCompleted. RankingModel and RankingData give the shape the reply is read into.
 */
using System;
using System.Collections.Generic;

public class RankingService
{
	public void GetRanking (int page, Action<List<RankingData>> onCompleted)
	{
		Communications.PrivateServer.Request<RankingModel> ("Ranking", "GetRanking", new Dictionary<string, string> { { "Page", page.ToString () } },
			m => onCompleted (m.Rankings), null, null);
	}
}

public class RankingModel : BaseModel
{
	public List<RankingData> Rankings = new List<RankingData> ();
}

[Serializable]
public class RankingData
{
	public int Socre;
	public long FacebookID;
}
