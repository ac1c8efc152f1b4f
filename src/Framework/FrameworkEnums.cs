/*
 * Framework enums for the two product currencies, the kinds of quest and the kinds of reward.
 */
namespace Framework
{
    public enum ProductMoneyType
    {
        /// <summary>
        /// Members are lowercase, so ToString or Enum.Parse sees "silver" and "gold" exactly as
        /// written.
        /// </summary>
        silver,
        gold
    }

    public enum QuestType
    {
        search,
        charge,
        open_room,
        kill_mob,
        generic,
        open_portal,
        open_cript
    }

    public enum RewardType
    {
        Silver,
        Exp,
        Item,
        StuffItem
    }
}
