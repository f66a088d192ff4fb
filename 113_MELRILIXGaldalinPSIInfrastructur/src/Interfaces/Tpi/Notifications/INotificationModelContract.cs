/*
 * Declares the data operations behind the integrator notification screens: reading integrator apps
 * and their firm registrations, saving an app, creating app keys, registering or unregistering a
 * firm, checking a service URL, and loading or saving configuration settings.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.AppNotification.BusinessEntities;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.Notifications
{
    public interface INotificationModelContract
    {
        IList<IntegratorApp> GetIntegratorApps();
        IList<IntegratorAppFirm> GetFirmIntegratorApps();
        IntegratorApp GetIntegratorAppDetails(long appID);
        /// <summary>
        /// A firm registration is looked up by both the app id and its own firm id.
        /// </summary>
        IntegratorAppFirm GetIntegratorAppFirmDetails(long appID, long appFirmID);
        IList<Feature> GetFeatures(int featureID);
        IntegratorApp SaveIntegratorApp(IntegratorApp integratorApp);
        IntegratorAppKey CreateIntegratorAppKey(long appID , long appKeyID, KeyStatus status );
        IntegratorAppFirm RegisterFirmIntegratorApp(IntegratorAppFirm intgAppFirm);
        IntegratorAppFirm UnRegisterFirmIntegratorApp(IntegratorAppFirm intgAppFirm);
        bool ServiceUrlHealthCheck(string serviceURL);

        AppConfigSettings GetConfigSettings();
        void SaveConfigSettings(AppConfigSettings configSettings);
    }
}
