using System;
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class LabelBinder : DataBinder
{

	/// <summary>
	/// The label.
	/// </summary>
	private tk2dTextMesh label;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		label = GetComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// Raises the data changed event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	protected override void OnDataChanged(object sender, PropertyChangedEventArgs e)
	{
		// Convert.ToString turns null into an empty string, so an unset value clears the label.
		label.text = Convert.ToString(e.NewValue);
	}
}
