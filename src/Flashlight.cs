using UnityEngine;

// The player's torch. SuperOn lights it fully for the ending.
public class Flashlight : MonoBehaviour
{
	public Light Torch;
	public float SuperIntensity = 8f;

	public void SuperOn()
	{
		gameObject.SetActive(true);
		Torch.enabled = true;
		Torch.intensity = SuperIntensity;
	}
}
