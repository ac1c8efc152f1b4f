/*
 * Declares the contracts for monetization features: offer walls that report rewards to an
 * IOfferSubcriber, static and window banners, and an enum naming the kind of commerce content.
 */
namespace Brimeno.Commerce
{
    public interface IOfferManager
    {
        void addOfferSubscriber(IOfferSubcriber subcriber);
        void showOfferWall(string offer);
    }

    public interface IOfferSystem
    {
        void setMonetization(IOfferSubcriber subcriber);
        void showOffer();
    }

    public interface IStaticBannerManager
    {
        void showStaticBanner();
        void hideStaticBanner();
    }

    public interface IWindowBannerManager
    {
        void showWindowBanner();
    }

    public enum TYPE_COMMERCE
    {
        IMAGE,
        STATIC,
        VIDEO,
        OFFER_WALL,
        NONE
    }
}
