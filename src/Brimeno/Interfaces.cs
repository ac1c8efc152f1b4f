/*
 * Callback contracts for a completed store purchase, which carries an item and a count, and for
 * crediting an integer money amount.
 */
namespace Brimeno
{
    public interface IGameBankManager
    {
        void SucceededPurchase(StoreItem item, int count = -1);
    }

    public interface IOfferSubcriber
    {
        void addMoneyOffer(int amount);
    }
}
