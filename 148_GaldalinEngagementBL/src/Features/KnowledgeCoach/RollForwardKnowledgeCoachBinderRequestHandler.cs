/*
 * Rolls a KnowledgeCoach binder forward: Handle finds the KnowledgeCoach binder behind the
 * prior-period binder and rejects the request if there is none. It then creates a new
 * KnowledgeCoach binder under a fresh Guid tied to the roll-forward binder, copies the prior
 * workpapers into it, and rewrites each copied workpaper's record. For each copied workpaper the
 * stored document file is downloaded into a temp folder, stamped with custom document properties
 * from its roll-forward bit flags, and uploaded back in place. Handle stores the file room and
 * binder ids in fields before the update step, which reads them. Every database write is sent
 * through the data context's request sink.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Office.Common;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.KnowledgeCoach;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace Galdalin.Engagement.BL.Features.KnowledgeCoach
{
    /// <summary>
    /// Handles one roll-forward request per Handle call, keeping the request's file room and binder
    /// ids in instance fields between its steps.
    /// </summary>
    class RollForwardKnowledgeCoachBinderRequestHandler : IRequestHandler<RollForwardKnowledgeCoachBinderRequest>
    {
        #region Private fields
        private readonly IContext _entityContext;
        /// <summary>
        /// Null until Handle assigns them from the request; UpdateKnowledgeCoachWorkpaperOtherInfo
        /// uses them to load the roll-forward binder.
        /// </summary>
        private FileRoomGuid _fileRoomGuid = null;
        private BinderGuid _binderGuid = null;
        private readonly IFileAccessLayerFactory _fileAccessLayerFactory;
        #endregion

        public RollForwardKnowledgeCoachBinderRequestHandler(IContext entityContext, IFileAccessLayerFactory fileAccessLayerFactory)
        {
            this._entityContext = entityContext;
            this._fileAccessLayerFactory = fileAccessLayerFactory;
        }

        /// <summary>
        /// Non-generic entry point; a request of any other type becomes null through the as cast,
        /// and the typed overload then throws on its first property access.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle(request as RollForwardKnowledgeCoachBinderRequest);
        }

        public RequestResult Handle(RollForwardKnowledgeCoachBinderRequest request)
        {
            // Get the KnowledgeCoach binder for the prior period binder
            var kcEntity = _entityContext.GetKnowledgeCoachEntity(request.PriorPeriodBinderGuid, request.FileRoomGuid);
            // The null-conditional covers both a missing KnowledgeCoach entity and a missing
            // KCBinderGUID, so either case leaves ppKCBinderGuid null for the check below.
            var ppKCBinderGuid = kcEntity?.KCBinderGUID == null ? null : new KnowledgeCoachBinderGuid(kcEntity.KCBinderGUID);
            if (ppKCBinderGuid == null)  // If the prior period binder has a null value then the KnowledgeCoach does not exist for the prior period binder
            {
                // Only lookups have run at this point, so the exception leaves nothing created.
                throw new ArgumentException("Prior Period Binder does not have KnowledgeCoach workpapers");
            }

            //Call to create KC Binder and copy the KnowledgeCoach workpapers, KC definitions and responses, KC sections
            var rfKCBinderGuid = new KnowledgeCoachBinderGuid(Guid.NewGuid());
            // These must be set before UpdateKnowledgeCoachWorkpaperOtherInfo, which reads them to
            // fetch the binder holding the workpaper file paths.
            _fileRoomGuid = request.FileRoomGuid;
            _binderGuid = request.RollForwardBinderGuid;
            // Order matters: the new KnowledgeCoach binder must exist before workpapers are copied
            // into it, and the update step reads the workpapers that the copy placed under
            // rfKCBinderGuid.
            CreateKnowledgeCoachBinder(request, rfKCBinderGuid);
            CopyKnowledgeCoachWorkpapers(ppKCBinderGuid, rfKCBinderGuid);
            UpdateKnowledgeCoachWorkpaperOtherInfo(rfKCBinderGuid);
            return RequestResult.Success;
        }

        private void CreateKnowledgeCoachBinder(RollForwardKnowledgeCoachBinderRequest request, KnowledgeCoachBinderGuid rfKCBinderGuid)
        {
            // Links the new KnowledgeCoach binder id to the roll-forward binder and file room.
            var kcBinderRequest = new AddKnowledgeCoachBinderRequest()
            {
                DataModel = new KnowledgeCoachDataModel()
                {
                    Bid = request.RollForwardBinderGuid,
                    KCBid = rfKCBinderGuid,
                    LfrGuid = request.FileRoomGuid
                }
            };
            _entityContext.DataContext.RequestSink.Handle(kcBinderRequest);
        }

        private void CopyKnowledgeCoachWorkpapers(KnowledgeCoachBinderGuid ppKCBinderGuid, KnowledgeCoachBinderGuid rfKCBinderGuid)
        {
            // Source is the prior-period KnowledgeCoach binder, target the one just created.
            var rrcrequest = new CopyKCWorkpaperRequest()
            {
                SourceKCBinderGuid = ppKCBinderGuid,
                TargetKCBinderGuid = rfKCBinderGuid
            };
            _entityContext.DataContext.RequestSink.Handle(rrcrequest);
        }

        private void UpdateKnowledgeCoachWorkpaperOtherInfo(KnowledgeCoachBinderGuid rfKCBinderGuid)
        {
            // Reads back the copies that now sit under the new KnowledgeCoach binder.
            var kcworkpapers = _entityContext.GetAllKCWorkpapers(rfKCBinderGuid);
            // Grouping by TitleVersionID means the next-year title lookup runs once per title
            // version, not once per workpaper.
            var groupByWorkpapers = kcworkpapers.GroupBy(w => w.TitleVersionID);
            foreach (var group in groupByWorkpapers)
            {
                var isRFOptionSetForUpdateTemplate = group.Any(w => (w.RollForwardSettings & (Int32)RFSettings.ContainsRowColumnCustomization) != 0);
                var nextYearTitleVersion = _entityContext.GetNextYearKCTile(group.Key);
                // Left false, so every workpaper keeps its own TitleVersionID and
                // WorkpaperDefinitionID, and their change flags go out as 'F'.
                var isUpdateTemplateWithTitleVersionID = false;

                // Fetched from the fields Handle stored, so every group loads the same
                // roll-forward binder.
                var binder = _entityContext.GetBinder(_fileRoomGuid, _binderGuid);
                var fileRoomGuid = binder.FileRoom;

                foreach (var workpaper in group)
                {
                    // Most values are re-sent from the copied workpaper; WorkpaperState is forced
                    // to '1', NotificationDataChangeFlg to 'F', and the other-info XML comes back
                    // with its deleteddiagnostics element emptied.
                    var kcUpdateRequest = new UpdateKCWorkpaperRequest()
                    {
                        BinderGuid = workpaper.KCBinderGuid,
                        WorkpaperGuid = workpaper.WorkpaperGuid,
                        TitleVersion = isUpdateTemplateWithTitleVersionID ? new Guid(nextYearTitleVersion) : workpaper.TitleVersionID,
                        TitleVersionID_ChgFlg = isUpdateTemplateWithTitleVersionID ? 'T' : 'F',
                        AssociationTypeID = (Int32)workpaper.AssociationTypeID,
                        AssociationTypeID_ChgFlg = 'T',
                        AssociationName = workpaper.AssociationName,
                        AssociationName_ChgFlg = 'T',
                        KCDefinition = workpaper.WorkpaperDefinitionID,
                        KCDefinition_ChgFlg = isUpdateTemplateWithTitleVersionID ? 'T' : 'F',
                        NotificationDataChangeFlg = 'F',
                        NotificationDataChangeFlg_Flag = 'T',
                        WorkpaperState = '1',
                        WorkpaperState_ChgFlg = 'T',
                        RollForwardSettings = workpaper.RollForwardSettings,
                        RollForwardSettings_ChgFlg = 'T',
                        CopyPasteSettings = workpaper.CopyPasteSettings,
                        CopyPasteSettings_ChgFlg = 'T',
                        UpdateWorkpaperSettings = workpaper.UpdateWorkpaperSettings,
                        UpdateWorkpaperSettings_ChgFlg = 'T',
                        WorkpaperReferencesInfo = workpaper.WorkpaperReferencesInfo,
                        WorkpaperReferencesInfo_ChgFlg = 'T',
                        WorkpaperDiagnosticsInfo = workpaper.WorkpaperDiagnosticsInfo,
                        WorkpaperDiagnosticsInfo_ChgFlg = 'T',
                        KCWPOtherInfo = GetKCOtherInfo(workpaper.KCBinderGuid, workpaper.WorkpaperGuid),
                        KCWPOtherInfoChangeFlg = 'T',
                        KCWPHasCERights = true
                    };
                    // The workpaper's document file is rewritten before its database update
                    // request is sent.
                    SetCDPKCSettings(workpaper, binder);
                    _entityContext.DataContext.RequestSink.Handle(kcUpdateRequest);
                }
            }
        }

        /// <summary>
        /// Does nothing when binder is null; a workpaper guid missing from binder.Workpapers leaves
        /// workpaperEntity null, and the FilePath access below then throws.
        /// </summary>
        private void SetCDPKCSettings(IBinderData_WorkpaperEntity _kcWorkpaperEntity, IBinderEntity binder)
        {
            if (binder != null)
            {
                var workpaperEntity = binder.Workpapers.FirstOrDefault(wp => wp.WorkpaperGuid == _kcWorkpaperEntity.WorkpaperGuid);

                // The temp directory is disposed last, after both file access layers, removing the
                // downloaded and re-zipped copies.
                using (var tempDirectory = new SelfDeletingTempDirectory())
                {
                    // This local layer only zips and unzips; the factory-made layer below talks to
                    // the server named by SingletonSqlComputerName.
                    using (IFileAccessLayer fileUnzipAccessLayer = new FileAccessLayer())
                    {
                        // Download the workpaper template from the file access layer
                        using (var fileAccessLayer = _fileAccessLayerFactory.CreateFileAccessLayer(DataContext.SingletonSqlComputerName))
                        {
                            // Only the file name is kept, so a stored path such as folder/wp.docx
                            // becomes tempDir/wp.docx.
                            string templateLocalPath = Path.Combine(tempDirectory.Path, Path.GetFileName(workpaperEntity.FilePath));
                            // In central mode the file is stored as FilePath plus ".szp"; it is
                            // unzipped into the temp folder, and the steps below rely on that
                            // yielding the file at templateLocalPath.
                            if (DataContext.SingletonIsCentral)
                            {
                                var szpTemplateLocalPath = templateLocalPath + ".szp";
                                fileAccessLayer.FileDownload(workpaperEntity.FilePath + ".szp", szpTemplateLocalPath, false);
                                // Decompress file
                                fileUnzipAccessLayer.FileUnZip(szpTemplateLocalPath, "*", tempDirectory.Path, "SyncZip", false);
                            }
                            else
                            {
                                fileAccessLayer.FileDownload(workpaperEntity.FilePath, templateLocalPath, false);
                            }

                            using (new ScopedFileInfo(templateLocalPath, true, true))
                            {
                                // CDP_BinderID is always written, with the new KnowledgeCoach
                                // binder guid as its value.
                                SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.CDP_BinderID.ToString(), _kcWorkpaperEntity.KCBinderGuid.ToString());
                                // Each flag bit in RollForwardSettings maps to one document
                                // property; with an empty value the property is read and written
                                // back with its current value. For example, settings with only
                                // KeepResponses and RollAuditProgram set touch keepResponses and
                                // KeepAuditProgram and no other flag properties.
                                if ((_kcWorkpaperEntity.RollForwardSettings & (int)RFSettings.IsUpdateTemplate) != 0)
                                {
                                    SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.UseRFSetting.ToString(), "");
                                }
                                if ((_kcWorkpaperEntity.RollForwardSettings & (int)RFSettings.ContainsRowColumnCustomization) != 0)
                                {
                                    SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.ContainKCwithUpdateTemplateOption.ToString(), "");
                                }
                                if ((_kcWorkpaperEntity.RollForwardSettings & (int)RFSettings.KeepResponses) != 0)
                                {
                                    SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.keepResponses.ToString(), "");
                                }
                                if ((_kcWorkpaperEntity.RollForwardSettings & (int)RFSettings.ResetResponses) != 0)
                                {
                                    SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.ResetResponses.ToString(), "");
                                }
                                if ((_kcWorkpaperEntity.RollForwardSettings & (int)RFSettings.KeepRowColumnCustomization) != 0)
                                {
                                    SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.mergePriorRowCustomization.ToString(), "");
                                }
                                if ((_kcWorkpaperEntity.RollForwardSettings & (int)RFSettings.RollAuditProgram) != 0)
                                {
                                    SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.KeepAuditProgram.ToString(), "");
                                }
                                if ((_kcWorkpaperEntity.RollForwardSettings & (int)RFSettings.RollCustomProgram) != 0)
                                {
                                    SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.KeepCustomProgram.ToString(), "");
                                }
                                if ((_kcWorkpaperEntity.RollForwardSettings & (int)RFSettings.RollModifiedSections) != 0)
                                {
                                    SetKCDocumentProperties(templateLocalPath, RollForwardKnwledgeCoachOptions.KeepMordifications.ToString(), "");
                                }
                            }

                            // Mirrors the download branch, so the server copy keeps the same
                            // compressed format and path.
                            if (DataContext.SingletonIsCentral)
                            {
                                var szpTemplateLocalPath = templateLocalPath + ".szp";
                                fileUnzipAccessLayer.FileZip(templateLocalPath, szpTemplateLocalPath, "SyncZip");

                                // Deleted first for the same reason as the plain branch:
                                // FileUpload does not overwrite.
                                fileAccessLayer.FileDelete(workpaperEntity.FilePath + ".szp");
                                fileAccessLayer.FileUpload(szpTemplateLocalPath, workpaperEntity.FilePath + ".szp");
                            }
                            else
                            {
                                fileAccessLayer.FileDelete(workpaperEntity.FilePath);  // FileUpload does not overwrite, so delete first.
                                fileAccessLayer.FileUpload(templateLocalPath, workpaperEntity.FilePath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the file is missing; the parameter useRFSetting carries the property
        /// name on every call. An empty settingValue reads the property and writes it back
        /// unchanged, and any other value is written as given.
        /// </summary>
        private void SetKCDocumentProperties(string fileToChange, string useRFSetting, string settingValue = "")
        {
            if (File.Exists(fileToChange))
            {
                if (string.IsNullOrEmpty(settingValue))
                {
                    var val = CdpHelper.GetCustomDocumentProperty(fileToChange, useRFSetting);
                    CdpHelper.SetCustomDocumentProperty(fileToChange, useRFSetting, val);
                }
                else
                {
                    CdpHelper.SetCustomDocumentProperty(fileToChange, useRFSetting, settingValue);
                }
            }
        }

        /// <summary>
        /// Returns an empty string for null or empty stored info; otherwise parses the XML and
        /// clears the children of the deleteddiagnostics element under the root. LoadXml throws on
        /// malformed text, and a root without that child makes SelectSingleNode return null, so the
        /// assignment throws.
        /// </summary>
        private string GetKCOtherInfo(Guid kcBinderGuid, Guid kcWorkpaperGuid)
        {
            string kcOtherInfo = _entityContext.GetKCWorkpaperOtherInfo(kcBinderGuid, kcWorkpaperGuid);
            if (string.IsNullOrEmpty(kcOtherInfo))
                return string.Empty;

            var xmlDocOtherInfo = new XmlDocument();
            xmlDocOtherInfo.LoadXml(kcOtherInfo);
            xmlDocOtherInfo.DocumentElement.SelectSingleNode("deleteddiagnostics").InnerXml = string.Empty;

            return xmlDocOtherInfo.OuterXml;
        }
    }
}
