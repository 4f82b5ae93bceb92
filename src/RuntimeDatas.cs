/// <summary>
/// Declares a singleton type that adds no fields or methods of its own.
/// </summary>
public class RuntimeDatas : Singleton<RuntimeDatas>
{

}
