/*
 * Forwards binder and workpaper updates to a WMToKCAPI object. Each guid is turned into a braced
 * "B" string first, for example {00000000-0000-0000-0000-000000000000}. Security and engagement
 * data are passed as XML strings built from KnowledgeCoachInfoXml. Each instance creates its own
 * API object and XML builder in the constructor. Callers send the user security XML and KC.xml
 * first, then the per-workpaper and binder calls.
 */
using System;
using System.IO;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.KnowledgeCoach.Xml;
using Galdalin.Engagement.Infrastructure.Guids;
using WMToKCAPILib;

namespace Galdalin.Engagement.BL.Features.KnowledgeCoach
{
    public class WmToKcApiWrapper
    {
        /// <summary>
        /// Every method of this wrapper calls into this one API object.
        /// </summary>
        private readonly WMToKCAPI _wmToKcApi;
        /// <summary>
        /// Builds the user security and engagement data that GetXmlInfo turns into XML strings.
        /// </summary>
        private readonly KnowledgeCoachInfoXml _knowledgeCoachInfoXml;
        //kcBinderGuid is the KC binder Guid
        public WmToKcApiWrapper()
        {
            _wmToKcApi = new WMToKCAPI();
            _knowledgeCoachInfoXml = new KnowledgeCoachInfoXml();
        }

        public void GetKcUserSecurityXml(StaffGuid staffGuid)
        {
            // The same security XML is rebuilt in UpdateBinderAfterRollforward rather than reused.
            var xmlForSecurity = KnowledgeCoachInfoXml.GetXmlInfo(_knowledgeCoachInfoXml.GetUserSecurity(staffGuid));
            _wmToKcApi.SetUserSecurityXml(xmlForSecurity);
        }

        public void SetKcXml(string pathToKCxml, Guid kcBinderGuid)
        {
            // The file is checked before the path string is handed to the API.
            if (!File.Exists(pathToKCxml))
            {
                throw new FileNotFoundException("Could not find the KC.xml file.");
            }

            _wmToKcApi.SetKCXML(pathToKCxml, kcBinderGuid.ToString("B"));
        }

        public void UpdateWorkpaperOpenAfterRf(IWorkpaperEntity request, Guid kcBinderGuid)
        {
            // Sends the workpaper's stored KT_OpenedAfterRF value as it stands, without changing
            // it.
            _wmToKcApi.UpdateWorkpaeperOpenAfterRF(kcBinderGuid.ToString("B"), ((Guid)request.WorkpaperGuid).ToString("B"),
                request.DataModel.Doc.KT_OpenedAfterRF);
        }

        public void UpdateWorkpaeperRollForwardSettings(IWorkpaperEntity request, Guid kcBinderGuid)
        {
            // Combines three bit values: 4 + 8 + 256 = 268 is sent for every workpaper.
            const int settingsValue = 4 + 8 + 256;

            _wmToKcApi.UpdateWorkpaeperRollForwardSettings(kcBinderGuid.ToString("B"), ((Guid)request.WorkpaperGuid).ToString("B"),
                settingsValue);
        }

        public void SetBinderdIdCdpToAllPhysicalWorkpapers(IFileRoomEntity fileRoom, Guid kcBinderGuid, string binderName,
            string binderPath)
        {
            _wmToKcApi.SetBinderIDCDPToAllPhysicalWorkpapers(kcBinderGuid.ToString("B"), binderName, binderPath);
        }

        public void SetBinderInformation(BinderGuid kcBinderGuid, FileRoomGuid fileRoomGuid, ClientGuid clientGuid,
            BinderGuid binderGuid, StaffGuid staffGuid, string binderPath)
        {
            var xml = KnowledgeCoachInfoXml.GetXmlInfo(_knowledgeCoachInfoXml.GetEngagementData(fileRoomGuid, clientGuid,
                binderGuid, staffGuid, binderPath));
            // This guid is a BinderGuid, so its string form comes from that type's cast, not from
            // ToString("B").
            _wmToKcApi.SetBinderInformation((string)kcBinderGuid, xml);
        }

        public void UpdateBinderAfterRollforward(IFileRoomEntity fileRoom, Guid kcBinderGuid, StaffGuid staffGuid,
            string binderName, string binderPath)
        {
            // Builds the security XML for the given staff member and passes it with the binder
            // name and path.
            var xml = KnowledgeCoachInfoXml.GetXmlInfo(_knowledgeCoachInfoXml.GetUserSecurity(staffGuid));
            _wmToKcApi.UpdateBinderAfterRollforward(kcBinderGuid.ToString("B"),
                binderName, binderPath, xml);
        }
    }
}
