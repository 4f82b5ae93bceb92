/*
 * Attribute holding a save key and an order that defaults to 0.
 */
using System;

public class SaveableAttribute : Attribute
{
	public string _key;
	public int _order;

	public SaveableAttribute(string key)
	{
		_key = key;
	}

	public SaveableAttribute(string key, int order)
	{
		_key = key;
		_order = order;
	}

	public string Key
	{
		get { return _key; }
	}

	public int Order
	{
		get { return _order; }
	}
}
