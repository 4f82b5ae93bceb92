/// <summary>
/// Four event kinds; Normal is the default value, zero.
/// </summary>
public enum EventTypes
{
	Normal,
	Time,
	Touch,
	TouchCount
}
