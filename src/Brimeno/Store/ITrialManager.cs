/*
 * Contract for checking whether the app runs as a trial and for buying the full version.
 */
namespace Brimeno.Store
{
    public interface ITrialManager
    {
        bool isTrial();
        void buyFull();
    }
}
