/*
 * Routes touches to the Control components under this panel and fades the Foreground's tk2d
 * sprites and text meshes. A Began touch on an enabled control presses it. The next Ended touch
 * releases it and, if it is still over the same ButtonBase, clicks it. Show and Hide set Status to
 * Showing or Hideing and stamp the time. Update then steps alpha until Showed or Hided and calls
 * the matching hook.
 */
using UnityEngine;

// The fade runs from Update on real time: subclasses stop iTweens and coroutines on this object, and
// Pause shows while timeScale is 0.
public class Panel : PanelBase
{
	const float FadeTime = 0.3f;

	public GameObject Foreground;
	public Camera GUICamera;

	float alpha;
	float lastTime;
	Control pressed;

	public override void InputHandler(InputArgs[] inputs)
	{
		Camera cam = GUICamera != null ? GUICamera : GameManager.Display.UICamera;
		foreach (InputArgs input in inputs)
		{
			// Moves are ignored, so leaving a button is only seen at release.
			if (input.TouchPhase != TouchPhase.Began && input.TouchPhase != TouchPhase.Ended)
				continue;
			Control c = null;
			RaycastHit hit;
			// Only colliders under this panel count; any other hit leaves c null.
			if (Physics.Raycast(cam.ScreenPointToRay(input.Position), out hit, float.MaxValue, cam.cullingMask)
				&& hit.collider.transform.IsChildOf(transform))
			{
				c = hit.collider.GetComponent<Control>();
			}
			if (input.TouchPhase == TouchPhase.Began)
			{
				// A press on a disabled control stays unhandled, so later handlers still get it.
				if (c != null && c.IsEnable(hit.collider.gameObject))
				{
					c.OnPressed();
					pressed = c;
					input.Handled = true;
				}
			}
			else if (pressed != null)
			{
				Control p = pressed;
				pressed = null;
				p.OnRelease();
				// A press and release on the same button is a click; the panel is the default receiver.
				if (p == c && p is ButtonBase)
				{
					((ButtonBase)p).OnClick(gameObject);
				}
				// Any release with a press pending is handled, even one off the control.
				input.Handled = true;
			}
		}
	}

	// A panel already active at scene start counts as shown.
	protected virtual void Start()
	{
		if (Status == PanelStatus.Hided)
		{
			Status = PanelStatus.Showed;
			alpha = 1f;
		}
	}

	protected virtual void Update()
	{
		if (Status != PanelStatus.Showing && Status != PanelStatus.Hideing)
			return;
		float now = Time.realtimeSinceStartup;
		// lastTime is set in Show and Hide, so the first step counts from that call. At 60 fps a
		// step is about 0.0167 / 0.3 = 0.056, so a full fade takes about 18 frames.
		float step = (now - lastTime) / FadeTime;
		lastTime = now;
		if (Status == PanelStatus.Showing)
		{
			alpha = Mathf.Clamp(alpha + step, 0f, 1f);
			OnShowForeColorUpdate(new Color(1f, 1f, 1f, alpha));
			if (alpha >= 1f)
			{
				Status = PanelStatus.Showed;
				OnPanelShowed();
			}
		}
		else
		{
			alpha = Mathf.Clamp(alpha - step, 0f, 1f);
			OnHideForeColorUpdate(new Color(1f, 1f, 1f, alpha));
			if (alpha <= 0f)
			{
				Status = PanelStatus.Hided;
				// The object is deactivated before the hook runs, which also stops further Update
				// calls.
				gameObject.SetActive(false);
				OnPanelHided();
			}
		}
	}

	// Panels are also (de)activated directly, so the GameObject decides: inactive is hidden, active and
	// never faded is shown.
	void SyncStatus()
	{
		if (!gameObject.activeInHierarchy)
		{
			Status = PanelStatus.Hided;
			alpha = 0f;
		}
		else if (Status == PanelStatus.Hided)
		{
			Status = PanelStatus.Showed;
			alpha = 1f;
		}
	}

	public virtual void Show()
	{
		// Syncing first lets a panel that was deactivated directly while Showed fade in again.
		SyncStatus();
		if (Status == PanelStatus.Showing || Status == PanelStatus.Showed)
			return;
		gameObject.SetActive(true);
		Status = PanelStatus.Showing;
		lastTime = Time.realtimeSinceStartup;
		OnPanelShowing();
	}

	public virtual void Hide()
	{
		SyncStatus();
		if (Status == PanelStatus.Hided || Status == PanelStatus.Hideing)
			return;
		// A fade reversed midway carries on from the current alpha instead of restarting.
		Status = PanelStatus.Hideing;
		lastTime = Time.realtimeSinceStartup;
		OnPanelHideing();
	}

	protected virtual void OnPanelShowing()
	{
	}

	protected virtual void OnPanelShowed()
	{
	}

	protected virtual void OnPanelHideing()
	{
	}

	protected virtual void OnPanelHided()
	{
	}

	protected virtual void OnShowForeColorUpdate(Color color)
	{
		SetForeAlpha(color.a);
	}

	protected virtual void OnHideForeColorUpdate(Color color)
	{
		SetForeAlpha(color.a);
	}

	void SetForeAlpha(float a)
	{
		if (Foreground == null)
			return;
		// The true argument includes inactive children, so they already have the right alpha when
		// they are activated later.
		foreach (tk2dBaseSprite s in Foreground.GetComponentsInChildren<tk2dBaseSprite>(true))
		{
			Color c = s.color;
			c.a = a;
			s.color = c;
		}
		foreach (tk2dTextMesh t in Foreground.GetComponentsInChildren<tk2dTextMesh>(true))
		{
			Color c = t.color;
			c.a = a;
			t.color = c;
		}
	}
}
