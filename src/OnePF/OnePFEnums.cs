/*
 * Explicitly numbered enums for verification options and store search strategy, so each numeric
 * value stays fixed regardless of member order.
 */
namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING = 0,
        VERIFY_SKIP = 1,
        VERIFY_ONLY_KNOWN = 2
    }

    public enum SearchStrategy
    {
        INSTALLER = 0,
        BEST_FIT = 1,
        INSTALLER_THEN_BEST_FIT = 2
    }
}
