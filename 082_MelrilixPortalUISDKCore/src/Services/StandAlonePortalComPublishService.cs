/*
 * Takes a publish request as XML over COM, turns it into a PortalInPublishDC, passes it to
 * StandAlonePortalManagedPublishService.PublishToPortal, and returns the resulting
 * PortalOutPublishDC as an XML string. The two serializers are built once in the static
 * constructor and shared by every call.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;

namespace Melrilix.Portal.UI.SDKCore.Services
{
    [ComVisible(true)]
    [Guid("0CFAF89B-AC06-4fde-A1F4-13684E42F968")]
    public class StandAlonePortalComPublishService : IStandAlonePortalComPublishService
    {
        private static XmlSerializer portalInPublishDCSerializer;
        private static XmlSerializer portalOutPublishDCSerializer;

        /// <summary>
        /// Runs once per type, before the first call, so PublishFiles never pays the cost of
        /// building a serializer.
        /// </summary>
        static StandAlonePortalComPublishService()
        {
            portalInPublishDCSerializer = new XmlSerializer(typeof(PortalInPublishDC));
            portalOutPublishDCSerializer = new XmlSerializer(typeof(PortalOutPublishDC));
        }

        public string PublishFiles(string portalInPublishDCXml)
        {
            PortalInPublishDC portalInPublishDC = null;
            string returnVal = null;
            PortalOutPublishDC portalOutPublishDC;

            using (StringReader sReader = new StringReader(portalInPublishDCXml))
            {
                portalInPublishDC =
                    (PortalInPublishDC)portalInPublishDCSerializer.Deserialize(sReader);
            }

            // A new managed service is created for each call, and its constructor sets the TLS
            // protocol and the UI culture on the calling thread.
            var publishService = new StandAlonePortalManagedPublishService();
            portalOutPublishDC = publishService.PublishToPortal(portalInPublishDC);

            using (StringWriter sWriter = new StringWriter(System.Globalization.CultureInfo.InvariantCulture))
            {
                portalOutPublishDCSerializer.Serialize(sWriter, portalOutPublishDC);
                returnVal = sWriter.GetStringBuilder().ToString();
            }

            // Clears the static login response once the result XML is built, so it does not
            // outlive this call.
            UIClasses.PortalServiceFactory.CurrentLoginResponce = null;

            return returnVal;
        }
    }
}
