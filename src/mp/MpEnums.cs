/*
 * Explicitly numbered enums for a payment message's status and a product's consumable,
 * non-consumable or subscription type.
 */
namespace mp
{
    public enum MessageStatus
    {
        NotSent = 0,
        Pending = 1,
        Billed = 2,
        Failed = 3
    }

    public enum ProductType
    {
        Consumable = 0,
        NonConsumable = 1,
        Subscription = 2
    }
}
