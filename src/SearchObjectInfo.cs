/// <summary>
/// An object found in a search room.
/// </summary>
public class SearchObjectInfo
{
}
