using UnityEngine;

// Must sit on an active GameObject: downloads run as coroutines on it.
public class ServiceManager : MonoBehaviour
{
	public GooglePlayService GooglePlus;
	public GameCenterService GameCenter;
	public FacebookService Facbook;
	public RankingService Ranking;
}
