// The engagement data the host sends (SetEngagementInformation / SetBinderInformation): the "engagementdata" XML that
// the engagement program builds (148's KnowledgeCoachInfoXml), kept as sent and read by element name. Declared nowhere
// in the tree; BinderDataStore.EngagementData (IEngagementData) reads the logged-in user, display settings and the
// host's binder, file-room and path from it.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.EngagementData
{
    public class EngagementDataStore : IEngagementData
    {
        private string m_EngagementXML = string.Empty;
        private readonly Dictionary<string, string> m_BinderXML = new Dictionary<string, string>();

        public void SetEngagementData(string engagementInfoXML)
        {
            m_EngagementXML = engagementInfoXML ?? string.Empty;
        }

        public void SetBinderData(string binderID, string strXML)
        {
            m_BinderXML[binderID.Trim().ToUpper()] = strXML ?? string.Empty;
        }

        /// <summary>The whole engagement XML under "engagementinformationxml", else the element of that name.</summary>
        public string GetEngagementInformation(string infoKey)
        {
            return infoKey.Trim().ToLower() == "engagementinformationxml" ? m_EngagementXML : ReadElement(m_EngagementXML, infoKey);
        }

        /// <summary>The element of the binder's XML, falling back to the engagement XML.</summary>
        public string GetBinderInformation(string binderID, string infoKey)
        {
            string binderXML;
            string value = m_BinderXML.TryGetValue(binderID.Trim().ToUpper(), out binderXML) ? ReadElement(binderXML, infoKey) : string.Empty;
            return string.IsNullOrEmpty(value) ? ReadElement(m_EngagementXML, infoKey) : value;
        }

        public string GetLoggedInUserID(string binderID) { return GetBinderInformation(binderID, "loggedinuserid"); }
        public string GetLoggedInUserName(string binderID) { return GetBinderInformation(binderID, "loggedinusername"); }
        public bool GetDisplaySignOffDate(string binderID) { return CommonFunctions.GetBoolSafely(GetBinderInformation(binderID, "displaysignoffdate"), false); }
        public bool GetDisplayNAInitial(string binderID) { return CommonFunctions.GetBoolSafely(GetBinderInformation(binderID, "displaynainitial"), false); }
        public bool GetDisplayNADate(string binderID) { return CommonFunctions.GetBoolSafely(GetBinderInformation(binderID, "displaynadate"), false); }
        public bool GetDisplayDataChangeNotification(string binderID) { return CommonFunctions.GetBoolSafely(GetBinderInformation(binderID, "displaydatachangenotification"), false); }
        public string GetBinderPath(string binderID) { return GetBinderInformation(binderID, "binderpath"); }
        public string GetLFRGuid(string binderID) { return GetBinderInformation(binderID, "fileroomguid"); }
        public string GetWMBinderGuid(string binderID) { return GetBinderInformation(binderID, "binderid"); }

        private static string ReadElement(string xml, string infoKey)
        {
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    foreach (XElement element in XElement.Parse(xml).Elements())
                    {
                        if (element.Name.LocalName.IsStringEqual(infoKey.Trim()))
                        {
                            return element.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }
    }
}
