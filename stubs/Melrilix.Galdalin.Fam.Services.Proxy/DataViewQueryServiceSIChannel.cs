// Stands in for Melrilix.Galdalin.Fam.Services.Proxy.DataViewQueryServiceSIChannel, the WCF client of the
// portal's data-view query service. The service is not here: every call fails as an unreachable endpoint does.
using System;
using System.IO;
using System.ServiceModel;

namespace Melrilix.Galdalin.Fam.Services.Proxy
{
    public partial class DataViewQueryServiceSIChannel
    {
        public Int32 GetAnalyticsRulesFileVersionFromServer()
        {
            throw new EndpointNotFoundException("The data-view query service is not reachable.");
        }

        public Stream GetAnalyticsRulesFileContentFromServer()
        {
            throw new EndpointNotFoundException("The data-view query service is not reachable.");
        }
    }
}
