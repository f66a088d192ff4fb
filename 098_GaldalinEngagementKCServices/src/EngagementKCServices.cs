/*
 * Exposes binder and workpaper operations to outside callers through two paths. The first creates
 * a new COM automation object (GaldalinEngagement.AutoApp) from a fixed CLSID on each call. The
 * second reads and writes the engagement databases directly, through the DBAccessMgr base class,
 * BL.Context and DataContext. Callers identify a binder by its KC binder GUID, which a
 * KnowledgeCoachDataModel lookup maps to the internal binder GUID (Bid) and its file room GUID
 * (LfrGuid). The Guid-based methods set the static DataContext.SingletonSqlComputerName and
 * SingletonIsCentral before their work and clear them in finally, so calls that overlap on
 * different threads share that state. Obsolete string overloads parse or look up their arguments
 * and forward to the Guid-based overloads.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Binder.Workpaper;
using Galdalin.Engagement.BL.Features.Refresh;
using Galdalin.Engagement.BL.Features.Refresh.Requests;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.DataAccess;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace Galdalin.Engagement.KCServices
{
    /// <summary>
    /// Inherits DBAccessMgr, so base calls such as GetWorkpapersInBinder, IsBinderFinalized and
    /// ConnectToDB run on this instance. Some methods also create a separate DBAccessMgr for server
    /// and profile properties.
    /// </summary>
    public class EngagementKCServices : DBAccessMgr, IBinderFunctionsForKC, IWorkpaperReferenceEngine
    {
        /// <summary>
        /// Returns the context string from the COM object's CreateKCWorkpaper, with braces removed.
        /// </summary>
        public string CreateWorkpaper(string binderID, string workpaperDefinitionID, string titleID)
        {
            using (var functionTimer = new FunctionTimer($"binderID={binderID}, workpaperDefinitionID='{workpaperDefinitionID}', titleID={titleID}"))
            {
                try
                {
                    // Type.GetTypeFromCLSID returns a type even when the class is not registered,
                    // so a missing registration only shows up as a COMException from
                    // CreateInstance, which is logged and rethrown.
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);
                    // The binder ID is mapped through the data-model lookup and formatted with
                    // "B", which encloses the hyphenated 32 hex digits in braces. This braced form
                    // is what every COM call in this class receives.
                    var wmBinderguid = GetWMBinderGuid(binderID).ToString("B");
                    var contextInfo = autoapp.CreateKCWorkpaper(wmBinderguid, workpaperDefinitionID, titleID);
                    // Removes every '{' and '}' anywhere in the returned string. For example,
                    // "{AB12-...}" becomes "AB12-...".
                    return contextInfo.Replace("{", "").Replace("}", "");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public bool DeleteWorkpaper(string binderID, string workpaperID)
        {
            using (var functionTimer = new FunctionTimer($"binderID={binderID}, workpaperID='{workpaperID}'"))
            {
                try
                {
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);
                    var wmBinderguid = GetWMBinderGuid(binderID).ToString("B");
                    // new Guid accepts the ID with or without braces and the result is reformatted
                    // with braces. An unparseable ID throws FormatException, which is logged and
                    // rethrown.
                    var _workpaperID = new Guid(workpaperID).ToString("B");
                    return autoapp.DeleteWorkpaper(wmBinderguid, _workpaperID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns true only when the COM object maps the ID to a non-empty binder GUID and
        /// OpenBinder2 returns without throwing.
        /// </summary>
        public bool OpenWMBinder(string binderId)
        {
            using (var funcTimer = new FunctionTimer($"binderID={binderId}"))
            {
                try
                {
                    var ServerType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var AutoApp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(ServerType);
                    if (AutoApp != null)
                    {
                        // Here the KC-to-internal mapping comes from the COM object itself, not
                        // from the data-model lookup the other methods use.
                        var wMBinderGuid = AutoApp.GetWMBinderGuidFromKCGuid(binderId);
                        if (!string.IsNullOrEmpty(wMBinderGuid))
                        {
                            AutoApp.OpenBinder2(wMBinderGuid);
                            return true;
                        }
                    }
                    // Reached when the COM instance is null or the mapping returns null or empty.
                    // In that case nothing is opened.
                    return false;

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Mirrors OpenWMBinder but calls CloseBinder. It returns false without closing anything
        /// when the mapping yields no GUID.
        /// </summary>
        public bool CloseWMBinder(string binderId)
        {
            using (var funcTimer = new FunctionTimer($"binderID={binderId}"))
            {
                try
                {
                    var ServerType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var AutoApp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(ServerType);
                    if (AutoApp != null)
                    {
                        var wMBinderGuid = AutoApp.GetWMBinderGuidFromKCGuid(binderId);
                        if (!string.IsNullOrEmpty(wMBinderGuid))
                        {
                            AutoApp.CloseBinder(wMBinderGuid);
                            return true;
                        }
                    }
                    return false;

                }
                catch (Exception ex)
                {
                        GaldalinTrace.WriteException(ex);
                        throw;
                }
            }
        }

        /// <summary>
        /// Returns the COM method's boolean result unchanged.
        /// </summary>
        public bool CreateWorkpaperForAssociation(string binderID, string titleID)
        {
            using (var functionTimer = new FunctionTimer($"binderID={binderID}, titleID={titleID}"))
            {
                try
                {
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);
                    var wmBinderguid = GetWMBinderGuid(binderID).ToString("B");
                    return autoapp.CreateKCWorkpaperForAssoc(wmBinderguid, titleID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Resolves the internal binder GUID through this instance's lookup, then opens the
        /// workpaper through a fresh DBAccessMgr. The workpaper ID must parse as a Guid, otherwise
        /// FormatException is logged and rethrown.
        /// </summary>
        public void OpenWorkpaper(string binderID, string workPaperInstanceID)
        {
            using (var funcTimer = new FunctionTimer($"binderID={binderID}, workPaperInstanceID={workPaperInstanceID}"))
            {
                try
                {
                    var dbMgr = new DBAccessMgr();
                    var wmBinderGuid = this.GetWMBinderGuid(binderID);

                    dbMgr.OpenWorkPaper(wmBinderGuid, new Guid(workPaperInstanceID));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        [Obsolete("Use string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid)")]
        public string GetAllWorkpaperInfo(string binderID)
        {
            using (var funcTimer = new FunctionTimer($"binderID={binderID}"))
            {
                try
                {
                    var dbMgr = new DBAccessMgr();
                    // The server name comes from the DBAccessMgr LocalDBServer property rather
                    // than the registry.
                    var machineName = dbMgr.LocalDBServer;
                    var currentBinderGuid = this.GetWMBinderGuid(binderID);
                    // The current profile GUID is passed into the fileroomGuid parameter of the
                    // Guid-based overload.
                    var staffguid = dbMgr.CurrentProfileGuid;

                    return GetAllWorkpaperInfoWithNoAutoApp(machineName, staffguid, currentBinderGuid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        [Obsolete("Use string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid)")]
        public string GetAllWorkpaperInfo(string binderPath, string currentUserID)
        {
            using (var funcTimer = new FunctionTimer($"binderPath={binderPath}"))
            {
                try
                {
                    // Reads the server name from the registry and falls back to the machine name.
                    var machineName = this.GetDBServerFromRegistry();
                    // Looks up the user's file room. An empty result, meaning no row for that
                    // staff ID, makes new Guid throw FormatException.
                    var staffguid = new Guid(this.GetLFRByStaffGuid(currentUserID, machineName));
                    Guid binderguid = Guid.Empty;
                    string xmlResult = string.Empty;
                    //Get the Binder guid of the binder
                    base.GetBinderGuidFromDocPath(binderPath, ref binderguid, out xmlResult);
                    //Then get the Workpaperinfo
                    return this.GetAllWorkpaperInfoWithNoAutoApp(machineName, staffguid, binderguid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        [Obsolete("Use string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid)")]
        public string GetAllWorkpaperInfoWithNoAutoApp(string binderPath, string currentUserId, string machineName)
        {
            using (var funcTimer = new FunctionTimer($"binderPath={binderPath} - currentUserId={currentUserId} - machineName={machineName}"))
            {
                try
                {
                    // A separate DBAccessMgr supplies the defaults when either argument is null or
                    // empty.
                    var dbMgr = new DBAccessMgr();

                    if(string.IsNullOrEmpty(currentUserId))
                    {
                        // A null or empty user ID falls back to the current user's GUID and is
                        // traced.
                        currentUserId = dbMgr.CurrentUserGuid.ToString();
                        GaldalinTrace.WriteLine($"currentUserId={currentUserId}");
                    }

                    // A null or empty machine name falls back to LocalDBServer and is traced.
                    if (string.IsNullOrEmpty(machineName))
                    {
                        machineName = dbMgr.LocalDBServer;
                        GaldalinTrace.WriteLine($"machineName={machineName}");
                    }

                    var staffguid = new Guid(this.GetLFRByStaffGuid(currentUserId, machineName));
                    Guid binderguid = Guid.Empty;
                    string xmlResult = string.Empty;
                    //Get the Binder guid of the binder
                    base.GetBinderGuidFromDocPath(binderPath, ref binderguid, out xmlResult);
                    //Then get the Workpaperinfo
                    return this.GetAllWorkpaperInfoWithNoAutoApp(machineName, staffguid, binderguid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds an XML document of the binder's workpapers, with staff GUIDs replaced by names.
        /// It returns an empty string when the workpaper query reports failure. A successful query
        /// with no rows yields only the empty root element.
        /// </summary>
        public string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid fileroomGuid, Guid binderGuid)
        {
            using (var funcTimer = new FunctionTimer(string.Format("Machine Name:{0} Fileroom Guid:{1} Binder Guid:{2}", machineName, fileroomGuid, binderGuid)))
            {
                try
                {
                    var dbMgr = new DBAccessMgr();
                    string xmlResult = string.Empty;
                    DataSet staffList = new DataSet();
                    // Loads the staff assigned to the binder from the LocalAdmin database.
                    // AddXmlNode resolves names from this table.
                    dbMgr.GetStaffAssignedToBinder(machineName, DBAccessMgr.AdminDBType.LocalAdmin, binderGuid, ref staffList, out xmlResult);

                    // Makes staffguid the primary key so that DataRowCollection.Find can look up
                    // staff by GUID in AddXmlNode. Find throws MissingPrimaryKeyException on a
                    // table without a key.
                    DataColumn column = staffList.Tables[0].Columns["staffguid"];
                    DataColumn[] columns = new DataColumn[1];
                    columns[0] = column;
                    staffList.Tables[0].PrimaryKey = columns;

                    DataSet workpaperList = new DataSet();
                    // The workpaper rows come from the base-class query scoped to this file room
                    // and binder. Its boolean result decides between XML and an empty string.
                    if (base.GetWorkpapersInBinder(machineName, binderGuid, fileroomGuid, false, ref workpaperList, out xmlResult))
                    {
                        // Initialize the XML Document
                        XmlDocument workpapersXml = new XmlDocument();
                        XmlElement binderWPElement = null;
                        // Creates the single "binderworkpaper" root. Every "wpdetail" element is
                        // then appended under that root.
                        this.InitializeXML(ref workpapersXml, ref binderWPElement);
                        foreach (DataRow row in workpaperList.Tables[0].Rows)
                        {
                            //Add the Node for each workpaper to the XML Doc
                            this.AddXmlNode(ref workpapersXml, ref binderWPElement, row, staffList);
                        }
                        // For example, two rows produce a binderworkpaper root holding two
                        // wpdetail children.
                        xmlResult = workpapersXml.OuterXml;
                    }
                    else xmlResult = string.Empty;

                    return xmlResult;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps a KC binder GUID to its file room and internal binder GUID, then builds the same
        /// XML as the three-GUID overload.
        /// </summary>
        public string GetAllWorkpaperInfoWithNoAutoApp(string machineName, Guid kcBinderGuid)
        {
            using (var funcTimer = new FunctionTimer($"Machine Name:{machineName} KC Binder Guid:{kcBinderGuid}"))
            {
                try
                {
                    // The singletons are set before the lookup, which opens DataContext.Instance.
                    DataContext.SingletonSqlComputerName = machineName;
                    DataContext.SingletonIsCentral = false;

                    var KnowledgeCoachDataModel = GetKnowledgeCoachDataModel(kcBinderGuid);

                    // An unknown KC binder returns an empty string instead of throwing.
                    if (KnowledgeCoachDataModel == null) return string.Empty;

                    var fileroomGuid = KnowledgeCoachDataModel.LfrGuid;
                    var binderGuid = KnowledgeCoachDataModel.Bid;

                    // The forwarded call does not touch the DataContext singletons. This method's
                    // finally clears them once the XML is built.
                    return GetAllWorkpaperInfoWithNoAutoApp(machineName, fileroomGuid, binderGuid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                finally
                {
                    // Resetting in finally also clears the singletons after an exception, so the
                    // next caller does not inherit this machine name.
                    DataContext.SingletonIsCentral = false;
                    DataContext.SingletonSqlComputerName = null;
                }
            }
        }

        /// <summary>
        /// Only times the call and returns an empty string, whatever binderID holds.
        /// </summary>
        public string GetAllWorkpaperInfoWithNoIndex(string binderID)
        {
            using (var funcTimer = new FunctionTimer($"binderID={binderID}"))
            {
                return string.Empty;
            }
        }

        [Obsolete("Use bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        public bool GetCurrentEditorRights(string binderID, string workPaperInstanceID)
        {
            using (var funcTimer = new FunctionTimer($"workPaperInstanceID={workPaperInstanceID}"))
            {
                try
                {
                    // Resolves the file room and internal binder. A null model causes a
                    // NullReferenceException when its fields are read below, which is logged and
                    // rethrown.
                    var KnowledgeCoachDataModel = GetKnowledgeCoachDataModel(binderID);

                    // Wraps the ID in braces only when it neither starts with '{' nor ends with
                    // '}'. "AB12" becomes "{AB12}", while "{AB12" stays unchanged. An empty ID
                    // throws IndexOutOfRangeException.
                    if (workPaperInstanceID[0] != '{' && workPaperInstanceID[workPaperInstanceID.Length - 1] != '}')
                        workPaperInstanceID = "{" + workPaperInstanceID + "}";

                    using (var context = BL.Context.Instance)
                    {
                        // The null-conditional on GetBinder turns a missing binder into a null
                        // workpaper, so the method returns false.
                        var workpaper = context
                            .GetBinder((FileRoomGuid)KnowledgeCoachDataModel.LfrGuid, (BinderGuid)KnowledgeCoachDataModel.Bid)
                            ?.GetWorkpaper((WorkpaperGuid)workPaperInstanceID);

                        if (workpaper == null) return false;

                        // The caller holds editor rights when the workpaper is checked out by the
                        // binder's own file room. CheckedOutByFileRoom is dereferenced without a
                        // null check here.
                        return workpaper.CheckedOutByFileRoom.FileRoomGuid == KnowledgeCoachDataModel.LfrGuid;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        [Obsolete("Use bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        public bool GetCurrentEditorRights(string currentUserId, string workPaperInstanceId, string kcBinderId, string binderPath)
        {
            // Uses the registry server name, or the machine name when that registry value is
            // empty, for the five-argument overload.
            var machineName = this.GetDBServerFromRegistry();

            return GetCurrentEditorRights(currentUserId, workPaperInstanceId, kcBinderId, binderPath, machineName);
        }

        [Obsolete("Use bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        public bool GetCurrentEditorRights(string currentUserId, string workPaperInstanceId, string kcBinderId, string binderPath, string machineName)
        {
            using (var funcTimer = new FunctionTimer($"workPaperInstanceID={workPaperInstanceId}"))
            {
                // Both IDs must parse as Guids. This overload has no try block, so a
                // FormatException propagates without being traced here.
                var kcBinderGuid = new Guid(kcBinderId);
                var workpaperGuid = new Guid(workPaperInstanceId);

                return GetCurrentEditorRights(machineName, kcBinderGuid, workpaperGuid);
            }
        }

        /// <summary>
        /// Returns true when the workpaper exists in the binder and is checked out by the given
        /// file room. A missing workpaper or one not checked out yields false.
        /// </summary>
        public bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)
        {
            using (var funcTimer = new FunctionTimer($"MachineName:{machineName} Fileroom Guid:{fileroomGuid} Binder Guid:{binderGuid} Workpaper Guid: {workpaperGuid}"))
            {
                try
                {
                    // Points DataContext at the local server, not the central one, before
                    // BL.Context.Instance is opened.
                    DataContext.SingletonIsCentral = false;
                    DataContext.SingletonSqlComputerName = machineName;

                    // The context is disposed when the using block ends, before the finally block
                    // clears the singletons.
                    using (var context = BL.Context.Instance)
                    {
                        var workpaper = context
                            .GetBinder((FileRoomGuid)fileroomGuid, (BinderGuid)binderGuid).Workpapers.FirstOrDefault(w => w.WorkpaperGuid == workpaperGuid);

                        if (workpaper == null) return false;

                        // When nothing has it checked out, the null-conditional yields null, which
                        // never equals a Guid, so the result is false.
                        return workpaper.CheckedOutByFileRoom?.FileRoomGuid == fileroomGuid;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                finally
                {
                    DataContext.SingletonIsCentral = false;
                    DataContext.SingletonSqlComputerName = null;
                }
            }
        }

        /// <summary>
        /// Resolves the KC binder to its file room and internal binder, then delegates to the
        /// four-GUID check. An unknown KC binder returns false.
        /// </summary>
        public bool GetCurrentEditorRights(string machineName, Guid kcBinderGuid, Guid workpaperGuid)
        {
            using (var funcTimer = new FunctionTimer($"MachineName:{machineName} KC Binder Guid:{kcBinderGuid} Workpaper Guid: {workpaperGuid}"))
            {
                try
                {
                    DataContext.SingletonSqlComputerName = machineName;
                    DataContext.SingletonIsCentral = false;

                    var KnowledgeCoachDataModel = GetKnowledgeCoachDataModel(kcBinderGuid);

                    if (KnowledgeCoachDataModel == null) return false;

                    var fileroomGuid = KnowledgeCoachDataModel.LfrGuid;
                    var binderGuid = KnowledgeCoachDataModel.Bid;

                    // The inner call's finally clears the singletons before this method returns.
                    // Nothing after this call may rely on them.
                    return GetCurrentEditorRights(machineName, fileroomGuid, binderGuid, workpaperGuid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                finally
                {
                    DataContext.SingletonIsCentral = false;
                    DataContext.SingletonSqlComputerName = null;
                }
            }
        }

        /// <summary>
        /// Stores a new roll-forward setting for one workpaper, then sends a properties refresh
        /// request for it. Both go through the same context's request sink.
        /// </summary>
        public void UpdateWorkpaperRollForwardSettings(
            string machineName,
            Guid staffGuid,
            Guid fileRoomGuid,
            Guid binderGuid,
            Guid workpaperGuid,
            int rollforward)
        {
            try
            {
                // Rejects integers that are not defined RollForward members. The
                // ArgumentException's message is the parameter name "rollforward".
                if (!Enum.IsDefined(typeof(RollForward), rollforward))
                    throw new ArgumentException(nameof(rollforward));

                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = machineName;

                using (var context = BL.Context.Instance)
                {
                    // The update is handled first so that the refresh request that follows is
                    // issued after the stored setting has changed. The staff GUID is recorded as
                    // ModifiedBy.
                    context.RequestSink.Handle(new UpdateWorkpaperRollForwardSettingsRequest
                    {
                        FileRoomGuid = fileRoomGuid,
                        BinderGuid = binderGuid,
                        WorkpaperGuid = workpaperGuid,
                        ModifiedBy = staffGuid,
                        RollForward = (RollForward)rollforward,
                        ReplaceInRollForwardWithFile = string.Empty
                    });

                    // The refresh request carries the machine name, unlike the update request,
                    // which relies on the DataContext singletons set above.
                    IRefreshRequest refreshRequest = new UpdateWorkpaperPropertiesRefreshRequest
                    {
                        MachineName = machineName,
                        FileRoomGuid = fileRoomGuid,
                        BinderGuid = binderGuid,
                        WorkpaperGuid = workpaperGuid
                    };
                    context.RequestSink.Handle(refreshRequest);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = null;
            }
        }

        /// <summary>
        /// Same update-then-refresh sequence as UpdateWorkpaperRollForwardSettings, for the
        /// modified date. The DateTime is passed through without validation.
        /// </summary>
        public void UpdateWorkpaperModifiedDate(
            string machineName,
            Guid staffGuid,
            Guid fileRoomGuid,
            Guid binderGuid,
            Guid workpaperGuid,
            DateTime modifiedDate)
        {
            try
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = machineName;

                using (var context = BL.Context.Instance)
                {
                    context.RequestSink.Handle(new UpdateWorkpaperModifiedDateRequest
                    {
                        FileRoomGuid = fileRoomGuid,
                        BinderGuid = binderGuid,
                        WorkpaperGuid = workpaperGuid,
                        ModifiedDate = modifiedDate,
                        ModifiedBy = staffGuid
                    });

                    IRefreshRequest refreshRequest = new UpdateWorkpaperPropertiesRefreshRequest
                    {
                        MachineName = machineName,
                        FileRoomGuid = fileRoomGuid,
                        BinderGuid = binderGuid,
                        WorkpaperGuid = workpaperGuid
                    };
                    context.RequestSink.Handle(refreshRequest);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = null;
            }
        }

        public void SendWorkpaperToIncompatibleFolder(string binderID, string workPaperInstanceID)
        {
            using (var funcTimer = new FunctionTimer($"workPaperInstanceID={workPaperInstanceID}"))
            {
                try
                {
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);
                    var wmBinderguid = GetWMBinderGuid(binderID).ToString("B");

                    // The workpaper ID is passed to the COM method exactly as supplied. Unlike
                    // DeleteWorkpaper, it is not parsed or given braces.
                    autoapp.SendToIncompatibleWorkpapers(wmBinderguid, workPaperInstanceID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public string GetLocalDBServer()
        {
            using (var functionTimer = new FunctionTimer(5))
            {
                try
                {
                    var dbMgr = new DBAccessMgr();
                    // The server name comes from a fresh DBAccessMgr's LocalDBServer property.
                    // GetDBServerFromRegistry reads the registry instead.
                    return dbMgr.LocalDBServer;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public bool IsBinderFinalized(string kcBinderGuid)
        {
            using (var funcTimer = new FunctionTimer($"kcBinderGuid={kcBinderGuid}"))
            {
                try
                {
                    // Maps the KC binder GUID string to the internal binder GUID. An unknown
                    // binder fails here with an exception that is logged and rethrown.
                    var wmBinderguid = GetWMBinderGuid(kcBinderGuid);
                    // Calls the base-class Guid overload explicitly, which avoids recursing into
                    // this string overload.
                    return base.IsBinderFinalized(wmBinderguid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public void RefreshDiagnosticsInBinder(string kcBinderGuid)
        {
            using (var funcTimer = new FunctionTimer($"kcBinderGuid={kcBinderGuid}"))
            {
                try
                {
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);
                    var wmBinderguid = GetWMBinderGuid(kcBinderGuid).ToString("B");

                    autoapp.RefreshDiagnosticsInBinder(wmBinderguid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike most methods here, this one swallows exceptions.
        /// </summary>
        public bool GetUserAppOptions(string keyUserAppOptions)
        {
            using (var funcTimer = new FunctionTimer())
            {
                try
                {
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    GaldalinEngagement.AutoApp autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);
                    return autoapp.GetUserAppOptions(keyUserAppOptions);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // Reached only after an exception was logged, so a failed COM call reads as the
                // option being set to true.
                return true;
            }
        }

        [Obsolete("Use bool IsWorkpaperExist(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        public bool IsWorkpaperExist(string currentUserId, string workPaperInstanceId, string kcBinderId, string binderPath)
        {
            // Resolves the server from the registry, or the machine name when that value is empty,
            // then forwards to the five-argument overload.
            var machineName = this.GetDBServerFromRegistry();

            return IsWorkpaperExist(currentUserId, workPaperInstanceId, kcBinderId, binderPath, machineName);
        }

        [Obsolete("Use bool IsWorkpaperExist(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        public bool IsWorkpaperExist(string currentUserId, string workPaperInstanceId, string kcBinderId, string binderPath, string machineName)
        {
            using (var funcTimer = new FunctionTimer($"workPaperInstanceID={workPaperInstanceId}"))
            {
                // Parse failures throw FormatException before any tracing, because this overload
                // has no try block.
                var kcBinderGuid = new Guid(kcBinderId);
                var workpaperGuid = new Guid(workPaperInstanceId);

                return IsWorkpaperExist(machineName, kcBinderGuid, workpaperGuid);

            }
        }

        /// <summary>
        /// Checks only existence in the binder's workpaper collection and says nothing about
        /// checkout state. Unlike the neighbouring methods, it runs without a FunctionTimer.
        /// </summary>
        public bool IsWorkpaperExist(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)
        {
            try
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = machineName;

                using (var context = BL.Context.Instance)
                {
                    // Uses a linear FirstOrDefault search over the binder's Workpapers, matching
                    // on WorkpaperGuid.
                    var workpaper = context
                        .GetBinder((FileRoomGuid)fileroomGuid, (BinderGuid)binderGuid)
                        .Workpapers.FirstOrDefault(w => w.WorkpaperGuid == workpaperGuid);

                    return workpaper != null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = null;
            }
        }

        public bool IsWorkpaperExist(string machineName, Guid kcBinderGuid, Guid workpaperGuid)
        {
            try
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = machineName;

                // The singletons are set first so that the lookup reads the requested server. The
                // inner overload sets them again and clears them in its finally.
                var KnowledgeCoachDataModel = GetKnowledgeCoachDataModel(kcBinderGuid);

                // An unknown KC binder returns false instead of throwing.
                if (KnowledgeCoachDataModel == null) return false;

                var fileroomGuid = KnowledgeCoachDataModel.LfrGuid;
                var binderGuid = KnowledgeCoachDataModel.Bid;

                return IsWorkpaperExist(machineName, fileroomGuid, binderGuid, workpaperGuid);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = null;
            }

        }

        /// <summary>
        /// Returns the COM object's string for the tab. Any failure, including an unknown binder in
        /// the mapping step, is logged and yields an empty string.
        /// </summary>
        public string GetWorkpapersInTab(string kcBinderGuid, string tabGuid)
        {
            using (var functionTimer = new FunctionTimer())
            {
                try
                {
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);
                    var wmBinderGuid = this.GetWMBinderGuid(kcBinderGuid);

                    return autoapp.GetWorkpapersInTab(wmBinderGuid.ToString("B"), tabGuid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        public string GetWorkpaperCEAndSignOffInfo(string kcBinderGuid, string workpaperGuid)
        {
            using (var functionTimer = new FunctionTimer())
            {
                try
                {
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);

                    // Wraps the ID in braces without parsing it. For example, "AB12-..." becomes
                    // "{AB12-...}", and the inner text is passed on in whatever format the caller
                    // used.
                    var wpID = "{" + workpaperGuid + "}";

                    var wmBinderGuid = this.GetWMBinderGuid(kcBinderGuid);

                    return autoapp.GetWorkpaperCEAndSignOffInfo(wmBinderGuid.ToString("B"), wpID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // An empty string also results when the COM object or the mapping throws.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the COM object's tab and workpaper listing for the binder, or an empty string
        /// after a logged exception.
        /// </summary>
        public string GetTabAndWorkpaperInBinder(string kcBinderGuid)
        {
            using (var functionTimer = new FunctionTimer())
            {
                try
                {
                    var autoappType = Type.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"));
                    var autoapp = (GaldalinEngagement.AutoApp)Activator.CreateInstance(autoappType);

                    var wmBinderGuid = this.GetWMBinderGuid(kcBinderGuid);

                    return autoapp.GetTabAndWorkpaperInBinder(wmBinderGuid.ToString("B"));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts the Guid to its default hyphenated string and goes through the string overload,
        /// so both overloads share one lookup path.
        /// </summary>
        private Guid GetWMBinderGuid(Guid kcBinderGuid)
        {
            return this.GetWMBinderGuid(kcBinderGuid.ToString());
        }

        private Guid GetWMBinderGuid(string kcBinderGuid)
        {
            try
            {
                // Returns Bid, the internal binder GUID. An unknown KC binder gives a null model
                // and a NullReferenceException, which is logged and rethrown.
                return GetKnowledgeCoachDataModel(kcBinderGuid).Bid;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Looks up the data model for a KC binder GUID. Both the string and Guid arguments in this
        /// class reach this method through KnowledgeCoachBinderGuid.
        /// </summary>
        private KnowledgeCoachDataModel GetKnowledgeCoachDataModel(KnowledgeCoachBinderGuid kcBinderGuid)
        {
            // The context obtained here is disposed when the lookup finishes. The query receives a
            // factory that asks DataContext.Instance again when it needs a context.
            using (var context = DataContext.Instance)
            {
                IKnowledgeCoachDataQueries queries = new KnowledgeCoachDataQueries(() => DataContext.Instance);
                // Converts the value through EntityGuid and string, then parses it back into a
                // Guid and a KnowledgeCoachBinderGuid before querying. An unparseable string
                // throws FormatException.
                return queries.Get((KnowledgeCoachBinderGuid)new Guid((string)(EntityGuid)kcBinderGuid));
            }
        }

        /// <summary>
        /// Creates the "binderworkpaper" root element, appends it, and hands it back through the
        /// ref parameter so that AddXmlNode can append under it. Because an XML document allows one
        /// root, calling it twice on the same document throws InvalidOperationException.
        /// </summary>
        bool InitializeXML(ref XmlDocument workpapersXml, ref XmlElement binderWPElement)
        {
            try
            {
                binderWPElement = workpapersXml.CreateElement("binderworkpaper");
                workpapersXml.AppendChild(binderWPElement);
                return true;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Appends one "wpdetail" element for a workpaper row. Name attributes are filled only when
        /// the matching staff GUID is found in the keyed staff table.
        /// </summary>
        bool AddXmlNode(ref XmlDocument workpapersXml, ref XmlElement binderWPElement, DataRow dataRow, DataSet staff)
        {
            bool blnStatus;
            try
            {
                XmlElement WPDetailElement = workpapersXml.CreateElement("wpdetail");
                WPDetailElement.SetAttribute("wpname", dataRow["name"].ToString());
                WPDetailElement.SetAttribute("wpindex", dataRow["indx"].ToString());
                // Upper-cases the instance ID text so that the attribute reads the same whatever
                // case the data layer returned.
                WPDetailElement.SetAttribute("wpinstanceid", dataRow["did"].ToString().ToUpper());
                WPDetailElement.SetAttribute("dtcreated", dataRow["dtcreated"].ToString());
                WPDetailElement.SetAttribute("modifiedtime", dataRow["dtmodified"].ToString());
                // Compares the row's file room with its checkout location. Equal GUIDs give "True"
                // and others "False", with bool.ToString capitalization. A DBNull in either column
                // makes the Guid cast throw InvalidCastException.
                WPDetailElement.SetAttribute("iscurrenteditor", ((Guid)dataRow["lfrguid"] == (Guid)dataRow["checkoutlocation"]).ToString());

                // With no staff DataSet, only the workpaper's own attributes are written.
                if (staff != null)
                {
                    // Find uses the staffguid primary key set by the caller. A checkout GUID with
                    // no assigned staff row leaves chkoutby off the element.
                    DataRow check = staff.Tables[0].Rows.Find(dataRow["checkoutby"]);
                    if (check != null)
                        WPDetailElement.SetAttribute("chkoutby", (check["lastname"].ToString() + ", " + check["firstname"].ToString()));

                    DataRow modify = staff.Tables[0].Rows.Find(dataRow["modifiedby"]);
                    if (modify != null)
                        WPDetailElement.SetAttribute("modifiedby", (modify["lastname"].ToString() + ", " + modify["firstname"].ToString()));

                    DataRow assign = staff.Tables[0].Rows.Find(dataRow["assignto"]);
                    if (assign != null)
                        WPDetailElement.SetAttribute("staffguid", (assign["lastname"].ToString() + ", " + assign["firstname"].ToString()));
                }
                binderWPElement.AppendChild(WPDetailElement);
                blnStatus = true;
            }
            catch (Exception ex) { throw ex; }
            // Returns true whenever the node was appended. Any failure leaves the method by
            // throwing instead.
            return blnStatus;
        }

        /// <summary>
        /// Reads the LocalDBServer registry value under RegKeys.HKLM_WM and falls back to
        /// Environment.MachineName when the value is missing or empty.
        /// </summary>
        private string GetDBServerFromRegistry()
        {
            using (var functionTimer = new FunctionTimer(5))
            {
                string LocalDBServer = string.Empty;

                try
                {

                    // GetStringSafely is given string.Empty as its default, so the check below can
                    // tell when no value was read.
                    LocalDBServer = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "LocalDBServer", string.Empty);

                    if (LocalDBServer == string.Empty)
                    {
                        GaldalinTrace.WriteLine("Getting local machine name");
                        LocalDBServer = System.Environment.MachineName;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                return LocalDBServer;
            }

        }

        /// <summary>
        /// Returns the lfrguid text from the first row that dbo.USP_LFRSelByStaffID returns for the
        /// staff GUID, or an empty string when there are no rows. Callers pass the result to new
        /// Guid.
        /// </summary>
        private string GetLFRByStaffGuid(string currentUserId, string machineName)
        {
            using (var functionTimer = new FunctionTimer(5))
            {
                string ErrorMsg = string.Empty;
                try
                {
                    SqlConnection dbConn = new SqlConnection();
                    // The using block disposes the connection when the query finishes or throws.
                    // That includes the early return from inside the reader block.
                    using (dbConn)
                    {
                        // Opens the connection through the base class against the database type
                        // named by the enum member's name, "LocalAdmin".
                        this.ConnectToDB(machineName, DBAccessMgr.AdminDBType.LocalAdmin.ToString(), ref dbConn, out ErrorMsg);
                        // The user ID must parse as a Guid. This parse happens after the
                        // connection is opened, so a bad ID throws FormatException with the
                        // connection already open. The using block still disposes it.
                        var loginGuid = new Guid(currentUserId);

                        using (SqlCommand sqlComm = new SqlCommand("dbo.USP_LFRSelByStaffID", dbConn))
                        {
                            sqlComm.CommandType = CommandType.StoredProcedure;
                            sqlComm.Parameters.Add("@Staffguid", SqlDbType.UniqueIdentifier).Value = loginGuid;
                            using (SqlDataReader dr = sqlComm.ExecuteReader())
                            {
                                // Loading the reader into a DataTable consumes the result set so
                                // that the first row's column can be read by name.
                                var dt = new DataTable("LFR");
                                dt.Load(dr);
                                string LFRGuid = string.Empty;
                                // With several matching rows, only the first one's file room is
                                // used.
                                if (dt.Rows.Count > 0)
                                {
                                    LFRGuid = dt.Rows[0]["lfrguid"].ToString();
                                }

                                return LFRGuid;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
