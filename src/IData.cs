/// <summary>
/// Data rows expose a lookup key: HintData returns Key, ItemData returns ID.
/// </summary>
public interface IData
{
	object GetKey ();
}
