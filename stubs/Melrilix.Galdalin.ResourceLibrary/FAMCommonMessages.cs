// Stands in for Melrilix.Galdalin.ResourceLibrary.FAMCommonMessages, a strongly typed resource class of the product's resource
// library (not in the tree; its resources are missing, so each lookup fails as for an absent resource set):
// the members the common WPF controls (068) call.
using System.Globalization;
using System.Resources;

namespace Melrilix.Galdalin.ResourceLibrary
{
    public partial class FAMCommonMessages
    {
        private static ResourceManager resourceMan;

        internal FAMCommonMessages()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Melrilix.Galdalin.ResourceLibrary.FAMCommonMessages", typeof(FAMCommonMessages).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string GALDALIN_MessageBox_Retry_Contacting_The_ServerMessageDetails
        {
            // Each lookup here throws MissingManifestResourceException, since this assembly embeds
            // no such resource, where the real class returns the text.
            get { return ResourceManager.GetString("GALDALIN_MessageBox_Retry_Contacting_The_ServerMessageDetails", Culture); }
        }

        public static string GALDALIN_MessageBox_Retry_Contacting_The_ServerMessageHeader
        {
            get { return ResourceManager.GetString("GALDALIN_MessageBox_Retry_Contacting_The_ServerMessageHeader", Culture); }
        }

        public static string GALDALIN_MessageBox_Retry_Do_You_Want_To_Exit_MessageHeader
        {
            get { return ResourceManager.GetString("GALDALIN_MessageBox_Retry_Do_You_Want_To_Exit_MessageHeader", Culture); }
        }

        public static string GALDALIN_MessageBox_Retry_Unable_To_ConnectMessageDetails
        {
            get { return ResourceManager.GetString("GALDALIN_MessageBox_Retry_Unable_To_ConnectMessageDetails", Culture); }
        }

        public static string GALDALIN_MessageBox_Retry_Unable_To_ConnectMessageHeader
        {
            get { return ResourceManager.GetString("GALDALIN_MessageBox_Retry_Unable_To_ConnectMessageHeader", Culture); }
        }

        public static string Get_Support_For
        {
            get { return ResourceManager.GetString("Get_Support_For", Culture); }
        }

        public static string LookupAllMsg
        {
            get { return ResourceManager.GetString("LookupAllMsg", Culture); }
        }

        public static string LookupMultipleMsg
        {
            get { return ResourceManager.GetString("LookupMultipleMsg", Culture); }
        }
    }
}
