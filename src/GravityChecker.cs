/*
 * Each frame moves Point by the device tilt, scaled by the sensitivities and shifted by OffsetY,
 * then limits its distance from the local origin to Radius while keeping its direction.
 */
using UnityEngine;

public class GravityChecker : MonoBehaviour {

	public float SensitivityX;
	public float SensitivityY;
	public float OffsetY;
	public GameObject Point;
	public float Radius = 64;

	void Update(){
		var tmpStickPos = Point.transform.localPosition + new Vector3(  Input.acceleration.x * SensitivityX,
		                  Input.acceleration.y * SensitivityY + OffsetY);
		var tmpStick = new Vector2(  0,  0 ) - new Vector2(  tmpStickPos.x,  tmpStickPos.y );
		tmpStick.Normalize();

		// Example: a position of (30, 40) is at distance 50, within 64, so it stays; (60, 80) is
		// at 100 and is pulled back to (38.4, 51.2).
		var tmpR = System.Math.Min(Vector2.Distance(new Vector2(  0,  0 ), tmpStickPos),Radius);
		var tmpStickC = new Vector2(  0,  0 ) + tmpStick * -tmpR;

		Point.transform.localPosition = new Vector3(tmpStickC.x,tmpStickC.y,Point.transform.localPosition.z);
	}

}
