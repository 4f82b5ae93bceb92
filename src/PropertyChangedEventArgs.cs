/*
 * Carries a property name with its old and new values, set only through the constructors.
 */
using UnityEngine;

public class PropertyChangedEventArgs
{
	private string _propertyName;
	private object _oldValue;
	private object _newValue;

	public PropertyChangedEventArgs(string propertyName)
	{
		// With this constructor both values stay null.
		_propertyName = propertyName;
	}

	public PropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
	{
		_propertyName = propertyName;
		_oldValue = oldValue;
		_newValue = newValue;
	}

	public string PropertyName
	{
		get { return _propertyName; }
	}

	public T GetNewValue<T>() where T : struct
	{
		// Unboxing needs the exact stored type; a boxed long read as int throws
		// InvalidCastException.
		return (T)_newValue;
	}

	public object OldValue
	{
		get { return _oldValue; }
	}

	public object NewValue
	{
		get { return _newValue; }
	}
}
