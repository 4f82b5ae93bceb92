/*
 * Button that flips a Checked state and can mirror it from a public field on another component.
 */
using System;
using UnityEngine;

/// <summary>
/// トグルボタンのUI制御
/// </summary>
public sealed class ToggleButton : Button
{
	public GameObject Source;
	public string Component;
	public string Member;
	public bool Checked;

	private void Start()
	{
		Reference();
	}

	public override void OnPressed()
	{
		// While the button is held it shows the opposite state; OnRelease puts back the real one.
		SetButtonState(!Checked);
	}

	public override void OnRelease()
	{
		SetButtonState(Checked);
	}

	public override void OnClick(GameObject sender)
	{
		Checked = !Checked;
		base.OnClick(sender);

		// Reading the source field after the click lets that field's value override the local
		// flip.
		Reference();
	}

	protected override object GetParameter(string parameter)
	{
		if (string.IsNullOrEmpty(parameter))
		{
			// An empty parameter sends the boxed Checked value instead.
			return Checked;
		}

		return parameter;
	}

	private void Reference()
	{
		if (Source != null)
		{
			var component = Source.GetComponent(Component);
			if (component != null)
			{
				// Only public instance fields are found; a missing field leaves Checked unchanged.
				var fieldInfo = component.GetType().GetField(Member);
				if (fieldInfo != null)
				{
					Checked = Convert.ToBoolean(fieldInfo.GetValue(component));
					SetButtonState(Checked);
				}
			}
		}
	}
}
