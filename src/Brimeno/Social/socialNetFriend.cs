
/// <summary>
/// A friend on a social network.
/// </summary>
public class socialNetFriend
{
}
