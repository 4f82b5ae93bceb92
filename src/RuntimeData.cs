using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Pass the exact property name when raising events. DataBinder matches on that name and reads the
/// value back by reflection as a public property.
/// </summary>
public abstract class RuntimeData : SaveLoadMonoBehaviour , INotifyPropertyChanged
{
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Raises the PropertyChanged on the event.
	/// </summary>
	/// <param name="propertyName">Property name.</param>
	protected void OnPropertyChanged(string propertyName , object newValue)
	{
		// With one value, old and new are both newValue, so handlers cannot see the change from
		// the arguments.
		if (PropertyChanged!= null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName, newValue, newValue));
		}
	}

	/// <summary>
	/// Raises the PropertyChanged on the event.
	/// </summary>
	/// <param name="propertyName">Property name.</param>
	/// <param name="oldValue">Old value.</param>
	/// <param name="newValue">New value.</param>
	protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
	{
		if (PropertyChanged != null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName, oldValue, newValue));
		}
	}

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public abstract void Initialize();	
}
