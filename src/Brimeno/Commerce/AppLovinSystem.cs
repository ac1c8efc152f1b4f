namespace Brimeno.Commerce
{
    using UnityEngine;
    public class AppLovinSystem : CommerceSystem
    {
        #region Unity Methods
        private void Start()
        {
            Debug.Log("AppLovin Plugin: Initializing AppLovin");
            // The SDK is keyed and initialized only on Android and iPhone players, so in the
            // editor or on other platforms no SDK setup happens, and the same key is used for both
            // platforms.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                AppLovin.SetSdkKey(SettingsCommerce.APPLOVIN_GOOGLE_ID);
                AppLovin.InitializeSdk();
            }
        }
        #endregion
        #region Override Methods
        /// <summary>
        /// Ignores type and shows a full-screen interstitial, guarded by the same platform check as
        /// Start.
        /// </summary>
        public override void showBanner(TYPE_COMMERCE type)
        {
            Debug.Log("AppLovin Plugin: ShowInterstitial!");
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                AppLovin.ShowInterstitial();
        }

        public override void hideBanner()
        {
        }

        public override void Final()
        {
            // Destroys only this component; its GameObject stays.
            Destroy(this);
        }
        #endregion
    }
}
