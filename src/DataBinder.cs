using UnityEngine;

/// <summary>
/// DataBinder
/// </summary>
public abstract class DataBinder : MonoBehaviour
{

	/// <summary>
	/// The source.
	/// </summary>
	[SerializeField]
	private RuntimeData Source;

	/// <summary>
	/// The property.
	/// </summary>
	[SerializeField]
	private string Property;

	private bool instanced = false;

	/// <summary>
	/// Raises the data changed event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	protected abstract void OnDataChanged(object sender, PropertyChangedEventArgs e);

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		// Source must be assigned in the inspector, or this throws.
		Source.PropertyChanged += HandleSourcePropertyChanged;

		OnStart();

		// Unity calls OnEnable before Start, so instanced holds back the first push until the
		// subscription exists. The call below then delivers the current value once.
		instanced = true;

		OnEnable();
	}

	/// <summary>
	/// On start
	/// </summary>
	protected virtual void OnStart()
	{

	}

	protected virtual void OnEnable()
	{
		if (instanced)
		{
			// An empty Property falls back to the GameObject name.
			var key = string.IsNullOrEmpty(Property) ? name : Property;
			// The key must name a public instance property of Source's runtime type, or
			// GetProperty returns null and this throws. Old and new values are both the current
			// value.
			var value = Source.GetType().GetProperty(key).GetValue(Source, null);
			OnDataChanged(this, new PropertyChangedEventArgs(key, value, value));
		}
	}

	/// <summary>
	/// Stops listening to the source, which may outlive this binder.
	/// </summary>
	private void OnDestroy()
	{
		// The subscription exists only after Start has run.
		if (instanced)
		{
			Source.PropertyChanged -= HandleSourcePropertyChanged;
		}
	}

	/// <summary>
	/// PropertyChanged
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	void HandleSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// The GameObject name matches even when Property is set.
		if ((!string.IsNullOrEmpty(Property) && e.PropertyName == Property) || e.PropertyName == name)
		{
			OnDataChanged(sender, e);
		}
	}
}
