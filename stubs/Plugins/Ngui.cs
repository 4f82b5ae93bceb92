// Stand-in for the NGUI components the game touches (camera, label, font, panel); nothing is drawn.
using UnityEngine;

public class UIFont : UnityEngine.Object { }
public class UICamera : MonoBehaviour { }
public class UIPanel : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int fontSize = 16;
	public UIFont font;
	public Color color = Color.white;
}
