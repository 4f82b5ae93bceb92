using UnityEngine;

[RequireComponent(typeof(ProgressBar))]
public class ProgressBinder : DataBinder
{

	/// <summary>
	/// The progress bar.
	/// </summary>
	private ProgressBar progressBar;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		progressBar = GetComponent<ProgressBar>();
	}

	/// <summary>
	/// Raises the data changed event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	protected override void OnDataChanged(object sender, PropertyChangedEventArgs e)
	{
		// Unboxing needs a stored int exactly; a boxed long or float throws InvalidCastException.
		progressBar.Current = e.GetNewValue<int>();
	}
}
