using System;
using System.Collections;
using System.Linq;
using UnityEngine;

// Built in code in front of the UI camera; while open it is the first input handler and swallows
// every press, so nothing behind it reacts.
public class MessageDialog : Panel
{
	public Action<DialogButtons> Callback;

	bool closed;

	public static MessageDialog Show(string text, DialogButtons buttons)
	{
		Camera cam = GameManager.Display.UICamera;
		GameObject go = new GameObject("MessageDialog");
		// Built inactive: Panel counts an active panel as shown, and the text would never fade in.
		go.SetActive(false);
		go.transform.position = cam.transform.position + Vector3.forward * 2;
		MessageDialog dialog = go.AddComponent<MessageDialog>();
		dialog.GUICamera = cam;
		AddChild(go, "Back", Vector3.zero).AddComponent<BoxCollider>().size = new Vector3(100000, 100000, 0.1f);
		dialog.Foreground = AddChild(go, "Foreground", Vector3.back * 0.5f);
		AddLabel(AddChild(dialog.Foreground, "Message", new Vector3(0, 60, 0)), text);
		if (buttons == DialogButtons.YesNo)
		{
			dialog.AddButton("OnYes", "Yes", -150);
			dialog.AddButton("OnNo", "No", 150);
		}
		else
		{
			dialog.AddButton("OnOK", "OK", 0);
		}
		int layer = 0;
		while (layer < 31 && (cam.cullingMask & (1 << layer)) == 0)
			layer++;
		go.SetLayer(layer, true);
		InputManager input = GameManager.Instance.Input;
		input.InputHandlers = new InputMonoBehaviour[] { dialog }.Concat(input.InputHandlers).ToArray();
		dialog.Show();
		return dialog;
	}

	static GameObject AddChild(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	static void AddLabel(GameObject go, string text)
	{
		tk2dTextMesh label = go.AddComponent<tk2dTextMesh>();
		LocalizeManager localize = Singleton<LocalizeManager>.Instance;
		if (localize != null && localize.CurrentPackage.Font.BitmapFont != null)
			label.font = localize.CurrentPackage.Font.BitmapFont;
		label.text = text;
		label.color = new Color(1f, 1f, 1f, 0f);
	}

	void AddButton(string method, string text, float x)
	{
		GameObject go = AddChild(Foreground, method, new Vector3(x, -80, 0));
		go.AddComponent<BoxCollider>().size = new Vector3(240, 90, 0.1f);
		Button button = go.AddComponent<Button>();
		button.Receiver = gameObject;
		button.Method = method;
		AddLabel(AddChild(go, "Label", Vector3.back * 0.1f), Localize.Format(text));
	}

	public override void InputHandler(InputArgs[] inputs)
	{
		base.InputHandler(inputs);
		foreach (InputArgs input in inputs)
			input.Handled = true;
	}

	void OnOK()
	{
		Close(DialogButtons.OK);
	}

	void OnYes()
	{
		Close(DialogButtons.Yes);
	}

	void OnNo()
	{
		Close(DialogButtons.No);
	}

	// The answer goes out on the next frame, after the dialog is gone; yield null also runs at
	// timeScale 0.
	void Close(DialogButtons result)
	{
		if (closed)
			return;
		closed = true;
		Destroy(gameObject);
		GameManager.Instance.StartCoroutine(Answer(Callback, result));
	}

	static IEnumerator Answer(Action<DialogButtons> callback, DialogButtons result)
	{
		yield return null;
		if (callback != null)
			callback(result);
	}

	// Leaves the handler list outside InputManager's loop over it.
	void OnDestroy()
	{
		if (GameManager.Instance != null && GameManager.Instance.Input != null)
		{
			InputManager input = GameManager.Instance.Input;
			input.InputHandlers = input.InputHandlers.Where(h => (object)h != (object)this).ToArray();
		}
	}
}
