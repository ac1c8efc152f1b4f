/*
 * Adds nothing to BaseHandler; its action type alone sets it apart.
 */
using UnityEngine;

public class PlayerGameFriendsListUpdatedHandler : BaseHandler<PlayerGameFriendsListUpdatedAction>
{
}
