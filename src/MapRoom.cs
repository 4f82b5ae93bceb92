using UnityEngine;

// A room on the map: MapPanel pulses the current one with an iTween ValueTo, whose colour arrives here.
public class MapRoom : MonoBehaviour
{
	void OnColorUpdate(Color c)
	{
		GetComponent<tk2dBaseSprite>().color = c;
	}
}
