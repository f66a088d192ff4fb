// The service that Program.Main hosts: the ISharedService contract, declared nowhere in the tree. It keeps the open
// binders (073's BinderDataStore, one a binderId, in a BinderDataStoreList) and hands each operation to the class that
// holds its logic: the binder store, its workpaper stores (BinderWorkpaperDataStore), 051's DataStorage, the data
// reference engine on the binder, the title extensions (risk and program-step logic) and the engagement data the host
// sends. One instance serves every call (Program passes it to ServiceHost); ThreadHolder is the hidden window whose
// message loop keeps the process alive and runs the calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.EngagementData;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;

namespace Galdalin.KnowledgeCoach.SharedServices
{
    /// <summary>
    /// One instance serves every client, so the binder list and the dictionaries below persist
    /// across calls and are shared by all callers. They are not locked here. They rely on WCF's
    /// default ConcurrencyMode.Single, which dispatches one call at a time to this instance.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SharedService : ISharedService
    {
        private readonly BinderDataStoreList m_BinderDataStores = new BinderDataStoreList();
        private readonly EngagementDataStore m_EngagementData = new EngagementDataStore();
        /// <summary>
        /// Keyed by the open binder's own ID, trimmed and upper-cased. For example, " kc1 " and
        /// "KC1" share one entry. CloseBinder does not remove the entry, so a binder reopened under
        /// the same ID keeps its flag.
        /// </summary>
        private readonly Dictionary<string, bool> m_RefreshDiagnosticsOnOpenBinder = new Dictionary<string, bool>();

        public SharedService()
        {
            // Created by the constructor, so the hidden window belongs to the thread that
            // constructs the service.
            ThreadHolder = new SilentHost();
        }

        public SilentHost ThreadHolder { get; private set; }

        #region lookups
        /// <summary>
        /// The list's indexer yields null for an ID that is not open. Every per-binder operation
        /// comes through here, so calling one on a closed binder throws; Do or Get traces the
        /// exception and rethrows it to the caller.
        /// </summary>
        private BinderDataStore GetBinder(string binderId)
        {
            BinderDataStore binder = m_BinderDataStores[binderId];
            if (binder == null)
            {
                throw new InvalidOperationException("Binder " + binderId + " is not open.");
            }
            return binder;
        }

        private BinderWorkpaperDataStore GetWorkpaper(string binderId, string workpaperInstanceId)
        {
            // A missing instance ID and a store of another type both fail with the same message.
            BinderWorkpaperDataStore workpaper = GetBinder(binderId).WorkpaperDataStores[workpaperInstanceId] as BinderWorkpaperDataStore;
            if (workpaper == null)
            {
                throw new InvalidOperationException("Workpaper " + workpaperInstanceId + " is not in binder " + binderId + ".");
            }
            return workpaper;
        }

        /// <summary>
        /// Null when the title's extension object does not implement the risk interface. Of the
        /// callers, only GetCollectedRiskDetails checks for null.
        /// </summary>
        private IKnowledgeCoachTitleRiskExtension GetRiskExtension(string binderId, string titleID)
        {
            return GetBinder(binderId).GetTitleExtensionObject(titleID) as IKnowledgeCoachTitleRiskExtension;
        }

        /// <summary>
        /// Builds the store but does not register it. Each caller adds it to m_BinderDataStores
        /// only after Create or Open succeeds, so a binder that fails to create or open is never
        /// listed. All binders share the one engagement data store.
        /// </summary>
        private BinderDataStore NewBinder(string binderId, string binderName, string binderPath, string licenceXML)
        {
            BinderDataStore binder = new BinderDataStore();
            binder.ID = binderId;
            binder.Name = binderName;
            binder.Path = binderPath;
            binder.EngagementData = m_EngagementData;
            // A null or empty licence leaves the store's own WorkpaperLicence as it is.
            if (!string.IsNullOrEmpty(licenceXML))
            {
                binder.WorkpaperLicence.Deserialize(licenceXML);
            }
            return binder;
        }

        /// <summary>
        /// Every void operation passes through here, so each call is timed and every failure is
        /// traced. The bare throw rethrows the same exception with its stack trace intact.
        /// </summary>
        private static void Do(Action action)
        {
            using (new FunctionTimer())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// The value-returning counterpart of Do, with the same timing, tracing and rethrow.
        /// </summary>
        private static T Get<T>(Func<T> function)
        {
            using (new FunctionTimer())
            {
                try
                {
                    return function();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>A validation failure travels as the serialized ErrorInfo the clients read back; none is an empty string.</summary>
        private static string ErrorText(ErrorInfo error)
        {
            // An ErrorInfo with an empty message also counts as no failure.
            return error == null || string.IsNullOrEmpty(error.ErrorMessage) ? string.Empty : error.Serialize();
        }

        private static byte[] Compress(string data)
        {
            // Null is compressed as an empty string, so callers never receive a null payload.
            return CompressionHelper.Compress(data ?? string.Empty);
        }
        #endregion

        #region binder
        public void CreateBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML)
        {
            Do(() =>
            {
                BinderDataStore binder = NewBinder(binderId, binderName, binderPath, licenceXML);
                // Create runs before Add, so a failed create leaves nothing registered.
                // CreateDefaultData runs after Add; if it throws, the binder stays open in the
                // list.
                binder.Create();
                m_BinderDataStores.Add(binder);
                binder.CreateDefaultData(titleID);
            });
        }

        public void CreateOrOpenBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML)
        {
            Do(() =>
            {
                // An already open binder only has its open-time rule run awaited. The name, path,
                // title and licence passed in are then ignored.
                if (m_BinderDataStores[binderId] != null)
                {
                    m_BinderDataStores[binderId].WaitForRunRuleCompleteOnOpenBinder();
                    return;
                }
                // A binder not yet open is created, then opened, then registered. Its rules run
                // synchronously before the call returns.
                BinderDataStore binder = NewBinder(binderId, binderName, binderPath, licenceXML);
                binder.Create();
                binder.Open();
                m_BinderDataStores.Add(binder);
                binder.CreateDefaultData(titleID);
                binder.RunRulesAfterOpenBinder();
            });
        }

        public void OpenBinder(string binderId, string binderName, string binderPath, string licenceXML, bool runRuleAsync)
        {
            Do(() =>
            {
                BinderDataStore binder = NewBinder(binderId, binderName, binderPath, licenceXML);
                binder.Open();
                m_BinderDataStores.Add(binder);
                // With runRuleAsync the call returns while the rules still run.
                // CheckAndWaitForOpenBinder and IsRunRunInProgress let a caller wait for them or
                // poll.
                if (runRuleAsync)
                    binder.RunRulesAfterOpenBinderAsync();
                else
                    binder.RunRulesAfterOpenBinder();
            });
        }

        public void CheckAndWaitForOpenBinder(string binderID)
        {
            Do(() => GetBinder(binderID).WaitForRunRuleCompleteOnOpenBinder());
        }

        public void CloseBinder(string binderId)
        {
            Do(() =>
            {
                BinderDataStore binder = GetBinder(binderId);
                // The close flag is set before the wait, and the binder is removed from the list
                // before it is disposed. As a result, no later lookup returns a disposed store.
                binder.IsBinderCloseInitiated = true;
                // Waits for any operation still running on the binder before its store is
                // disposed.
                binder.WaitForBinderCurrentOperationComplete();
                m_BinderDataStores.Remove(binder);
                binder.Dispose();
            });
        }

        public bool IsAnyBinderExists()
        {
            return Get(() => m_BinderDataStores.Count > 0);
        }

        public bool IsBinderExists(string binderId)
        {
            return Get(() => m_BinderDataStores[binderId] != null);
        }

        public bool IsRunRunInProgress(string binderID)
        {
            return Get(() => GetBinder(binderID).IsRuleRunInProgress);
        }

        public byte[] GetWorkpapersInfo(string binderId)
        {
            return Get(() => Compress(((BinderWorkpaperDataStoreList)GetBinder(binderId).WorkpaperDataStores).WorkpaperInfoSerialize()));
        }

        public byte[] GetBinderWorkpapersList(string binderId, string binderName, string binderPath)
        {
            // Reads the workpaper list from storage, not from an open binder, so the binder need
            // not be open. The last BinderInfo argument is passed as an empty string.
            return Get(() => Compress(DataStorage.GetWorkpapersForBinder(new BinderInfo(binderId, binderName, binderPath, string.Empty)).Serialize()));
        }

        public byte[] GetWorkpaperLicence(string binderID)
        {
            return Get(() => Compress(GetBinder(binderID).WorkpaperLicence.Serialize()));
        }

        public void LoadAllWorkpaperDataStore(string binderId)
        {
            Do(() =>
            {
                BinderDataStore binder = GetBinder(binderId);
                // Enumerates a copy, so OpenWorkpaperDataStore may change WorkpaperDataStores
                // without breaking the loop.
                foreach (WorkpaperDataStore workpaper in binder.WorkpaperDataStores.ToList())
                {
                    binder.OpenWorkpaperDataStore(workpaper.InstanceID.ToString(), workpaper.WorkpaperName, workpaper.HasBeenSignedOff);
                }
            });
        }

        public void CreateDefaultDataForTitleInBinder(string binderId, string titleID)
        {
            Do(() => GetBinder(binderId).CreateDefaultData(titleID));
        }

        public bool IsWorkpaperExistsFromTitle(string binderId, string titleID)
        {
            return Get(() => GetBinder(binderId).WorkpaperDataStores.Exists(workpaper => workpaper.TitleID.IsStringEqual(titleID)));
        }

        public bool IsWorkpaperExistsInTargetBinder(string sourceBinderId, string sourceworkpaperId, string targetBinderId)
        {
            return Get(() => GetBinder(targetBinderId).WorkpaperDataStores.IsWorkpaperKindAvailable(GetWorkpaper(sourceBinderId, sourceworkpaperId)));
        }

        public byte[] GetBinderDiagnosticsStatus(string binderID)
        {
            // One "item" a workpaper, keyed by "wid", as the engagement API (014) reads it.
            return Get(() => Compress(new XElement("items",
                GetBinder(binderID).WorkpaperDataStores.OfType<BinderWorkpaperDataStore>().Select(workpaper =>
                    new XElement("item", new XAttribute("wid", workpaper.InstanceID.ToString()), new XAttribute("status", workpaper.GetDiagnosticsStatus())))).ToString()));
        }

        public void SetRefreshDiagnosticsOnOpenBinder(string binderId, bool value)
        {
            // The key comes from the open binder's ID, not from the argument, so the binder must
            // be open both to set the flag and to read it.
            Do(() => m_RefreshDiagnosticsOnOpenBinder[GetBinder(binderId).ID.Trim().ToUpper()] = value);
        }

        public bool GetRefreshDiagnosticsOnOpenBinder(string binderId)
        {
            return Get(() =>
            {
                bool value;
                // A binder with no entry reads as false.
                return m_RefreshDiagnosticsOnOpenBinder.TryGetValue(GetBinder(binderId).ID.Trim().ToUpper(), out value) && value;
            });
        }

        public void UpdateWorkpapersInfoFromWM(string binderId)
        {
            Do(() => GetBinder(binderId).UpdateWorkpapersInfoFromWM());
        }

        public void SetFlagToRefreshWorkpaperInfoFromWM(string binderId)
        {
            Do(() => GetBinder(binderId).SetFlagToRefreshWorkpaperInfoFromWM());
        }

        public bool GetShowNotificationInTargetWp(string binderId)
        {
            return Get(() => GetBinder(binderId).ShowNotificationInTargetWp);
        }

        public void SetShowNotificationInTargetWp(string binderId, bool status)
        {
            Do(() => GetBinder(binderId).ShowNotificationInTargetWp = status);
        }

        /// <summary>The open binder whose host (engagement) binder GUID is the given one.</summary>
        public string ConvertHostBinderIDToKCBinderID(string hostBinderID)
        {
            return Get(() =>
            {
                // Braces and spaces are trimmed from both sides of the comparison, so "{ABC}"
                // matches "ABC" and " ABC ".
                string hostID = hostBinderID.Trim('{', '}', ' ');
                BinderDataStore binder = m_BinderDataStores.Find(open => m_EngagementData.GetWMBinderGuid(open.ID).Trim('{', '}', ' ').IsStringEqual(hostID));
                // Empty when no open binder maps to that host ID. The first match wins.
                return binder == null ? string.Empty : binder.ID;
            });
        }
        #endregion

        #region engagement information
        public void SetBinderInformation(string binderID, string strBinderXML)
        {
            Do(() => m_EngagementData.SetBinderData(binderID, strBinderXML));
        }

        public void SetEngagementInformation(string engagementInfoXML)
        {
            Do(() => m_EngagementData.SetEngagementData(engagementInfoXML));
        }

        public string GetBinderInformation(string binderID, string infoKey)
        {
            return Get(() => m_EngagementData.GetBinderInformation(binderID, infoKey));
        }

        public string GetEngagementInformation(string infoKey)
        {
            return Get(() => m_EngagementData.GetEngagementInformation(infoKey));
        }

        public void SetInfo(string key, string value)
        {
            Do(() => CommonFunctions.SetInfo(key, value));
        }

        public string GetInfo(string key)
        {
            return Get(() => CommonFunctions.GetInfo(key));
        }
        #endregion

        #region workpaper store
        public void CreateWorkpaperDataStore(string binderId, string strWorkPaperDefinitionXML)
        {
            Do(() => GetBinder(binderId).CreateWorkpaperDataStore(strWorkPaperDefinitionXML));
        }

        public void OpenWorkpaperDataStore(string binderId, string workPaperInstanceID, string workPaperName, string rfSettingsXML, bool SignOffStatus)
        {
            Do(() => GetBinder(binderId).OpenWorkpaperDataStore(workPaperInstanceID, workPaperName, SignOffStatus));
        }

        public bool IsWorkpaperDataExists(string binderId, string workPaperInstanceId)
        {
            return Get(() => GetBinder(binderId).WorkpaperDataStores[workPaperInstanceId] != null);
        }

        /// <summary>Saves the changes the workpaper made, its own included (forced save of the source workpaper).</summary>
        public void SaveWorkpaperChanges(string binderId, string workpaperInstanceID)
        {
            // new Guid throws FormatException when the instance ID is not a GUID. The same holds
            // for the other calls that wrap the ID in a Guid.
            Do(() => GetBinder(binderId).SaveWorkpaperChanges(new Guid(workpaperInstanceID), true));
        }

        /// <summary>Saves the changes the workpaper made to the other workpapers, without forcing its own save.</summary>
        public void SaveWorkpaperProperties(string binderID, string workpaperInstanceID)
        {
            Do(() => GetBinder(binderID).SaveWorkpaperChanges(new Guid(workpaperInstanceID), false));
        }

        public void SaveWorkPaperData(string binderID, string workPaperInstanceID)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).Save());
        }

        public void UndoWorkpaperChanges(string binderId, string workPaperInstanceId)
        {
            Do(() => GetBinder(binderId).UndoWorkpaperChanges(new Guid(workPaperInstanceId)));
        }

        public void SyncWorkpapaperFromPersistentToVolatile(string binderId, string wpInstanceID)
        {
            Do(() => GetBinder(binderId).UpdateWorkpaperFromPersistentToVolatile(wpInstanceID));
        }

        public void SyncDataStoreAndPhysicalWorkpaper(string binderID, string workPaperInstanceID, string workPaperName, bool hasBeenSignedOff)
        {
            Do(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderID, workPaperInstanceID);
                workpaper.WorkpaperName = workPaperName;
                workpaper.HasBeenSignedOff = hasBeenSignedOff;
            });
        }

        public void SetWorkpaperSignOff(string binderID, string workPaperInstacnceID, bool HasbeenSignedOff)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstacnceID).HasBeenSignedOff = HasbeenSignedOff);
        }

        public void SetSaveForceFully(string binderID, string WorkPaperInstanceID, bool flag)
        {
            Do(() => GetWorkpaper(binderID, WorkPaperInstanceID).SaveForceFully = flag);
        }

        public void ActivateCloseWorkpaperFromOutside(string binderID, string workPaperInstanceID, bool doSave)
        {
            // 1: close and save, 2: close without saving; 0 (the default) means no close was asked for.
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).IsCloseWorkpaperActivatedFromOutside = doSave ? 1 : 2);
        }

        public int IsCloseWorkpaperActivatedFromOutside(string binderID, string workPaperInstanceID)
        {
            return Get(() => GetWorkpaper(binderID, workPaperInstanceID).IsCloseWorkpaperActivatedFromOutside);
        }

        public bool NotifyContentChangeBySourceWorkpaper(string binderId, string WorkPaperInstanceID)
        {
            return Get(() => GetWorkpaper(binderId, WorkPaperInstanceID).NotificationDataChangeFlg);
        }

        public string GetWorkpaperTitleID(string binderID, string wpInstanceID)
        {
            return Get(() => GetWorkpaper(binderID, wpInstanceID).TitleID);
        }

        public byte[] GetWorkpaperDefination(string binderId, string workPaperInstanceID)
        {
            return Get(() => Compress(((WorkpaperDefination)GetWorkpaper(binderId, workPaperInstanceID)).Serialize()));
        }

        public byte[] GetWorkpaperData(string binderId, string workPaperInstanceID, bool bIsRefresh)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderId, workPaperInstanceID);
                if (bIsRefresh)
                {
                    // The refresh happens before serializing, so the returned data includes it.
                    workpaper.RefreshWorkpaper();
                }
                return Compress(workpaper.Serialize());
            });
        }

        public byte[] GetWorkPaperTableTemplate(string binderId, string workPaperInstanceID)
        {
            return Get(() => Compress(GetWorkpaper(binderId, workPaperInstanceID).ElementTemplates.Serialize()));
        }

        public void RegenerateWorkpaperData(string binderID, string workPaperInstanceID)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).RegenerateWorkpaperData());
        }

        public void RecoverElementStateFromLastSaved(string binderID, string workPaperInstanceID)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).RecoverElementStateFromLastSaved());
        }

        public void SaveCurrentElementState(string binderID, string workPaperInstanceID)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).SaveCurrentElementState());
        }

        public string GetContentUpdateInfoExpression(string binderId, string workpaperInstanceId)
        {
            return Get(() => GetWorkpaper(binderId, workpaperInstanceId).ContentUpdateInfo);
        }

        public string GetAnswerAffectInfoExpression(string binderId, string workpaperInstanceId)
        {
            return Get(() => GetWorkpaper(binderId, workpaperInstanceId).AnswerAffectInfo);
        }

        public string GetRuleInfoExpression(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid)
        {
            return Get(() => GetWorkpaper(binderId, workpaperInstanceId).GetRuleInfoExpression(tableId, selectedRowGuid));
        }

        public string GetExpressionValue(string binderID, string wpInstanceID, string Expression)
        {
            return Get(() =>
            {
                IDREData data = GetBinder(binderID).DataReferenceEngine.GetDREData(Expression, GetWorkpaper(binderID, wpInstanceID));
                return data == null ? string.Empty : data.Value;
            });
        }

        public string GetWorkpaperInstanceIDBasedOnReferenceTag(string binderId, string workpaperReferenceTag)
        {
            // The matching instance IDs joined with commas; empty when none match.
            return Get(() => string.Join(",", GetBinder(binderId).WorkpaperDataStores.GetWorkpaperInstanceIDBasedOnReferenceTag(workpaperReferenceTag)));
        }

        public string GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(string binderId, string titleID, string workpaperReferenceTag, string bindingkey)
        {
            return Get(() =>
            {
                // An empty binding key matches any workpaper with that title and reference tag. A
                // non-empty one also requires DataBindingInfo with an equal key. The first match
                // wins; the result is empty when nothing matches.
                WorkpaperDataStore workpaper = GetBinder(binderId).WorkpaperDataStores.Find(wp => wp.TitleID.IsStringEqual(titleID) && wp.ReferenceTag.IsStringEqual(workpaperReferenceTag)
                    && (string.IsNullOrEmpty(bindingkey) || (wp.DataBindingInfo != null && wp.DataBindingInfo.DataBindingKey.IsStringEqual(bindingkey))));
                return workpaper == null ? string.Empty : workpaper.InstanceID.ToString();
            });
        }

        public string GetKBA502WorkpaperInstanceId(string binderId, string titleID, string majorContainerListKey)
        {
            return Get(() =>
            {
                BinderDataStore binder = GetBinder(binderId);
                return binder.GetWorkPaperInstanceID(titleID, majorContainerListKey, binder.GetObjectCollectionKeyToIdentifyRiskWorkpaper(titleID));
            });
        }
        #endregion

        #region cells, rows and paragraphs
        public void UpdateCell(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string value)
        {
            Do(() => GetWorkpaper(binderId, workPaperInstanceID).UpdateCell(tableID, rowID, cellID, value));
        }

        public void UpdateCells(string binderid, string workpaperInstanceID, string celldatalistvalue)
        {
            Do(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderid, workpaperInstanceID);
                CellDataInfoList cells = new CellDataInfoList();
                cells.Deseralize(celldatalistvalue);
                // Cells are applied in list order with no rollback. A failure part-way leaves the
                // earlier cells updated.
                foreach (CellDataInfo cell in cells)
                {
                    workpaper.UpdateCell(cell.TableID, cell.RowID, cell.CellID, cell.CellValue);
                }
            });
        }

        public string GetCellData(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID)
        {
            return Get(() => GetWorkpaper(binderId, workPaperInstanceID).GetCellData(tableID, rowID, cellID));
        }

        public string GetCellDataToken(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID)
        {
            return Get(() =>
            {
                CellData cell = GetWorkpaper(binderId, workPaperInstanceID).GetWorkPaperCellData(tableID, rowID, cellID);
                // Empty when the cell or its tokens are missing.
                return cell == null || cell.CellDataTokens == null ? string.Empty : cell.CellDataTokens.Serialize();
            });
        }

        public string ValidateCellEntry(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string value)
        {
            return Get(() =>
            {
                return ErrorText(GetWorkpaper(binderId, workPaperInstanceID).ValidateCellEntry(tableID, rowID, cellID, value));
            });
        }

        public void ResetAnswer(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID)
        {
            Do(() => GetWorkpaper(binderId, workPaperInstanceID).ResetAnswer(tableID, rowID, cellID));
        }

        public void SetCustomAnswerList(string binderId, string workpaperInstanceId, string tableId, string rowId, string cellId, string customListXml)
        {
            Do(() =>
            {
                OptionDataList answers = new OptionDataList();
                // XElement.Parse throws XmlException on malformed XML before the workpaper is
                // looked up.
                answers.DeserializeCustomList(XElement.Parse(customListXml));
                GetWorkpaper(binderId, workpaperInstanceId).SetCellAnswerList(tableId, rowId, cellId, answers);
            });
        }

        public string GetDescriptionCellData(string binderId, string workPaperInstanceID, string tableID, string rowID, string objectCollectionKey, string objectKey)
        {
            return Get(() => GetWorkpaper(binderId, workPaperInstanceID).GetDescriptionCellData(tableID, rowID));
        }

        public string GetRowData(string binderId, string workPaperInstanceID, string tableID, string rowID)
        {
            return Get(() => GetWorkpaper(binderId, workPaperInstanceID).GetRowData(tableID, rowID));
        }

        public void InsertRow(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid, int NumOfRows, string RowTemplateID, bool bBefore)
        {
            Do(() => GetBinder(binderId).InsertRow(GetWorkpaper(binderId, workpaperInstanceId), tableId, selectedRowGuid, NumOfRows, RowTemplateID, bBefore));
        }

        public void DeleteRow(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid)
        {
            Do(() => GetBinder(binderId).DeleteRow(GetWorkpaper(binderId, workpaperInstanceId), tableId, selectedRowGuid));
        }

        public void SetViewResponses(string binderId, string workPaperInstanceID, string tableID, bool viewKeepResponse, bool viewResetResponse)
        {
            Do(() => GetWorkpaper(binderId, workPaperInstanceID).SetViewResponses(tableID, viewKeepResponse, viewResetResponse));
        }

        public string GetTipData(string binderId, string WorkPaperInstanceID, string TipID)
        {
            return Get(() => GetWorkpaper(binderId, WorkPaperInstanceID).GetTipData(TipID));
        }

        public string GetParagraphData(string binderId, string workPaperInstanceID, string ParagraphID)
        {
            return Get(() => GetWorkpaper(binderId, workPaperInstanceID).GetParagraphData(ParagraphID));
        }

        public void UpdateParagraph(string binderId, string workpaperInstanceID, string paragraphID, string value)
        {
            Do(() => GetWorkpaper(binderId, workpaperInstanceID).UpdateParagraph(paragraphID, value));
        }

        public void UpdateParagraphs(string binderID, string workpaperInstanceID, string strParagraphDatalist)
        {
            Do(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderID, workpaperInstanceID);
                ParagraphDataList paragraphs = new ParagraphDataList();
                paragraphs.Deserailize(strParagraphDatalist);
                // Paragraphs are applied in list order with no rollback, as UpdateCells does with
                // cells.
                foreach (KeyValuePair<string, string> paragraph in paragraphs)
                {
                    workpaper.UpdateParagraph(paragraph.Key, paragraph.Value);
                }
            });
        }

        public int CheckRowCountForPropertyValue(string binderID, string wpInstanceID, string tableID, string propertyName, string propertyValue)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderID, wpInstanceID);
                WorkpaperTable table = workpaper.WorkpaperElementList.OfType<WorkpaperTable>().FirstOrDefault(element => element.ElementId.IsStringEqual(tableID));
                int count = 0;
                if (table != null)
                {
                    // Only rows with a bound object whose property matches count. The result is 0
                    // when no table has that ID.
                    foreach (RowContainer row in table.Rows)
                    {
                        IObject objectData = table.GetBindedObject(row.Id);
                        IObjectProperty property = objectData == null ? null : objectData.SearchCellsBasedOnKey(propertyName);
                        if (property != null && property.Value.IsStringEqual(propertyValue))
                        {
                            count++;
                        }
                    }
                }
                return count;
            });
        }
        #endregion

        #region sign-off
        // The sign-off cell holds the sign-off list text (SignOffInformationList); the caller gets the text shown for it.
        private string ChangeSignOff(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, Action<SignOffInformationList, string> change, bool save)
        {
            BinderWorkpaperDataStore workpaper = GetWorkpaper(binderId, workPaperInstanceID);
            CellData cell = workpaper.GetWorkPaperCellData(tableID, rowID, cellID);
            // A missing cell starts from an empty sign-off list.
            SignOffInformationList signOffs = new SignOffInformationList(cell == null ? string.Empty : cell.Text);
            // Changes are made in the name of the user logged into this binder.
            change(signOffs, m_EngagementData.GetLoggedInUserName(binderId));
            // With save false nothing is written. The resulting list text is validated as a cell
            // entry, and the serialized error is returned, empty when the entry is valid.
            if (!save)
            {
                return ErrorText(workpaper.ValidateCellEntry(tableID, rowID, cellID, signOffs.GenerateSignOff()));
            }
            // The cell stores the raw list text from GenerateSignOff(). The caller gets the
            // display form built with the engagement data.
            workpaper.UpdateCell(tableID, rowID, cellID, signOffs.GenerateSignOff());
            return signOffs.GenerateSignOff(m_EngagementData, binderId);
        }

        public string SignOff(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate)
        {
            // The boolean passed to AddSignOffInformation picks sign-off (true, here) or N/A
            // (false, in MarkNA).
            return Get(() => ChangeSignOff(binderId, WorkPaperInstanceID, TableID, rowID, CellID, (list, user) => list.AddSignOffInformation(user, strSignOffDate, true), true));
        }

        public string MarkNA(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate)
        {
            return Get(() => ChangeSignOff(binderId, WorkPaperInstanceID, TableID, rowID, CellID, (list, user) => list.AddSignOffInformation(user, strSignOffDate, false), true));
        }

        public string RemoveSignOff(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID)
        {
            return Get(() => ChangeSignOff(binderId, WorkPaperInstanceID, TableID, rowID, CellID, (list, user) => list.RemoveSignOffInformation(user, false), true));
        }

        public string ValidateSignOff(string binderId, string workPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate, bool bFromSignOff)
        {
            // bFromSignOff fills the same slot, so it chooses whether a sign-off or an N/A is
            // validated. The result is an error text, not display text.
            return Get(() => ChangeSignOff(binderId, workPaperInstanceID, TableID, rowID, CellID, (list, user) => list.AddSignOffInformation(user, strSignOffDate, bFromSignOff), false));
        }

        public string ValidateRemoveSignOff(string binderId, string workPaperInstanceID, string TableID, string rowID, string CellID)
        {
            return Get(() => ChangeSignOff(binderId, workPaperInstanceID, TableID, rowID, CellID, (list, user) => list.RemoveSignOffInformation(user, false), false));
        }

        public string GetSignOffData(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID)
        {
            return Get(() =>
            {
                CellData cell = GetWorkpaper(binderId, workPaperInstanceID).GetWorkPaperCellData(tableID, rowID, cellID);
                return new SignOffInformationList(cell == null ? string.Empty : cell.Text).GenerateSignOff(m_EngagementData, binderId);
            });
        }
        #endregion

        #region diagnostics
        public byte[] GetWorkPaperDiagnostics(string binderId, string workPaperInstanceID)
        {
            return Get(() => Compress(GetWorkpaper(binderId, workPaperInstanceID).GetDiagnostics(false)));
        }

        public byte[] GetCellDiagnostics(string binderId, string workPaperInstanceID, string cellId)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderId, workPaperInstanceID);
                return Compress(workpaper.GetCellDiagnostics(cellId).Serialize(workpaper.HasBeenSignedOff, null, null));
            });
        }

        public void DeleteDianostic(string binderId, string workpaperInstanceId, string diagnosticDescription)
        {
            Do(() => GetWorkpaper(binderId, workpaperInstanceId).DeleteDiagnostics(diagnosticDescription));
        }

        public void DeleteAllDiagnosticsInWorkpaper(string binderId, string workpaperInstanceId)
        {
            Do(() => GetWorkpaper(binderId, workpaperInstanceId).DeleteAllDiagnostics());
        }

        public byte[] GetDeletedDiagnostics(string binderID, string workPaperInstanceID)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderID, workPaperInstanceID);
                // Deleted diagnostics are kept on the binder and filtered here by workpaper and
                // title. The result is empty when the serializer returns no element.
                XmlElement deleted = GetBinder(binderID).DeletedDiagnosticsList.Serialize(new XmlDocument(), workPaperInstanceID, workpaper.TitleID);
                return Compress(deleted == null ? string.Empty : deleted.OuterXml);
            });
        }
        #endregion

        #region customization and roll-forward
        public void AcceptChanges(string binderID, string workPaperInstanceID, int changeIndex)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).AcceptChanges(changeIndex));
        }

        public void RejectChanges(string binderID, string workPaperInstanceID, int changeIndex)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).RejectChanges(changeIndex));
        }

        public void AcceptChangesInTable(string binderID, string workpaperInstanceID, string elementId)
        {
            Do(() => GetWorkpaper(binderID, workpaperInstanceID).AcceptChanges(elementId));
        }

        public void RejectChangesInTable(string binderID, string workpaperInstanceID, string elementId)
        {
            Do(() => GetWorkpaper(binderID, workpaperInstanceID).RejectChanges(elementId));
        }

        public void AcceptAllChanges(string binderID, string workPaperInstanceID)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).AcceptAllChanges());
        }

        public void RejectAllChanges(string binderID, string workPaperInstanceID)
        {
            Do(() => GetWorkpaper(binderID, workPaperInstanceID).RejectAllChanges());
        }

        public bool ValidateBeforeAcceptOrRejectCustomization(int flag, string binderID, string workPaperInstanceID, int changeIndex, string elementID)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderID, workPaperInstanceID);
                // Workpaper-level checks use changeIndex, and table-level checks use elementID.
                switch ((CustomizationValidationFlag)flag)
                {
                    case CustomizationValidationFlag.WorkpaperAccept: return workpaper.CanAcceptChanges(changeIndex);
                    case CustomizationValidationFlag.WorkpaperReject: return workpaper.CanRejectChanges(changeIndex);
                    case CustomizationValidationFlag.WorkpaperAcceptAll: return workpaper.CanAcceptAllChanges();
                    case CustomizationValidationFlag.WorkpaperRejectAll: return workpaper.CanRejectAllChanges();
                    case CustomizationValidationFlag.TableAccept: return workpaper.CanAcceptChanges(elementID);
                    case CustomizationValidationFlag.TableReject: return workpaper.CanRejectChanges(elementID);
                }
                // Any flag value outside 1-6 answers false.
                return false;
            });
        }

        public bool IsRFSummaryExists(string binderID, string workPaperInstanceID)
        {
            return Get(() =>
            {
                RollforwardSummary summary = GetWorkpaper(binderID, workPaperInstanceID).RFSummary;
                // A workpaper with no roll-forward summary answers false.
                return summary != null && summary.IsCustomizationExists();
            });
        }

        public byte[] GetRFSummary(string binderID, string workPaperInstanceID)
        {
            return Get(() => Compress(GetWorkpaper(binderID, workPaperInstanceID).RFSummary.Serialize()));
        }
        #endregion

        #region risks
        public string GetNewRiskID(string binderId)
        {
            // New risks are numbered as the title extensions (120, 150) number the risks they add.
            return Get(() => Guid.NewGuid().ToString());
        }

        public void RefreshRisk(string binderId, string titleID, string workPaperInstanceID, string riskDetailXML)
        {
            // The title's extension must implement IKnowledgeCoachTitleExtension1, or the cast
            // throws InvalidCastException. GetAllMajorProgramDetails has the same requirement.
            Do(() => ((IKnowledgeCoachTitleExtension1)GetBinder(binderId).GetTitleExtensionObject(titleID)).RefreshRisk(riskDetailXML));
        }

        public void RefreshRiskDetail(string binderId, string titleID, string workPaperInstanceID, string riskDetailXML)
        {
            Do(() =>
            {
                RiskDetail risk = new RiskDetail();
                risk.Deserialize(riskDetailXML, true);
                GetRiskExtension(binderId, titleID).RefreshRisk(risk);
            });
        }

        public string IsRiskLinkedInProgramSteps(string binderId, string titleID, string workPaperInstanceID, string tableId, string riskId)
        {
            return Get(() => GetRiskExtension(binderId, titleID).IsRiskLinkedInProgramSteps(riskId));
        }

        public bool IsDuplicateRiskName(string binderId, string titleID, string riskId, string riskName)
        {
            return Get(() => GetRiskExtension(binderId, titleID).IsDuplicateRiskName(riskId, riskName));
        }

        public string GetRiskDetail(string titleId, string binderId, string workPaperInstanceID, string tableId, string rowId)
        {
            return Get(() =>
            {
                IRiskDetails risk = GetRiskExtension(binderId, titleId).GetRiskDetail(rowId);
                return risk == null ? string.Empty : risk.Serialize();
            });
        }

        public void DeleteRisk(string binderId, string titleID, string workPaperInstanceID, string tableId, string rowId)
        {
            Do(() => GetRiskExtension(binderId, titleID).DeleteRisk(rowId));
        }

        public bool IsDefaultRisk(string binderID, string titleID, string riskId)
        {
            return Get(() => GetRiskExtension(binderID, titleID).IsDefaultRisk(riskId));
        }

        public byte[] GetCollectedRisk(string binderID, string titleID)
        {
            return Get(() => Compress(GetRiskExtension(binderID, titleID).GetCollectedRisk().Serialize()));
        }

        public byte[] GetCollectedRiskDetails(string binderID)
        {
            return Get(() =>
            {
                CollectedRiskDetailList risks = new CollectedRiskDetailList();
                // Titles are upper-cased and de-duplicated, so two workpapers of title "abc" and
                // "ABC" add that title's risks once.
                foreach (string titleID in GetBinder(binderID).WorkpaperDataStores.Select(workpaper => workpaper.TitleID.ToUpper()).Distinct())
                {
                    IKnowledgeCoachTitleRiskExtension extension = GetRiskExtension(binderID, titleID);
                    // Titles with no risk extension are skipped, as are titles whose collected
                    // risks are not a CollectedRiskDetailList.
                    if (extension != null && extension.GetCollectedRisk() is CollectedRiskDetailList titleRisks)
                    {
                        risks.AddRange(titleRisks);
                    }
                }
                return Compress(risks.Serialize());
            });
        }

        public string GetWorkpapersForLinkedRiskInProgramStep(string binderId, string titleID, string riskName)
        {
            return Get(() => string.Join(",", GetBinder(binderId).GetWorkpapersForLinkedRiskInProgramStep(titleID, riskName)));
        }

        public string GetAllMajorProgramDetails(string binderID, string titleID)
        {
            return Get(() => ((IKnowledgeCoachTitleExtension1)GetBinder(binderID).GetTitleExtensionObject(titleID)).GetMajorProgramList());
        }
        #endregion

        #region audit areas, program steps and data bindings
        public string GetAllAppendedAuditArea(string binderID, string workPaperInstanceID)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderID, workPaperInstanceID);
                // Uses the workpaper's own major container list, so the workpaper must have
                // DataBindingInfo. GetAllAppendedAuditArea2 takes the key directly instead.
                return GetBinder(binderID).GetAllAppendedAuditArea(workpaper.DataBindingInfo.MajorContainerList, workpaper.TitleID).Serialize();
            });
        }

        public string GetAllAppendedAuditArea2(string binderID, string titleID, string majorContainerListKey)
        {
            return Get(() => GetBinder(binderID).GetAllAppendedAuditArea(majorContainerListKey, titleID).Serialize());
        }

        public void AppendAuditArea(string binderID, string workpaperInstanceID, string tableID, string rowID, string cellID, string strAuditAreaXML, string strDeletedAuditAreaXML)
        {
            Do(() =>
            {
                AuditAreaDataList auditAreas = new AuditAreaDataList();
                auditAreas.DeSerialize(strAuditAreaXML);
                AuditAreaDataList deletedAuditAreas = new AuditAreaDataList();
                // The deleted list is optional. Null or empty leaves it as an empty list.
                if (!string.IsNullOrEmpty(strDeletedAuditAreaXML))
                {
                    deletedAuditAreas.DeSerialize(strDeletedAuditAreaXML);
                }
                GetBinder(binderID).UpdateAuditAreaListObjectCollection(auditAreas, deletedAuditAreas);
            });
        }

        public void DeleteAuditArea(string binderID, string workpaperInstanceID, string strAuditAreaXML)
        {
            Do(() =>
            {
                AuditAreaDataList deletedAuditAreas = new AuditAreaDataList();
                deletedAuditAreas.DeSerialize(strAuditAreaXML);
                // Null for the added areas: this call only deletes.
                GetBinder(binderID).UpdateAuditAreaListObjectCollection(null, deletedAuditAreas);
            });
        }

        public bool IsAnySpecificRiskAssociated(string binderID, string majorContainerList, string titleID, string auditAreaKey)
        {
            return Get(() =>
            {
                BinderDataStore binder = GetBinder(binderID);
                IObjectCollection collection = binder.GetCollection(titleID, majorContainerList, binder.GetAuditAreaSpecificObjectCollectionKey(titleID));
                // An object matches on either its Key or its Identifier. A missing collection
                // answers false.
                return collection != null && collection.ObjectList.Cast<IObject>().Any(objectData => objectData.Key.IsStringEqual(auditAreaKey) || objectData.Identifier.IsStringEqual(auditAreaKey));
            });
        }

        private IKnowledgeCoachTitleExtension2 GetProgramStepExtension(string binderId, string workpaperInstanceID)
        {
            // The extension is chosen by the workpaper's title and must implement
            // IKnowledgeCoachTitleExtension2.
            return (IKnowledgeCoachTitleExtension2)GetBinder(binderId).GetTitleExtensionObject(GetWorkpaper(binderId, workpaperInstanceID).TitleID);
        }

        public bool IsAnyProgramStepAddedToWorkpaper(string binderId, string workpaperInstanceID)
        {
            return Get(() =>
            {
                string programSteps = GetProgramStepExtension(binderId, workpaperInstanceID).GetProgramStepDetails(workpaperInstanceID);
                // True only when the details hold at least one programstep element at any depth.
                // Null or empty details answer false, and malformed XML throws.
                return !string.IsNullOrEmpty(programSteps) && XElement.Parse(programSteps).Descendants("programstep").Any();
            });
        }

        public string GetProgramStepID(string binderId, string wpInstanceID, string rowGuid)
        {
            return Get(() => GetBinder(binderId).GetProgramStepID(wpInstanceID, rowGuid));
        }

        public byte[] GetPaneProgramSteps(string binderId, string workPaperInstanceID, bool bIsRefresh)
        {
            return Get(() => Compress(GetProgramStepExtension(binderId, workPaperInstanceID).GetProgramStepDetails(workPaperInstanceID)));
        }

        public void UpdateProgramStepPaneData(string binderId, string workPaperInstanceID, byte[] strAuditProgramXML)
        {
            // The program-step XML arrives compressed and is decompressed before it is handed on.
            Do(() => GetProgramStepExtension(binderId, workPaperInstanceID).SetProgramStepDetails(workPaperInstanceID, CompressionHelper.Decompress<string>(strAuditProgramXML)));
        }

        public bool CheckProgramSteps(string binderId, string workPaperInstanceID, byte[] byteProgramStepXML, string rowId)
        {
            // A null payload reaches CheckProgramSteps as null rather than being decompressed.
            return Get(() => GetBinder(binderId).CheckProgramSteps(workPaperInstanceID, byteProgramStepXML == null ? null : CompressionHelper.Decompress<string>(byteProgramStepXML), rowId));
        }

        public void InsertAllCustomProgramSteps(string binderId, string wpInstanceID, byte[] byteCustomProgramStepXML)
        {
            Do(() => ((IKnowledgeCoachTitleExtension6)GetBinder(binderId).GetTitleExtensionObject(GetWorkpaper(binderId, wpInstanceID).TitleID))
                .InsertAllCustomProgramSteps(wpInstanceID, CompressionHelper.Decompress<string>(byteCustomProgramStepXML)));
        }

        public byte[] GetAllCustomProgramSteps(string binderId, string wpInstanceID)
        {
            return Get(() =>
            {
                XElement steps = ((IKnowledgeCoachTitleExtension6)GetBinder(binderId).GetTitleExtensionObject(GetWorkpaper(binderId, wpInstanceID).TitleID)).GetAllCustomProgramSteps(wpInstanceID);
                // A null result is sent as an empty string.
                return Compress(steps == null ? string.Empty : steps.ToString());
            });
        }

        public byte[] GetDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag)
        {
            return Get(() => Compress(GetBinder(binderID).GetBindingInfoList(majorContainerListKey, titleID, workpaperRefTag).Serialize()));
        }

        public byte[] GetMajorContainerListDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag)
        {
            return Get(() => Compress(GetBinder(binderID).GetMajorContainerBindingInfoList(titleID, workpaperRefTag, majorContainerListKey).Serialize()));
        }

        public byte[] GetEntities(string binderID, string titleID)
        {
            return Get(() => Compress(GetBinder(binderID).GetEntities(titleID).Serialize()));
        }

        public void UpdateEntities(string binderID, string titleID, string wpDataBindingInfoListXml)
        {
            Do(() =>
            {
                WorkpaperDataBindingInfoList bindings = new WorkpaperDataBindingInfoList();
                bindings.Deserialize(wpDataBindingInfoListXml);
                GetBinder(binderID).UpdateEntities(titleID, bindings);
            });
        }

        public string GetMatachedContainerInfo(string titleID, string binderId, string majorContainerListKey, string bindingKey, string bindingName, string wpRefTag)
        {
            return Get(() =>
            {
                DataBindingInfoForUI binding = GetBinder(binderId).GetBindingInfoList(majorContainerListKey, titleID, wpRefTag).GetBindingInfoById(bindingKey);
                // Empty when no binding has that key.
                return binding == null ? string.Empty : binding.Serialize();
            });
        }
        #endregion

        #region object collections
        public string GetSerializeObjectCollection(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey)
        {
            return Get(() =>
            {
                BinderDataStore binder = GetBinder(binderId);
                IObjectCollection collection = binder.GetObjectCollection(majorContainerListKey, titleID, containerListKey, containerKey, collectionKey);
                // The root is always returned, and it stays empty when the collection is not
                // found.
                XElement root = new XElement("root");
                if (collection != null)
                {
                    // A store built over the binder only to reuse its serializer.
                    new BinderWorkpaperDataStore(binder).SerializeCollection(root, collection, true);
                }
                return root.ToString();
            });
        }

        private IObject FindObject(BinderDataStore binder, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern)
        {
            // "key:value,key:value" searches by content; anything else is an object key.
            return objectKeyOrSearchPattern.Contains(":")
                ? binder.GetObjectBasedOnContent(majorContainerListKey, titleID, containerListKey, containerKey, collectionKey, objectKeyOrSearchPattern)
                : binder.GetObject(majorContainerListKey, titleID, containerListKey, containerKey, collectionKey, objectKeyOrSearchPattern);
        }

        public string GetSerializeObject(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern)
        {
            return Get(() =>
            {
                BinderDataStore binder = GetBinder(binderId);
                IObject objectData = FindObject(binder, titleID, majorContainerListKey, containerListKey, containerKey, collectionKey, objectKeyOrSearchPattern);
                // The "oc" element carries the collection key even when no object is found; it is
                // then left empty.
                XElement root = new XElement("oc", new XAttribute("k", collectionKey));
                if (objectData != null)
                {
                    new BinderWorkpaperDataStore(binder).SerializeObject(objectData, root);
                }
                return root.ToString();
            });
        }

        public string GetSerializeObjectProperty(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern, string propertyKey)
        {
            return Get(() =>
            {
                IObject objectData = FindObject(GetBinder(binderId), titleID, majorContainerListKey, containerListKey, containerKey, collectionKey, objectKeyOrSearchPattern);
                IObjectProperty property = objectData == null ? null : objectData.SearchCellsBasedOnKey(propertyKey);
                // Empty when either the object or the property is missing.
                return property == null ? string.Empty : property.Value;
            });
        }

        public string GetRowIDFromTableBasedOnObjectCollectionKey(string binderId, string titleID, string wpRefTag, string tableID, string collectionKey, string objectKeyOrIndex)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetBinder(binderId).WorkpaperDataStores.GetWorkpaperByReferenceTag(titleID, wpRefTag) as BinderWorkpaperDataStore;
                WorkpaperTable table = workpaper == null ? null : workpaper.WorkpaperElementList.OfType<WorkpaperTable>().FirstOrDefault(element => element.ElementId.IsStringEqual(tableID));
                if (table != null)
                {
                    int index;
                    // An integer is a zero-based position among the rows bound to the collection;
                    // anything else is an object key. A key made only of digits is therefore
                    // always treated as a position.
                    bool byIndex = int.TryParse(objectKeyOrIndex, out index);
                    int position = 0;
                    foreach (RowContainer row in table.Rows)
                    {
                        IObject objectData = table.GetBindedObject(row.Id);
                        // Unbound rows and rows bound to another collection are skipped and do not
                        // advance the position.
                        if (objectData == null || !objectData.MainObjectCollection.Key.IsStringEqual(collectionKey))
                        {
                            continue;
                        }
                        // Example: rows bound to A(x), B(y), A(z) with collection A and "1" return
                        // z's row; the comparison happens before the increment. The result is
                        // empty when no row qualifies.
                        if (byIndex ? position++ == index : objectData.Key.IsStringEqual(objectKeyOrIndex))
                        {
                            return row.Id;
                        }
                    }
                }
                return string.Empty;
            });
        }
        #endregion

        #region workpaper references
        public void UpdateWorkpaperReference(string binderID, string workPaperInstanceId, string workpaperRefDetailXML)
        {
            Do(() =>
            {
                WorkpaperReferenceDetailList references = new WorkpaperReferenceDetailList();
                references.Deserialize(workpaperRefDetailXML);
                GetWorkpaper(binderID, workPaperInstanceId).WorkpaperReferenceDetails.AddWpRefDetialList(references);
            });
        }

        /// <summary>Keeps only the references whose IDs are in the "|"-separated list (the reference bookmarks still in the document).</summary>
        public void CleanUpWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefIDs)
        {
            Do(() =>
            {
                // Empty entries are dropped, so "r1||r2" keeps r1 and r2. A null or empty list
                // removes every reference. IDs are compared case-sensitively.
                HashSet<string> kept = new HashSet<string>((workpaperRefIDs ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
                // Removes every reference whose ID is not in the kept set.
                GetWorkpaper(binderID, workPaperInstanceID).WorkpaperReferenceDetails.RemoveAll(reference => !kept.Contains(reference.ReferenceID));
            });
        }

        public string GetWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefID)
        {
            return Get(() =>
            {
                WorkpaperReferenceDetail reference = GetWorkpaper(binderID, workPaperInstanceID).WorkpaperReferenceDetails[workpaperRefID];
                // Empty when no reference has that ID.
                return reference == null ? string.Empty : reference.Serialize();
            });
        }
        #endregion

        #region drill down
        public string GetDrillDownDetail(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string strTokenID)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderId, workPaperInstanceID);
                CellData cell = workpaper.GetWorkPaperCellData(tableID, rowID, cellID);
                CellDataToken token = cell == null || cell.CellDataTokens == null ? null : cell.CellDataTokens.Find(t => t.Id.IsStringEqual(strTokenID));
                // A token is found only when the cell exists, so the template check below can
                // dereference cell.
                if (token == null || cell.CellTemplate == null)
                {
                    return string.Empty;
                }
                // Data that is not an IObjectProperty is passed on as null.
                CelldataTokenResponse response = GetBinder(binderId).GetDrillDownInfo(cell.Data as IObjectProperty, token, cell.CellTemplate.DrillDownType, cell.CellTemplate.IsDrillFromSource);
                return response == null ? string.Empty : response.Serialize();
            });
        }
        #endregion

        #region unit test hooks
        public byte[] GetWorkpaperDataForUnitTest(string binderId, string wpInstanceID)
        {
            return Get(() => Compress(GetWorkpaper(binderId, wpInstanceID).GetWorkpaperDataForUnitTest().ToString()));
        }

        public byte[] GetWorkpaperElementDataForUnitTest(string binderId, string wpInstanceID, string elementID)
        {
            return Get(() => Compress(GetWorkpaper(binderId, wpInstanceID).GetWorkpaperElementDataForUnitTest(elementID).ToString()));
        }

        public void SetWorkpaperOpenStateForUnitTest(string binderId, string wpInstanceID)
        {
            Do(() => GetWorkpaper(binderId, wpInstanceID).RenderState = WorkpaperRenderState.AlreadyOpen);
        }

        public bool SetExtraPropertiesForUnitTest(string binderID, string wpInstanceID, string tableID, string propertyName)
        {
            return Get(() =>
            {
                BinderWorkpaperDataStore workpaper = GetWorkpaper(binderID, wpInstanceID);
                bool isTable = workpaper.WorkpaperElementList.OfType<WorkpaperTable>().Any(element => element.ElementId.IsStringEqual(tableID));
                // The property is set only on a table element. The return value tells the caller
                // whether it was applied.
                if (isTable)
                {
                    workpaper.SetExtraProperty(tableID, new List<string> { propertyName });
                }
                return isTable;
            });
        }
        #endregion
    }

    /// <summary>
    /// Which check ValidateBeforeAcceptOrRejectCustomization makes (008 names it RFCheckValidateCmd, declared nowhere):
    /// 1-4 are the numbers 013's roll-forward summary passes; no caller numbers the per-element checks, so 5 and 6 are
    /// chosen here (they collide with no other).
    /// </summary>
    internal enum CustomizationValidationFlag
    {
        WorkpaperAccept = 1,
        WorkpaperReject = 2,
        WorkpaperAcceptAll = 3,
        WorkpaperRejectAll = 4,
        TableAccept = 5,
        TableReject = 6
    }
}
