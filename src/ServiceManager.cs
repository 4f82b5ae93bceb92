using UnityEngine;

// Must sit on an active GameObject: downloads run as coroutines on it.
public class ServiceManager : MonoBehaviour
{
	public GooglePlayService GooglePlus;
	public GameCenterService GameCenter;
	public FacebookService Facbook;
	public RankingService Ranking;

	void Awake ()
	{
		if (GooglePlus == null)
			GooglePlus = new GooglePlayService ();
		if (GameCenter == null)
			GameCenter = new GameCenterService ();
		if (Facbook == null)
			Facbook = new FacebookService ();
		if (Ranking == null)
			Ranking = new RankingService ();
	}
}
