/*
 * A serializable record holding only a service name.
 */
using System;

[Serializable]
public class PostData
{
	public string Service;
}
