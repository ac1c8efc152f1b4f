/*
 * Describes promo banners: BannerTextures holds three texture paths by size, and IBannerItem
 * exposes a banner's image, link, id, priority, three interval values and textures keyed by a mode
 * string.
 */
namespace Brimeno.Promo
{
    public struct BannerTextures
    {
        public string smallPath;
        public string mediumPath;
        public string highPath;
    }

    public interface IBannerItem
    {
        string getNameImage();
        string getWWW();
        string getID();
        int getPriority();
        int getIntervalN();
        int getIntervalM();
        int getIntervalZ();
        void setTexture(string texPath, string mode);
        string getTexture(string mode);
        string getDescription();
    }
}
