/*
 * Shows the Line and WhatsApp buttons only when their service reports installed, then spreads the
 * active buttons evenly along x between Left and Right, centring each in its slot; nothing happens
 * unless both ends are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonLayout : MonoBehaviour {
	public GameObject[] Buttons = null;
	public Transform Left;
	public Transform Right;

	public void Start() {
		Format ();
	}

	public void Format() {
		if (Left != null && Right != null) {

			for (int i = 0; i < Buttons.Length; i++){
				//  Lineボタンが入っているかどうか
				if(Buttons[i].name == "Line"){
					Buttons[i].gameObject.SetActive(LineService.CheckInstall());

				} else if (Buttons[i].name == "WhatsApp") {
					Buttons[i].gameObject.SetActive(WhatsAppService.CheckInstall());
				}


			}

			// activeのアイコンだけで位置調整する
			List<GameObject> buttonList = new List<GameObject>();
			for( int i = 0; i < Buttons.Length; i ++ ) {
				if (Buttons[i].gameObject.activeInHierarchy) {
					buttonList.Add (Buttons[i]);
				}
			}

			// Example: Left at 0, Right at 300 and three active buttons give unit 100 and x
			// positions 50, 150 and 250; with no active buttons the loop places nothing.
			float unit = (Right.transform.position.x - Left.transform.position.x) / buttonList.Count;
			float start = Left.transform.position.x + unit / 2;
			for( int i = 0; i < buttonList.Count; i ++ ) {
				buttonList[i].transform.SetX (start + unit * i);
			}
		}
	}
}
