/*
 * Mediation client call that passes GDPR consent as string key-value pairs.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common.Mediation.InMobi
{
    public interface IInMobiClient
    {
        void UpdateGDPRConsent(Dictionary<string, string> consentObject);
    }
}
