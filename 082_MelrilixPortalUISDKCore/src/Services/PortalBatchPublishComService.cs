using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Xml.Linq;
using System.IO;
using System.Runtime.InteropServices;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Portal.UI.SDKCore.UIClasses;

namespace Melrilix.Portal.UI.SDKCore.Services
{
    /// <summary>
    /// COM Interop for Publish Client
    /// </summary>
    [ComVisible(true), Guid("0CFAF89B-AC06-4fde-A1F4-13684E42F96A")]
    public class PortalBatchPublishComService : IPortalBatchPublishComService
    {
        /// <summary>
        /// Serializer for Portal Batch Publish DCs
        /// </summary>
        private static XmlSerializer portalInBatchPublishDCSerializer;
        private static XmlSerializer portalOutBatchPublishDCSerializer;
        private static XmlSerializer loginResponseSerializer;

        /// <summary>
        /// Static constructor
        /// </summary>
        static PortalBatchPublishComService()
        {
            // Serializers are built once per AppDomain because XmlSerializer construction
            // generates code and is expensive.
            portalInBatchPublishDCSerializer = new XmlSerializer(typeof(PortalInBatchPublishDC));
            portalOutBatchPublishDCSerializer = new XmlSerializer(typeof(PortalOutBatchPublishDC));
            loginResponseSerializer = new XmlSerializer(typeof(PortalLoginResponse));
        }

        /// <summary>
        /// COM interop method to call batch publish service for batch file publishing.
        /// </summary>
        /// <param name="portalInBatchPublishDCXml">XML representing PortalInBatchPublishDC.</param>
        /// <returns>Returns publish status in Portal Status DC serialized to string.</returns>
        public string PublishFiles(string portalInBatchPublishDCXml)
        {
            PortalInBatchPublishDC publishRequest=null;
            string portalOutBatchPublishDCXml=null;
            int? newProcessorSystemId = null;

            // workaround for COBRA publishing:
            XDocument doc = XDocument.Parse(portalInBatchPublishDCXml);
            XNamespace ns = doc.Root.GetDefaultNamespace();
            // Root must contain a General element with a SourceProcessorSystemID attribute in the
            // default namespace, or a NullReferenceException is thrown here.
            XAttribute attr = doc.Root.Element(ns + "General").Attribute("SourceProcessorSystemID");
            // 8879 is swapped for 1 before deserialization and restored afterwards, so the raw
            // code never reaches the serializer.
            if (attr.Value == "8879")
            {
                //store exiting value in local variable
                newProcessorSystemId = Convert.ToInt32("8879", CultureInfo.InvariantCulture);
                attr.Value = "1";
            }

            // Serializes back without formatting so the text fed to XmlSerializer holds no added
            // whitespace.
            portalInBatchPublishDCXml = doc.ToString(SaveOptions.DisableFormatting);
            //workaround ends

            
            using (StringReader publishRequestReader = new StringReader(portalInBatchPublishDCXml))
            {
                publishRequest = (PortalInBatchPublishDC)portalInBatchPublishDCSerializer.Deserialize(publishRequestReader);
            }

            //restore the changed value, if exist
            if (newProcessorSystemId.HasValue)
            {
                // Restores the original code on the typed object by casting the stored integer to
                // SystemId.
                publishRequest.General.SourceProcessorSystemID = (MELRILIX.Galdalin.PSI.Infrastructure.Constants.SystemId)newProcessorSystemId.Value;
            }
            PortalBatchPublishManagedService publishService = new PortalBatchPublishManagedService();
            PortalOutBatchPublishDC response;

            response = publishService.PublishToPortal(publishRequest);
           
            // Invariant culture keeps the XML output independent of the caller's locale.
            using (StringWriter responseWriter = new StringWriter(CultureInfo.InvariantCulture))
            {
                portalOutBatchPublishDCSerializer.Serialize(responseWriter, response);
                portalOutBatchPublishDCXml = responseWriter.GetStringBuilder().ToString();
            }

            //clean up the handle - since the publish call ended, the list of opened portal handle should also be cleaned up.
            PortalServiceFactory.CurrentLoginResponce = null;

            return portalOutBatchPublishDCXml;
        }

        /// <summary>
        /// COM interop method to authenticate portal user
        /// </summary>
        /// <param name="userId">Portal User id</param>
        /// <param name="password">Portal user's password</param>
        /// <returns>Returns authentication session info</returns>
        public string AuthenticateUser(string userId, string password)
        {
             MemoryStream memStream = null;

             string responseText = string.Empty;
             try
             {
                 // TLS settings are applied before the first portal call so the login request uses
                 // them.
                 Utils.SetTLSProtocol();
                 PortalBatchPublishManagedService publishService = new PortalBatchPublishManagedService();
                 PortalLoginResponse response = publishService.AuthenticateUser(userId, password);

                 memStream = new MemoryStream();
                 loginResponseSerializer.Serialize(memStream, response);
                 // Rewinds the stream so the reader starts at the beginning of the serialized XML.
                 memStream.Position = 0;

                 using (StreamReader responseReader = new StreamReader(memStream))
                 {
                     // The reader now owns the stream and disposes it; clearing the local stops
                     // the finally block from closing it a second time.
                     memStream = null;
                     responseText = responseReader.ReadToEnd();
                 }
             }
             finally
             {
                 // Only reached with a live stream when serialization failed before the reader
                 // took ownership.
                 if (memStream != null)
                 {
                     memStream.Close();
                 }
             }

           

            return responseText;
        }
    }
}
