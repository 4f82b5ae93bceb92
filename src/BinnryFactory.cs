/*
 * Turns objects into Base64 text and back by running BinaryFormatter over a MemoryStream.
 * GetObjectClone chains SerializeObject and DeserializeObject to make a deep copy through that
 * text, so a type works only if BinaryFormatter can serialize its whole object graph.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class BinnryFactory
{
	public static T GetObjectClone<T>(T serializeObj)
	{
		string str = SerializeObject(serializeObj);
		T clone = DeserializeObject<T>(str);
		return clone;
	}

	public static string SerializeObject<T>(T serializeObj)
	{
		string result = string.Empty;
		MemoryStream memStream = new MemoryStream();
		BinaryFormatter binFormatter = new BinaryFormatter();
		try
		{
			// ToArray copies the bytes out first, so the Base64 text is still valid after the
			// stream is closed in finally.
			binFormatter.Serialize(memStream, serializeObj);
			result = Convert.ToBase64String(memStream.ToArray());
		}
		catch (System.Runtime.Serialization.SerializationException ex)
		{
			Console.WriteLine("Failed to serialize. Reason: " + ex.Message);
			// Rethrows after logging, so callers get the exception and never see the empty result.
			throw;
		}
		finally
		{
			memStream.Close();
		}
		return result;
	}

	public static string Serialize(byte[] buffer)
	{
		return Convert.ToBase64String(buffer);
	}

	public static byte[] Deserialize(string base64String)
	{
		return Convert.FromBase64String(base64String);
	}

	public static T DeserializeObject<T>(string base64String)
	{
		// Text that isn't valid Base64 throws FormatException before any deserializing starts.
		using (MemoryStream memStream = new MemoryStream(Convert.FromBase64String(base64String)))
		{
			BinaryFormatter binFormatter = new BinaryFormatter();
			T obj = (T)binFormatter.Deserialize(memStream);
			return obj;
		}
	}
}
