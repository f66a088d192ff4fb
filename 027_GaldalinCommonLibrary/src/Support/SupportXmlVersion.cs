/*
 * Holds the current support XML schema number and file names, and reads the default support XML
 * and its schema from embedded resources.
 */
using Galdalin.CommonLibrary.Helper.Resources;
using Galdalin.Engagement.Common;

namespace Galdalin.CommonLibrary.Support
{
    public class SupportXmlVersion
    {
        public const int CurrentSchemaVersion = 13;
        public const string CurrentFilename = "Galdalin.Engagement.Support.13e.xml";
        public const string PreviousFilename = "Galdalin.Engagement.Support.11e.xml";

        public static readonly string GaldalinEngagementSupportDefaultsXml;
        public static readonly string GaldalinEngagementSupportXsd;

        /// <summary>
        /// Runs once before the class is first used, so both strings are set before any reader sees
        /// them.
        /// </summary>
        static SupportXmlVersion()
        {
            GaldalinEngagementSupportDefaultsXml = Galdalin.CommonLibrary.Helper.Resources.Resources.Galdalin_Engagement_Support_13_xml;
            GaldalinEngagementSupportXsd = Galdalin.CommonLibrary.Helper.Resources.InternalResources.Galdalin_Engagement_Support_13_xsd;
        }
    }
}
