/*
 * Mediation client call that sets GDPR consent metadata from one boolean.
 */
namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
        void SetGDPRConsentMetaData(bool consent);
    }
}
