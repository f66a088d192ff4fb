/*
 * Reads and writes binder and workpaper records kept in SQL Server, where each binder's data sits
 * in a bin database whose name is looked up in an admin database. Most public methods first call
 * GetBinDatabaseConnectionString, then open either a LINQ to SQL data context or a plain
 * SqlConnection on that database, run one stored procedure or query, and dispose it. Every
 * connection string is assembled by GetConnectionString from a machine name, a database name and a
 * per-machine password. Many methods trace an exception and return an empty, null, false or
 * default value instead of rethrowing. RepairRisk runs its own LINQ pass and then calls
 * RepairEmptyRiskNewDB and RepairEmptyRiskSAForNewDB, which fill empty RiskID values inside the
 * stored workpaper XML. The only per-instance state is a compiled query cached by
 * UpdateWorkpaperTitleID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using System.Data.SqlClient;
using Galdalin.CommonLibrary;
using System.IO;
using System.Data.Linq;
using System.Data;
using System.Linq.Expressions;
using System.Xml;


namespace Galdalin.KnowledgeCoach.DAL
{
    /// <summary>
    /// Implements IPersistentBinderDataStore over the admin and bin databases. No connection is
    /// held between calls: each method builds its own connection string and context, so one
    /// instance can serve different binders one after another.
    /// </summary>
    public class DBBinderDataStore : IPersistentBinderDataStore
    {
        /// <summary>
        /// Compiled LINQ to SQL query that selects workpapers by binder guid and workpaper guid. It
        /// is null until UpdateWorkpaperTitleID first runs, which compiles it and stores it here;
        /// later calls on the same instance reuse it with whatever data context they pass in, so
        /// the expression is translated once per instance rather than once per call.
        /// </summary>
        private Func<Galdalin_KnowlegeCoach_KCBinADODataContext, Guid?, Guid?, IQueryable<Workpaper>> compiledQuery;

        /// <summary>
        /// Creates the binder through the admin database, because no bin database is known for it
        /// yet. The procedure receives the binder guid and Guid.Empty and fills a database name
        /// through ref, which this method does not read afterwards. Exceptions are traced and
        /// swallowed, so callers get no signal that creation failed.
        /// </summary>
        public void SaveBinderData(Guid? binderGuid)
        {
            try
            {
                string adminConnectionString = this.GetAdminConnectionString();
                Galdalin_KnowlegeCoach_KCAdminADODataContext dataObj = new Galdalin_KnowlegeCoach_KCAdminADODataContext(adminConnectionString);

                string strDatabaseName = string.Empty;
                dataObj.USP_KC_Admin_CreateBinderInAdminAndBin(binderGuid, Guid.Empty, ref strDatabaseName);
                dataObj.Dispose();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Deletes the binder through the admin database procedure. The connection string is
        /// checked for emptiness before the context is created; any exception from the call is
        /// traced and not rethrown.
        /// </summary>
        public void DeleteBinderData(Guid? binderGuid)
        {
            try
            {
                string adminConnectionString = this.GetAdminConnectionString();
                if (string.IsNullOrEmpty(adminConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCAdminADODataContext dataObj = new Galdalin_KnowlegeCoach_KCAdminADODataContext(adminConnectionString);
                    dataObj.USP_KC_Admin_BinDeleteBinder(binderGuid);
                    dataObj.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Hands the whole workpaper XML to the bin database's save procedure in one call. When the
        /// binder has no known bin database the method returns without saving and without an error.
        /// Unlike most writers here it rethrows after tracing, so a failed save reaches the caller.
        /// </summary>
        public void SaveWorkpaperData(Guid? binderGuid, XElement workpaperData, bool wpHasCERights)
        {
            try
            {

                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    dataObj.USP_KC_Bin_SaveBinderData(workpaperData);
                    dataObj.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                // A bare throw keeps the original stack trace of the exception that was just
                // traced.
                throw;
            }
        }

        /// <summary>
        /// Removes one workpaper through the bin procedure, which receives both the binder guid and
        /// the workpaper guid; errors are traced and swallowed. DeleteWorkpaperDataFromOtherTables
        /// clears the content tables with separate SQL statements.
        /// </summary>
        public void DeleteWorkpaperData(Guid? binderGuid, Guid? workpaperGuid)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    dataObj.USP_KC_Bin_DeleteWorkpaper(binderGuid, workpaperGuid);
                    dataObj.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Returns the binder's full data XML. Three outcomes: the procedure's XML when the bin
        /// database is found, null when it is not, and a rethrown exception after tracing on any
        /// failure, so callers must handle both null and exceptions.
        /// </summary>
        public XElement GetBinderData(Guid? binderGuid)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    // Raises the command timeout to 120 seconds for this retrieval only;
                    // GetBinderDataInFile calls the same procedure with the context's default
                    // timeout.
                    dbContext.CommandTimeout = 120;
                    // Seeded with an empty data element and passed by ref so the generated context
                    // method can replace it with the procedure's output; whatever it holds after
                    // the call is returned as is.
                    XElement retVal = new XElement(XName.Get("data"));
                    dbContext.USP_KC_Bin_RetrieveBinderData(binderGuid, ref retVal);

                    dbContext.Dispose();
                    return retVal;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw exception;
            }
            // Reached only when no bin database name was found for the binder.
            return null;
        }

        /// <summary>
        /// Same retrieval as GetBinderData, but the XML is saved to a new randomly named file under
        /// the user's temp folder and the file path is returned. An empty string comes back when
        /// the bin database is unknown or any step throws. Nothing here deletes the file, so
        /// cleanup is the caller's job.
        /// </summary>
        public string GetBinderDataInFile(Guid? binderGuid)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                // Path.GetRandomFileName only produces a name; no file or folder is created until
                // retVal.Save writes to this path, so the result is the path of the file itself.
                string exeDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    XElement retVal = new XElement(XName.Get("data"));
                    dbContext.USP_KC_Bin_RetrieveBinderData(binderGuid, ref retVal);

                    // If retVal comes back null nothing is written, yet the path is still
                    // returned, so a caller must check that the file exists before opening it.
                    if (retVal != null)
                    {
                        retVal.Save(exeDir);
                    }

                    dbContext.Dispose();
                    return exeDir;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return string.Empty;
        }

        /// <summary>
        /// Getting Other information for the workpaper.
        /// </summary>
        /// <returns></returns>
        public string GetWorkpaperOtherInformation(Guid? binderGuid, Guid? workPaperGuid)
        {
            // Fetches the workpaper's other-info text through a ref string of the bin procedure.
            // Returns that text, or an empty string both when the bin database is unknown and when
            // an exception is traced, so empty does not tell missing data from failure.
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    string strOtherinfo = string.Empty;
                    dbContext.USP_KC_Bin_GetWorkpaperOtherInfo(binderGuid, workPaperGuid, ref strOtherinfo);

                    dbContext.Dispose();
                    return strOtherinfo;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns one workpaper's data XML from the procedure, or null when the bin database is
        /// unknown or an exception was traced; unlike GetBinderData it never rethrows.
        /// </summary>
        public XElement GetWorkpaperData(Guid? binderGuid, Guid? workPaperGuid)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    XElement retVal = new XElement(XName.Get("data"));
                    dbContext.USP_KC_Bin_RetrieveWorkpaperData(binderGuid, workPaperGuid, ref retVal);
                    dbContext.Dispose();
                    return retVal;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetWorkpaperOtherInformation for the diagnostics text: the procedure writes it
        /// into a ref string that starts empty, and empty is also returned on a missing bin
        /// database or a traced error.
        /// </summary>
        public string GetWorkpaperDiagnosticsInfo(Guid? binderGuid, Guid? workPaperGuid)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    string strDiagnosticsInfo = string.Empty;
                    dbContext.USP_KC_Bin_GetWorkpaperDiagnostics(binderGuid, workPaperGuid, ref strDiagnosticsInfo);

                    dbContext.Dispose();
                    return strDiagnosticsInfo;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return string.Empty;
        }
        /// <summary>
        /// Collects the title version ids of the binder's workpapers as upper-case strings. The
        /// list is created before the try, so callers always get a list: empty if the bin database
        /// is unknown, holding the entries read so far if enumeration fails midway. Entries are
        /// added per row with no de-duplication.
        /// </summary>
        public List<string> GetTitlesForBinder(Guid? binderGuid)
        {
            List<string> listTitles = new List<string>();
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    ISingleResult<USP_KC_Bin_WorkpaperSelTitleResult> result = dbContext.USP_KC_Bin_WorkpaperSelTitle(binderGuid);
                    if (result != null)
                    {
                        foreach (USP_KC_Bin_WorkpaperSelTitleResult item in result)
                        {
                            // The guid text is lower-case hex, so a title id 1a2b... is stored as
                            // 1A2B...; callers comparing against these entries need upper-case
                            // input.
                            listTitles.Add(item.TitleVersionID.ToString().Trim().ToUpper());
                        }
                    }

                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return listTitles;
        }

        /// <summary>
        /// Only the source binder's bin database is resolved; the copy procedure runs there with
        /// both guids, so whatever it does for the target binder happens from inside the source's
        /// bin database. Errors are traced and swallowed.
        /// </summary>
        public void CopyBinder(Guid? sourceBinderGuid, Guid? targetBinderGuid)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(sourceBinderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    dataObj.USP_KC_Bin_CopyBinder(sourceBinderGuid, targetBinderGuid);

                    dataObj.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Convenience overload with the local database server and IsCFR false.
        /// GetAdminConnectionString(dataSource, IsCFR) still picks the central admin database when
        /// CommonFunctions.UseCFR is set, so false here does not force the local admin database.
        /// </summary>
        public BaseWorkpaperDefinitionList GetWorkpapersForBinder(Guid? binderGuid)
        {
            return GetWorkpapersForBinder(CommonFunctions.GetLocalDBServerPath(), binderGuid, false);
        }

        /// <summary>
        /// Builds one BaseWorkpaperDefinition per row returned by the selection procedure, decoding
        /// most binding details from the pipe-separated AssociationName. dataSourceName and bCFR
        /// pick both the admin database used for the lookup and the server of the bin database. The
        /// list exists before the try, so on an exception the caller receives the definitions built
        /// up to that row rather than an empty list or null.
        /// </summary>
        public BaseWorkpaperDefinitionList GetWorkpapersForBinder(string dataSourceName, Guid? binderGuid, bool bCFR)
        {
            BaseWorkpaperDefinitionList collWorkpaperDefnCollList = new BaseWorkpaperDefinitionList();
            BaseWorkpaperDefinition workpaperDef = null;

            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(dataSourceName, binderGuid, bCFR);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    ISingleResult<USP_KC_Bin_WorkpaperSelByKCBinderGuidResult> result = dataObj.USP_KC_Bin_WorkpaperSelByKCBinderGuid(binderGuid);

                    if (result != null)
                    {
                        foreach (USP_KC_Bin_WorkpaperSelByKCBinderGuidResult workPaper in result)
                        {
                            workpaperDef = new BaseWorkpaperDefinition();
                            workpaperDef.InstanceID = workPaper.WorkpaperGuid;
                            workpaperDef.ReferenceTag = workPaper.WorkpaperDefinitionID.ToString();
                            workpaperDef.DataBindingInfo.DataBindingTypeID = Convert.ToInt32(workPaper.AssociationTypeID);

                            // AssociationName is split on '|' and read by position: 1 binding key,
                            // 2 customized flag, 3 used flag, 4 binding name, 5 render type, 6
                            // major container list, 7 old title id, 8 level-2 key; slot 0 is not
                            // read. A slot past the array end gets a default. Example:
                            // "X|K1|True|False|Main|2" has six parts, giving key K1, customized
                            // true, used false, name Main, render type 2, container
                            // PRIMARYMAJORCONTAINERLIST and empty old title and level-2 key.
                            string[] sArrayName = workPaper.AssociationName.Split('|');
                            workpaperDef.DataBindingInfo.DataBindingKey = sArrayName.Length > 1 ? sArrayName[1] : string.Empty;
                            // Convert.ToBoolean accepts only "True" or "False" in any letter case;
                            // any other text throws, which ends the whole loop in the catch below.
                            workpaperDef.IsCustomized = (sArrayName.Length > 2) ? Convert.ToBoolean(sArrayName[2]) : false;
                            workpaperDef.IsUsed = (sArrayName.Length > 3) ? Convert.ToBoolean(sArrayName[3]) : false;
                            workpaperDef.BindingName = (sArrayName.Length > 4) ? sArrayName[4] : string.Empty;
                            // The slot is parsed as Int16 and cast to the enum; a number with no
                            // matching member still casts, and a missing slot gives 0.
                            workpaperDef.WorkpaperRenderType = (WorkpaperRenderType)((sArrayName.Length > 5) ? Convert.ToInt16(sArrayName[5]) : 0);

                            // PRIMARYMAJORCONTAINERLIST is the default when slot 6 is absent;
                            // UpdateWorkpaperTitleID writes the same literal when it extends a
                            // six-part name.
                            workpaperDef.DataBindingInfo.MajorContainerList = (sArrayName.Length > 6) ? sArrayName[6] : "PRIMARYMAJORCONTAINERLIST"; ;

                            workpaperDef.OldTitleID = (sArrayName.Length > 7) ? sArrayName[7] : string.Empty;
                            workpaperDef.Level2AssociationKey = (sArrayName.Length > 8) ? sArrayName[8] : string.Empty;
                            workpaperDef.TitleID = workPaper.TitleVersionID.ToString();

                            // Only the char 'T' counts as set; 'F' or any other value reads as
                            // false. UpdateNotificationDataChange writes the caller's char
                            // straight into this column.
                            workpaperDef.NotificationDataChangeFlg = (workPaper.NotificationDataChangeFlg == 'T') ? true : false;
                            workpaperDef.RFSettings.ReadFromBit(workPaper.RollForwardSettings);
                            workpaperDef.CopyPasteSettings.ReadFromBit(workPaper.CopyPasteSettings);
                            workpaperDef.UpdateWorkpaperSettings.ReadFromBit(workPaper.UpdateWorkpaperSettings);
                            // The state number is read through its string form with 0 as the
                            // fallback passed to GetIntSafely, then cast to WorkpaperState.
                            workpaperDef.State = (WorkpaperState)CommonFunctions.GetIntSafely(workPaper.WorkpaperState.ToString(), 0);

                            // Deserialize is called on the list, so a list must exist first; this
                            // creates one when the new definition does not already hold it.
                            if (workpaperDef.WorkpaperReferenceDetails == null)
                            {
                                workpaperDef.WorkpaperReferenceDetails = new WorkpaperReferenceDetailList();
                            }
                            workpaperDef.WorkpaperReferenceDetails.Deserialize(workPaper.WorkpaperReferencesInfo);

                            collWorkpaperDefnCollList.Add(workpaperDef);
                        }

                        // Disposes the procedure result once enumeration finishes, before the
                        // context itself is disposed below.
                        result.Dispose();
                    }

                    dataObj.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return collWorkpaperDefnCollList;
        }

        /// <summary>
        /// Runs the same selection procedure as GetWorkpapersForBinder but keeps only each row's
        /// WorkpaperGuid, in procedure order. Returns an empty list for an unknown bin database and
        /// a partial list if an exception interrupts the loop.
        /// </summary>
        public List<Guid> GetWorkpaperInstanceIDsForBinder(Guid? binderGuid)
        {
            List<Guid> listWorkpaperGuids = new List<Guid>();

            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    ISingleResult<USP_KC_Bin_WorkpaperSelByKCBinderGuidResult> result = dataObj.USP_KC_Bin_WorkpaperSelByKCBinderGuid(binderGuid);

                    if (result != null)
                    {
                        foreach (USP_KC_Bin_WorkpaperSelByKCBinderGuidResult workPaper in result)
                        {
                            listWorkpaperGuids.Add(workPaper.WorkpaperGuid);
                        }

                        result.Dispose();
                    }

                    dataObj.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return listWorkpaperGuids;
        }

        /// <summary>
        /// Answers true when the binder has at least one workpaper whose WorkpaperState is 1, 2 or
        /// 3, read by a direct COUNT query instead of a procedure. An unknown bin database yields
        /// false; any exception is traced and rethrown. The connection and command sit in using
        /// blocks, so both are released on every path.
        /// </summary>
        public bool IsRollforwardBinder(Guid? binderGuid)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString))
                    return false;

                using (SqlConnection con = new SqlConnection(binDatabaseConnectionString))
                {
                    con.Open();

                    using (SqlCommand cmd = con.CreateCommand())
                    {
                        cmd.CommandText = "Select count(KCBinderGuid) from BinderData.Workpaper where WorkpaperState in (1,2,3) and KCBinderGuid = @binderId";
                        // The guid is sent as text and SQL Server converts it for the comparison
                        // with KCBinderGuid; a null binderGuid formats as an empty string.
                        cmd.Parameters.AddWithValue("@binderId", binderGuid.ToString());
                        // COUNT always returns one row, so ExecuteScalar is not null here; the
                        // count is read through its string form with 0 as the fallback and
                        // compared with zero.
                        return CommonFunctions.GetIntSafely(cmd.ExecuteScalar().ToString(), 0) > 0;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }
        /// <summary>
        /// Maps each WorkpaperGuid of the binder to its TitleVersionID, both as strings straight
        /// from the reader. Every row is added; an exception is traced and the list built so far is
        /// returned, and an unknown bin database returns the empty list.
        /// </summary>
        public BaseKeyValuePairList GetWorkpaperTitleIDsForBinder(Guid? binderGuid)
        {
            BaseKeyValuePairList listWorkpaperTitleIDs = new BaseKeyValuePairList();
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            SqlDataReader sqldr = null;
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    sqlCon = new SqlConnection(binDatabaseConnectionString);

                    sqlCon.Open();
                    sqlCmd = sqlCon.CreateCommand();
                    sqlCmd.CommandText = "Select WorkpaperGuid, TitleVersionID from BinderData.Workpaper where KCBinderGuid = @binGuid";
                    sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid.ToString());
                    sqldr = sqlCmd.ExecuteReader();
                    while (sqldr.Read())
                    {
                        listWorkpaperTitleIDs.Add(sqldr[0].ToString(), sqldr[1].ToString());
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            finally
            {
                // Releases whatever was created: the connection is closed if open and disposed,
                // then the command, then the reader. Each is tested for null, since the try can
                // fail before any of them exists.
                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                    sqlCon = null;
                }

                if (sqlCmd != null)
                {
                    sqlCmd.Dispose();
                    sqlCmd = null;
                }

                if (sqldr != null)
                {
                    sqldr.Close();
                    sqldr.Dispose();
                }
            }
            return listWorkpaperTitleIDs;
        }

        /// <summary>
        /// Returns the single workpaper's definition decoded exactly as in GetWorkpapersForBinder,
        /// with the same AssociationName slot layout and defaults. Returns null when the bin
        /// database is unknown or any exception is traced.
        /// </summary>
        public BaseWorkpaperDefinition GetWorkpaper(Guid? binderGuid, Guid? workPaperGuid)
        {
            BaseWorkpaperDefinitionList collWorkpaperDefnCollList = new BaseWorkpaperDefinitionList();
            BaseWorkpaperDefinition workpaperDef = null;

            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    // First() throws InvalidOperationException when the procedure yields no row;
                    // that is caught below and the method returns null, so a missing workpaper and
                    // a failure look the same to the caller.
                    USP_KC_Bin_WorkpaperSelByKCWorkpaperGuidResult result = dataObj.USP_KC_Bin_WorkpaperSelByKCWorkpaperGuid(binderGuid, workPaperGuid).First();

                    if (result != null)
                    {

                        workpaperDef = new BaseWorkpaperDefinition();
                        workpaperDef.InstanceID = result.WorkpaperGuid;
                        workpaperDef.ReferenceTag = result.WorkpaperDefinitionID.ToString();
                        workpaperDef.DataBindingInfo.DataBindingTypeID = Convert.ToInt32(result.AssociationTypeID);

                        string[] sArrayName = result.AssociationName.Split('|');
                        workpaperDef.DataBindingInfo.DataBindingKey = sArrayName.Length > 1 ? sArrayName[1] : string.Empty;
                        workpaperDef.IsCustomized = (sArrayName.Length > 2) ? Convert.ToBoolean(sArrayName[2]) : false;
                        workpaperDef.IsUsed = (sArrayName.Length > 3) ? Convert.ToBoolean(sArrayName[3]) : false;
                        workpaperDef.BindingName = (sArrayName.Length > 4) ? sArrayName[4] : string.Empty;
                        workpaperDef.WorkpaperRenderType = (WorkpaperRenderType)((sArrayName.Length > 5) ? Convert.ToInt16(sArrayName[5]) : 0);
                        workpaperDef.DataBindingInfo.MajorContainerList = (sArrayName.Length > 6) ? sArrayName[6] : "PRIMARYMAJORCONTAINERLIST"; ;
                        workpaperDef.Level2AssociationKey = (sArrayName.Length > 8) ? sArrayName[8] : string.Empty;
                        workpaperDef.OldTitleID = (sArrayName.Length > 7) ? sArrayName[7] : string.Empty;
                        workpaperDef.TitleID = result.TitleVersionID.ToString();

                        workpaperDef.NotificationDataChangeFlg = (result.NotificationDataChangeFlg == 'T') ? true : false;
                        workpaperDef.RFSettings.ReadFromBit(result.RollForwardSettings);
                        workpaperDef.CopyPasteSettings.ReadFromBit(result.CopyPasteSettings);
                        workpaperDef.UpdateWorkpaperSettings.ReadFromBit(result.UpdateWorkpaperSettings);
                        workpaperDef.State = (WorkpaperState)CommonFunctions.GetIntSafely(result.WorkpaperState.ToString(), 0);

                        if (workpaperDef.WorkpaperReferenceDetails == null)
                        {
                            workpaperDef.WorkpaperReferenceDetails = new WorkpaperReferenceDetailList();
                        }
                        workpaperDef.WorkpaperReferenceDetails.Deserialize(result.WorkpaperReferencesInfo);
                    }

                    dataObj.Dispose();
                    return workpaperDef;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return null;
        }

        /// <summary>
        /// Looks up the KCWorkpaperGuid of a workpaper with a LINQ query on the Workpapers table
        /// instead of a procedure. Returns its string form, or an empty string when no row matches
        /// or an exception is traced. The using block disposes the context even when the query
        /// throws.
        /// </summary>
        public string GetKCWorkpaperGuid(Guid? binderGuid, Guid? workPaperGuid)
        {
            string workpaperGuid = string.Empty;

            try
            {
                using (Galdalin_KnowlegeCoach_KCBinADODataContext cntx = new Galdalin_KnowlegeCoach_KCBinADODataContext(this.GetBinDatabaseConnectionString(binderGuid)))
                {
                    IQueryable<Workpaper> wpObj = cntx.Workpapers.Where(wd => wd.KCBinderGuid == binderGuid && wd.WorkpaperGuid == workPaperGuid);

                    // Count() and First() each send their own query, so the row is read in two
                    // round trips; if First throws, the catch leaves the empty result.
                    if (wpObj.Count() > 0)
                        workpaperGuid = wpObj.First().KCWorkpaperGuid.ToString();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return workpaperGuid;
        }

        /// <summary>
        /// Copies one workpaper from the source binder's bin database inside a FunctionTimer block.
        /// The target binder and workpaper ids, association name, container char id and content
        /// type info go to the procedure unchanged, and isIndependentWorkpaper becomes 'T' or 'F'.
        /// Nothing happens when the source bin database is unknown; errors are traced and
        /// swallowed.
        /// </summary>
        public void CopyWorkpaperData(Guid? sourceBinderId, Guid? targertBinderId, Guid sourceWorkpaperId, Guid targetWorkpaperId, string targetworkpaperAssociationName, string targetWorkpaperContainerCharID, string targetWorkpaperContentTypeInfo, bool isIndependentWorkpaper)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    string binDatabaseConnectionString = GetBinDatabaseConnectionString(sourceBinderId);
                    if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                    {
                        Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                        dataObj.USP_KC_Bin_CopyWorkpaper(sourceBinderId, sourceWorkpaperId, targertBinderId, targetWorkpaperId, targetworkpaperAssociationName, targetWorkpaperContainerCharID, targetWorkpaperContentTypeInfo, (isIndependentWorkpaper) ? 'T' : 'F');
                        dataObj.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
            }
        }

        /// <summary>
        /// Writes only the roll-forward settings of one workpaper through the shared update
        /// procedure; errors are traced and swallowed.
        /// </summary>
        public void UpdateRFSettings(Guid? binderGuid, Guid? wpInstanceId, int rfSettings, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    // USP_KC_Bin_WorkpaperUpd takes values in pairs, each followed by a 'T' or 'F'
                    // char. In order after the two guids the pairs are: a guid, a number,
                    // association name, reference tag, notification flag, state, roll-forward,
                    // copy-paste, update-workpaper settings, reference info, diagnostics, other
                    // info; the final char is 'T' only when wpHasCERights. Each single-field
                    // update method that calls it marks exactly one pair 'T'; here it is the
                    // roll-forward pair.
                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceId, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, rfSettings, changedFlag, 0, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);
                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Same shared update call with only the copy-paste pair marked 'T'; the roll-forward slot
        /// now carries 0 with 'F'.
        /// </summary>
        public void UpdateCopyPasteSettings(Guid? binderGuid, Guid? wpInstanceId, int copyPasteSettings, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceId, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, 0, unchangedFlag, copyPasteSettings, changedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);
                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Same shared update call with only the update-workpaper-settings pair marked 'T'.
        /// </summary>
        public void UpdateWorkpaperSettings(Guid? binderGuid, Guid? wpInstanceId, int updateWorkpaperSettings, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceId, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, updateWorkpaperSettings, changedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);
                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Sets the workpaper state through the shared update call, with only the state pair marked
        /// 'T'.
        /// </summary>
        public void UpdateWorkpaperState(Guid? binderGuid, Guid? wpInstanceId, WorkpaperState rfState, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    // The state travels as a single char: its integer value is formatted and the
                    // first character taken, so state 2 is sent as '2'. Only values 0 to 9 survive
                    // intact; 12 would be sent as '1' and -1 as '-'.
                    char stateFlag = ((int)rfState).ToString().ToCharArray()[0];
                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceId, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, unchangedFlag, unchangedFlag, stateFlag, changedFlag, 0, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);

                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Passes the caller's char unchanged as the notification value with its pair marked 'T';
        /// GetWorkpapersForBinder later reads only 'T' as true.
        /// </summary>
        public void UpdateNotificationDataChange(Guid? binderGuid, Guid? wpInstanceId, char notificationDataChangeFlag, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceId, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, notificationDataChangeFlag, changedFlag, unchangedFlag, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);

                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Changes a workpaper's title version id through a tracked LINQ to SQL entity, first
        /// recording the current id in slot 7 of AssociationName, the slot GetWorkpapersForBinder
        /// reads as OldTitleID. Both column changes go out in one SubmitChanges. A titleID that is
        /// not a valid guid throws before anything changes; all errors are traced and swallowed,
        /// and the context is disposed in the inner finally.
        /// </summary>
        public void UpdateWorkpaperTitleID(Guid? binderGuid, Guid? wpInstanceId, string titleID, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext cntx = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    try
                    {
                        // Parsed before the entity is touched, so a malformed id aborts the update
                        // with no partial change.
                        Guid titleId = new Guid(titleID);

                        // Compiled on the first call only and cached in the field for later calls
                        // on this instance.
                        if (compiledQuery == null)
                        {
                            Expression<Func<Galdalin_KnowlegeCoach_KCBinADODataContext, Guid?, Guid?, IQueryable<Workpaper>>> queryExpression =
                                (context, binderId, wpId) =>
                                    context.Workpapers.Where(wp => wp.KCBinderGuid == binderId && wp.WorkpaperGuid == wpId);

                            compiledQuery = CompiledQuery.Compile(queryExpression);
                        }

                        IQueryable<Workpaper> workpaperData = compiledQuery(cntx, binderGuid, wpInstanceId);

                        if (workpaperData != null)
                        {
                            // When no workpaper matches, FirstOrDefault gives null, the property
                            // access below throws, the outer catch traces it and nothing is
                            // submitted.
                            Workpaper kcworkpaper = workpaperData.FirstOrDefault();

                            if (kcworkpaper.AssociationName != null)
                            {
                                string newAssociationName = kcworkpaper.AssociationName;
                                string[] splittedAssociation = kcworkpaper.AssociationName.Split('|');
                                // The association name is rebuilt so slot 7 holds the title id
                                // being replaced. Nine or more parts: slot 7 is overwritten, e.g.
                                // "a|b|c|d|e|f|g|OLD|L2" becomes "a|b|c|d|e|f|g|CUR|L2" with CUR
                                // the current TitleVersionID. Eight parts: the last part, also
                                // slot 7, is overwritten. Seven parts: "|CUR" is appended. Six
                                // parts: "|PRIMARYMAJORCONTAINERLIST|CUR" is appended, filling
                                // slot 6 with its default. Fewer than six parts stay unchanged.
                                if (splittedAssociation.Length > 8)
                                {
                                    newAssociationName = string.Empty;
                                    splittedAssociation[7] = kcworkpaper.TitleVersionID.ToString();
                                    for (int i = 0; i < splittedAssociation.Length; i++)
                                    {
                                        newAssociationName += splittedAssociation[i] + "|";
                                    }
                                    // The loop leaves a trailing '|' that TrimEnd removes; TrimEnd
                                    // strips every trailing '|', so an empty last part is dropped
                                    // too, e.g. "...|CUR||" ends as "...|CUR".
                                    newAssociationName = newAssociationName.Trim();
                                    newAssociationName = newAssociationName.TrimEnd('|');
                                }
                                else if (splittedAssociation.Length > 7)
                                {
                                    newAssociationName = string.Empty;
                                    splittedAssociation[splittedAssociation.Length - 1] = kcworkpaper.TitleVersionID.ToString();
                                    for (int i = 0; i < splittedAssociation.Length; i++)
                                    {
                                        newAssociationName += splittedAssociation[i] + "|";
                                    }
                                    newAssociationName = newAssociationName.Trim();
                                    newAssociationName = newAssociationName.TrimEnd('|');
                                }
                                else if (splittedAssociation.Length > 6)
                                {
                                    newAssociationName += "|" + kcworkpaper.TitleVersionID.ToString();
                                }
                                else if (splittedAssociation.Length == 6)
                                {
                                    newAssociationName += "|PRIMARYMAJORCONTAINERLIST|" + kcworkpaper.TitleVersionID.ToString();
                                }
                                kcworkpaper.AssociationName = newAssociationName;
                            }
                            // Must come after the association name is rebuilt, because that step
                            // reads the old TitleVersionID from the entity before it is replaced.
                            kcworkpaper.TitleVersionID = titleId;

                            // LastUpdatedDtTm is stamped in UTC only when wpHasCERights is true;
                            // otherwise the column keeps its old value.
                            if (wpHasCERights == true)
                                kcworkpaper.LastUpdatedDtTm = System.DateTime.UtcNow;

                            // Sends the association name, title id and, if set, the timestamp in
                            // one update for the tracked entity.
                            cntx.SubmitChanges();
                        }
                    }
                    finally
                    {
                        if (cntx != null)
                            cntx.Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Writes the reference info text through the shared update call with only the
        /// reference-info pair marked 'T'.
        /// </summary>
        public void UpdateWorkpaperReferenceInfo(Guid? binderGuid, Guid? wpInstanceID, string wpReferenceInfo, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceID, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, wpReferenceInfo, changedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);

                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Writes the diagnostics text, the value read back by GetWorkpaperDiagnosticsInfo, with
        /// only the diagnostics pair marked 'T'.
        /// </summary>
        public void UpdateWorkpaperDiagnosticsInfo(Guid? binderGuid, Guid? wpInstanceID, string wpDiagnosticsInfo, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceID, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, wpDiagnosticsInfo, changedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);

                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Writes the raw AssociationName text with only the association pair marked 'T'; the
        /// caller must supply the pipe-separated layout that GetWorkpapersForBinder decodes.
        /// </summary>
        public void UpdateWorkpaperAssociationInfo(Guid? binderGuid, Guid? wpInstanceID, string wpAssociationInfo, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceID, Guid.Empty, unchangedFlag, 0, unchangedFlag, wpAssociationInfo, changedFlag, string.Empty, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);

                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Writes the other-info text, the value returned by GetWorkpaperOtherInformation, with
        /// only the other-info pair marked 'T'. Unlike its sibling update methods it rethrows after
        /// tracing.
        /// </summary>
        public void UpdateWorkpaperOtherInfo(Guid? binderGuid, Guid? wpInstanceID, string wpOtherInfo, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceID, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, wpOtherInfo, changedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);

                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }
        /// <summary>
        /// Writes a new reference tag through the shared update call with only the reference-tag
        /// pair marked 'T'.
        /// </summary>
        public void UpdateWorkpaperReferenceTag(Guid? binderGuid, Guid? wpInstanceID, string newReferenceTag, bool wpHasCERights)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    char changedFlag = 'T';
                    char unchangedFlag = 'F';

                    dbContext.USP_KC_Bin_WorkpaperUpd(binderGuid, wpInstanceID, Guid.Empty, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, newReferenceTag, changedFlag, unchangedFlag, unchangedFlag, unchangedFlag, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, 0, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, string.Empty, unchangedFlag, (wpHasCERights) ? changedFlag : unchangedFlag);

                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Sets the binder's primary title through USP_KC_Bin_BinderUpd. A null or empty
        /// primaryTitleID skips the call but still disposes the context; text that is not a guid
        /// makes new Guid throw, which is traced and swallowed.
        /// </summary>
        public void UpdatePrimaryTitleID(Guid? binderGuid, string primaryTitleID)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    if (string.IsNullOrEmpty(primaryTitleID) == false)
                        dataObj.USP_KC_Bin_BinderUpd(binderGuid, new Guid(primaryTitleID));

                    dataObj.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Returns true as soon as the existence procedure yields any row, without reading it;
        /// false when it yields none or when an exception is traced.
        /// </summary>
        public bool IsWorkpaperExists(Guid? binderGuid, Guid? wpInstanceID)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                ISingleResult<USP_KC_Bin_IsWorkpaperExistsResult> result = dbContext.USP_KC_Bin_IsWorkpaperExists(binderGuid, wpInstanceID);
                if (result != null)
                {
                    foreach (USP_KC_Bin_IsWorkpaperExistsResult item in result)
                    {
                        return true;
                    }
                }

                dbContext.Dispose();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return false;
        }
        /// <summary>
        /// Reads the binder's primary title version id into the out parameter inside a
        /// FunctionTimer labelled with the binder guid. primaryTitleID is set to empty before the
        /// try, so it is assigned on every path as C# requires for out parameters; empty means
        /// unknown bin database, no row or a traced error.
        /// </summary>
        public void GetBinderInfo(Guid? binderGuid, out string primaryTitleID)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(binderGuid.ToString()))
            {
                primaryTitleID = string.Empty;

                try
                {
                    string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                    if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                    {
                        Galdalin_KnowlegeCoach_KCBinADODataContext dataObj = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                        ISingleResult<USP_KC_Bin_BinderSelResult> resultAssociation = dataObj.USP_KC_Bin_BinderSel(binderGuid);
                        if (resultAssociation != null)
                        {
                            foreach (USP_KC_Bin_BinderSelResult item in resultAssociation)
                            {
                                // Overwritten for each row, so with several rows the last one
                                // wins; each value is also written to the trace.
                                primaryTitleID = item.PrimaryTitleVersionID.ToString();
                                GaldalinTrace.WriteLine("primaryTitleID:" + primaryTitleID);
                            }
                        }

                        resultAssociation.Dispose();
                        dataObj.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
            }
        }

        /// <summary>
        /// Asks the procedure for a duplicate count through a ref int? and reports true when it is
        /// above zero. If the procedure leaves null, the lifted comparison null &gt; 0 is false, so
        /// null reads as no duplicates; an unknown bin database or a traced error also returns
        /// false.
        /// </summary>
        public bool IsDuplicateWorkpaperExists(Guid? binderGuid)
        {
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    int? result = 0;
                    dbContext.USP_KC_Bin_SelectDuplicatedWorkpapers(binderGuid, ref result);
                    dbContext.Dispose();

                    return (result > 0);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return false;
        }

        /// <summary>
        /// Reads database name, type and version rows from the admin database and wraps each in a
        /// BinderDatabaseVersion, inside a FunctionTimer block. Returns the list, possibly empty,
        /// or null when the procedure result is null or an exception is traced; callers must handle
        /// null.
        /// </summary>
        public List<IDatabaseVersion> GetKCAdminAndBinDatabaseVersions()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Connect to admin database.
                    string adminConnectionString = this.GetAdminConnectionString();
                    if (!string.IsNullOrEmpty(adminConnectionString))
                    {
                        Galdalin_KnowlegeCoach_KCAdminADODataContext dbContext = new Galdalin_KnowlegeCoach_KCAdminADODataContext(adminConnectionString);

                        ISingleResult<USP_KC_Admin_GetDatabaseVersionResult> resultDbVersions = dbContext.USP_KC_Admin_GetDatabaseVersion();
                        if (resultDbVersions != null)
                        {
                            List<IDatabaseVersion> listDatabseVersions = new List<IDatabaseVersion>();
                            BinderDatabaseVersion dbVersion;
                            foreach (USP_KC_Admin_GetDatabaseVersionResult item in resultDbVersions)
                            {
                                dbVersion = new BinderDatabaseVersion();
                                dbVersion.strDatabaseName = item.DatabaseName;
                                dbVersion.strDatabaseType = item.DatabaseType;
                                dbVersion.strDatabaseVersion = item.DatabaseVersion;
                                listDatabseVersions.Add(dbVersion);
                            }
                            dbContext.Dispose();
                            return listDatabseVersions;
                        }
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
                return null;
            }
        }

        /// <summary>
        /// Builds a SQL Server login connection string for a fixed named instance on sMachineName:
        /// Data Source is the machine name, a backslash and the instance name, Initial Catalog is
        /// sDatabaseName, and the password comes from DBPasswordManager for that machine. Every
        /// connection string in the class is produced here.
        /// </summary>
        public string GetConnectionString(string sMachineName, string sDatabaseName)
        {
            string strPasswordKey = DBPasswordManager.GetPassword(sMachineName);
            return "Data Source=" + sMachineName + "\\PROFXENGAGEMENT;" + "Initial Catalog=" + sDatabaseName + ";" + "User Id=se;" + "Password=" + strPasswordKey + ";";
        }

        /// <summary>
        /// Chooses the admin database on dataSource, or on the local server when dataSource is null
        /// or empty: KC_CentralAdmin when either IsCFR or the global CommonFunctions.UseCFR is
        /// true, else KC_LocalAdmin. IsCFR can only switch to the central database, never away from
        /// it.
        /// </summary>
        public string GetAdminConnectionString(string dataSource, bool IsCFR)
        {
            if (string.IsNullOrEmpty(dataSource))
                dataSource = CommonFunctions.GetLocalDBServerPath();

            if (IsCFR || CommonFunctions.UseCFR)
            {
                return this.GetConnectionString(dataSource, "KC_CentralAdmin");
            }
            else
            {
                return this.GetConnectionString(dataSource, "KC_LocalAdmin");
            }
        }

        /// <summary>
        /// Parameterless form used by most methods: always the local server, with the choice
        /// between KC_CentralAdmin and KC_LocalAdmin made by CommonFunctions.UseCFR alone.
        /// </summary>
        public string GetAdminConnectionString()
        {
            string localMachineName = CommonFunctions.GetLocalDBServerPath();

            if (CommonFunctions.UseCFR)
            {
                return this.GetConnectionString(localMachineName, "KC_CentralAdmin");
            }
            else
            {
                return this.GetConnectionString(localMachineName, "KC_LocalAdmin");
            }
        }

        /// <summary>
        /// Resolves a binder's bin database in two steps: the admin procedure returns the database
        /// name through a ref string, then a connection string is built for that name on the local
        /// server. An empty name is traced and turned into an empty string, which callers test with
        /// IsNullOrEmpty; exceptions from the admin call are not caught here and reach the caller's
        /// own handler.
        /// </summary>
        public string GetBinDatabaseConnectionString(Guid? binderGuid)
        {
            string strDatabaseName = string.Empty;
            Galdalin_KnowlegeCoach_KCAdminADODataContext dataObj = new Galdalin_KnowlegeCoach_KCAdminADODataContext(this.GetAdminConnectionString());
            dataObj.USP_KC_Admin_GetBinDBNameByBinderGuid(binderGuid, ref strDatabaseName);

            if (string.IsNullOrEmpty(strDatabaseName))
            {
                GaldalinTrace.WriteLine("***** ERROR: KC bin database not identified for binder " + ((binderGuid.HasValue) ? binderGuid.ToString() : "''"));
                return string.Empty;
            }
            string sMachineName = CommonFunctions.GetLocalDBServerPath();

            return this.GetConnectionString(sMachineName, strDatabaseName);
        }

        /// <summary>
        /// Same lookup, but against the admin database chosen by dataSourceName and IsCFR, and the
        /// bin database is then placed on dataSourceName itself, falling back to the local server
        /// when it is empty. Used by the three-argument GetWorkpapersForBinder.
        /// </summary>
        public string GetBinDatabaseConnectionString(string dataSourceName, Guid? binderGuid, bool IsCFR)
        {
            string strDatabaseName = string.Empty;
            Galdalin_KnowlegeCoach_KCAdminADODataContext dataObj = new Galdalin_KnowlegeCoach_KCAdminADODataContext(this.GetAdminConnectionString(dataSourceName, IsCFR));
            dataObj.USP_KC_Admin_GetBinDBNameByBinderGuid(binderGuid, ref strDatabaseName);

            if (string.IsNullOrEmpty(strDatabaseName))
            {
                GaldalinTrace.WriteLine("***** ERROR: KC bin database not identified for binder " + ((binderGuid.HasValue) ? binderGuid.ToString() : "''"));
                return string.Empty;
            }
            if (string.IsNullOrEmpty(dataSourceName))
                dataSourceName = CommonFunctions.GetLocalDBServerPath();

            return this.GetConnectionString(dataSourceName, strDatabaseName);
        }

        /// <summary>
        /// Connection string for the LocalAdmin database on the local server, a different database
        /// from KC_LocalAdmin; the WM lookups below read dbo tables there.
        /// </summary>
        public string GetWMAdminConnectionString()
        {
            string localMachineName = CommonFunctions.GetLocalDBServerPath();
            return this.GetConnectionString(localMachineName, "LocalAdmin");
        }

        /// <summary>
        /// Connection string for a bin database named exactly as passed, on the local server;
        /// GetKCBinderGuidFromBinderGuid passes a name with a LocalBin_ prefix.
        /// </summary>
        public string GetWMLocalBinDatabaseConnectionString(string sBinDatabaseName)
        {
            string sMachineName = CommonFunctions.GetLocalDBServerPath();
            return this.GetConnectionString(sMachineName, sBinDatabaseName);
        }

        /// <summary>
        /// After copy pasting a workpaper, finds the source content object that has no preceding content object name
        /// and whose name matches its first container char ID, and updates the target workpaper's content objects
        /// to the target container char ID.
        /// </summary>
        /// <param name="srcBinderGuid"></param>
        /// <param name="targetBinderGuid"></param>
        /// <param name="srcWPInstanceID"></param>
        /// <param name="targetWPInstanceID"></param>
        /// <param name="targetContainerCharID"></param>
        public void CopyPasteUpdateContentObjectName(Guid? srcBinderGuid, Guid? targetBinderGuid, Guid? srcWPInstanceID, Guid? targetWPInstanceID, string targetContainerCharID)
        {

            // Two phases on possibly different databases: the source bin database supplies a
            // content object name, then, only if one was found, the target bin database runs the
            // update procedure with that name as the source container char id. Failures in the
            // second phase are traced by the inner catch, anything else by the outer one, and
            // neither is rethrown.
            try
            {
                string strContentObjName = string.Empty;
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(srcBinderGuid);
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                    Workpaper kcworkpaper = dbContext.Workpapers.Where(b => b.KCBinderGuid == srcBinderGuid && b.WorkpaperGuid == srcWPInstanceID).FirstOrDefault();
                    if (kcworkpaper != null)
                    {
                        // Takes the first content object of the source workpaper with an empty
                        // preceding name whose first comma-separated ContainerCharID part equals
                        // its own name, ignoring case. Example: name "Risk1" with ContainerCharID
                        // "RISK1,RISK2" matches, so "Risk1" is kept; "RISK2,RISK1" does not match.
                        foreach (WorkpaperContentObject wpContObjRow in dbContext.WorkpaperContentObjects.Where(a => a.PreceedingContentObjectName == string.Empty && a.KCWorkpaperGuid == kcworkpaper.KCWorkpaperGuid))
                        {
                            string[] arrOfStrContainerCharID = wpContObjRow.ContainerCharID.Split(',');
                            if (arrOfStrContainerCharID.Count() > 0 && arrOfStrContainerCharID[0].ToUpper() == wpContObjRow.ContentObjectName.ToUpper())
                            {
                                strContentObjName = wpContObjRow.ContentObjectName;
                                break;
                            }
                        }
                    }
                    dbContext.Dispose();
                }

                // With no match the target binder is left untouched.
                if (string.IsNullOrEmpty(strContentObjName) == false)
                {
                    binDatabaseConnectionString = string.Empty;
                    binDatabaseConnectionString = GetBinDatabaseConnectionString(targetBinderGuid);
                    if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                    {
                        Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);
                        Workpaper kcworkpaper = dbContext.Workpapers.Where(b => b.KCBinderGuid == targetBinderGuid && b.WorkpaperGuid == targetWPInstanceID).FirstOrDefault();
                        // The context is disposed right away; the entity's KCWorkpaperGuid is
                        // already loaded, and the update below runs on a plain SqlConnection.
                        dbContext.Dispose();
                        if (kcworkpaper != null)
                        {
                            SqlConnection sqlCon = null;
                            SqlCommand sqlCmd = null;
                            try
                            {
                                using (sqlCon = new SqlConnection(binDatabaseConnectionString))
                                {
                                    sqlCon.Open();
                                    if (sqlCon.State == System.Data.ConnectionState.Open)
                                    {
                                        sqlCmd = sqlCon.CreateCommand();

                                        sqlCmd.CommandText = "BinderData.USP_KC_Bin_ContentObejctUpdOnContainerCharID";
                                        sqlCmd.CommandType = System.Data.CommandType.StoredProcedure;
                                        // The target workpaper is addressed by its
                                        // KCWorkpaperGuid, the name found in the source goes in as
                                        // the source container char id and the caller's
                                        // targetContainerCharID as the target.
                                        sqlCmd.Parameters.Add(new SqlParameter("@i_KCWorkpaperGuid", kcworkpaper.KCWorkpaperGuid));
                                        sqlCmd.Parameters.Add(new SqlParameter("@i_SourceContainerCharID", strContentObjName));
                                        sqlCmd.Parameters.Add(new SqlParameter("@i_TargetContainerCharID", targetContainerCharID));
                                        sqlCmd.ExecuteNonQuery();
                                        sqlCmd.Dispose();
                                        sqlCmd = null;
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                GaldalinTrace.WriteException(exception);
                            }
                            finally
                            {
                                if (sqlCmd != null)
                                    sqlCmd.Dispose();
                                sqlCmd = null;

                                if (sqlCon != null)
                                {
                                    if (sqlCon.State == System.Data.ConnectionState.Open)
                                        sqlCon.Close();
                                    sqlCon.Dispose();
                                }
                                sqlCon = null;
                            }

                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Corrects risk content objects of the binder: removes incomplete content objects of content type 54
        /// (and, for titles before 2010, those sourced from KBA_400_SCOPEMAP), removes type 54 nodes from the
        /// orphan containers of the workpaper other info and fills empty RiskID values.
        /// </summary>
        /// <param name="binderGuid"></param>
        public void RepairRisk(Guid? binderGuid)
        {
            // The LINQ pass queues deletions and edits for every workpaper of the binder and
            // submits them once at the end, so an exception anywhere in it discards all queued
            // work for the binder. The two SQL repair passes run after the try, whether or not
            // this pass succeeded.
            try
            {
                string binDatabaseConnectionString = GetBinDatabaseConnectionString(binderGuid);
                WorkpaperContentObject row = null;
                string strMachinName = CommonFunctions.GetLocalDBServerPath();
                if (string.IsNullOrEmpty(binDatabaseConnectionString) == false)
                {
                    Galdalin_KnowlegeCoach_KCBinADODataContext dbContext = new Galdalin_KnowlegeCoach_KCBinADODataContext(binDatabaseConnectionString);

                    foreach (Workpaper wp in dbContext.Workpapers.Where(b => b.KCBinderGuid == binderGuid))
                    {
                        short sYear = -1;
                        // A separate data context on the KC database of the local server supplies
                        // the title version's Year; sYear stays -1 when the title is not found
                        // there, which disables the year-based rule below.
                        Galdalin_KnowledgeCoach_KCDataContext kcAdminCntx = new Galdalin_KnowledgeCoach_KCDataContext(GetConnectionString(strMachinName, "KC"));
                        IQueryable<TitleVersion> titleQuery = kcAdminCntx.TitleVersions.Where(title => title.TitleVersionID == wp.TitleVersionID);
                        if (titleQuery.Count() > 0)
                            sYear = titleQuery.FirstOrDefault().Year;

                        // ToList loads the content objects of type 54 once, so DeleteOnSubmit
                        // queues deletions without changing the list being walked.
                        List<WorkpaperContentObject> ResultantContentObjects = dbContext.WorkpaperContentObjects.Where(a => a.ContentTypeIntID == 54 && a.KCWorkpaperGuid == wp.KCWorkpaperGuid).ToList();
                        for (int intCtrl = ResultantContentObjects.Count - 1; intCtrl >= 0; intCtrl--)
                        {
                            row = ResultantContentObjects[intCtrl];
                            IQueryable<WorkpaperContentObjectProperty> lstWorkpaperContentObjProperty = dbContext.WorkpaperContentObjectProperties.Where(a => a.ContentObjectName == row.ContentObjectName && a.ContentTypeIntID == 54 && a.KCWorkpaperGuid == wp.KCWorkpaperGuid);
                            // An object with fewer than 36 properties of type 54 is removed along
                            // with those properties. Otherwise, when the title's year is known and
                            // earlier than 2010, it is removed only if its SOURCEDATA property
                            // text contains KBA_400_SCOPEMAP.
                            if (lstWorkpaperContentObjProperty.Count() < 36)
                            {
                                dbContext.WorkpaperContentObjectProperties.DeleteAllOnSubmit(lstWorkpaperContentObjProperty);
                                dbContext.WorkpaperContentObjects.DeleteOnSubmit(row);
                            }
                            else if (sYear != -1 && sYear < 2010)
                            {
                                lstWorkpaperContentObjProperty.ToList();
                                // SingleOrDefault throws if one object has more than one
                                // SOURCEDATA property; that ends the whole LINQ pass in the outer
                                // catch before anything is submitted.
                                var srcData = lstWorkpaperContentObjProperty.SingleOrDefault(pred => pred.StrKey.Trim().ToUpper() == "SOURCEDATA");
                                if (srcData != null && !string.IsNullOrEmpty(srcData.StrValue) && srcData.StrValue.Contains("KBA_400_SCOPEMAP"))
                                {
                                    dbContext.WorkpaperContentObjectProperties.DeleteAllOnSubmit(lstWorkpaperContentObjProperty);
                                    dbContext.WorkpaperContentObjects.DeleteOnSubmit(row);
                                }
                            }
                        }

                        // If the content control nodes are not deleted in the other info. no use of workpaper level picking.
                        if (string.IsNullOrEmpty(wp.WorkpaperOtherInfo) == false)
                        {
                            // Under the document element's orphancontainers child, every
                            // WorkpaperContentType node of each Container whose trimmed
                            // ContentTypeIntID attribute is "54" is removed. If orphancontainers
                            // is missing, SelectSingleNode returns null and the next call throws,
                            // ending the pass in the outer catch.
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(wp.WorkpaperOtherInfo);
                            foreach (XmlNode orphanCont in doc.DocumentElement.SelectSingleNode("orphancontainers").SelectNodes("Container"))
                            {
                                XmlNodeList lstNode = orphanCont.SelectNodes("WorkpaperContentType");
                                // Walks the node list from the end so removing a node never shifts
                                // the positions of those still to be visited.
                                for (int indx = lstNode.Count - 1; indx >= 0; indx--)
                                {
                                    XmlNode Currentnode = lstNode[indx];
                                    if (Currentnode.Attributes["ContentTypeIntID"] != null && Currentnode.Attributes["ContentTypeIntID"].InnerText.Trim().ToUpper() == "54")
                                    {
                                        Currentnode.ParentNode.RemoveChild(Currentnode);
                                    }
                                }
                            }
                            // The serialized document is written back to the tracked entity and
                            // saved with the final SubmitChanges.
                            wp.WorkpaperOtherInfo = doc.OuterXml;
                        }

                        // Every RiskID property of the workpaper with a null or empty value gets
                        // its content object's name as the value and a fresh UTC timestamp; ToList
                        // materializes them before they are edited.
                        foreach (WorkpaperContentObjectProperty FMObjectProp in dbContext.WorkpaperContentObjectProperties.Where(a => a.StrKey == "RiskID" && (a.StrValue == null || a.StrValue.Equals("")) && a.KCWorkpaperGuid == wp.KCWorkpaperGuid).ToList())
                        {
                            FMObjectProp.StrValue = FMObjectProp.ContentObjectName;
                            FMObjectProp.LastUpdatedDtTm = System.DateTime.UtcNow;
                        }

                    }
                    // One SubmitChanges covers deletions, other-info rewrites and RiskID fills for
                    // all workpapers of the binder.
                    dbContext.SubmitChanges();
                    dbContext.Dispose();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            // Called after the try, so the two SQL passes run even when the LINQ pass failed; each
            // opens its own connection and catches its own errors.
            RepairEmptyRiskNewDB(binderGuid);
            RepairEmptyRiskSAForNewDB(binderGuid);
        }

        // The primary-container test, used as is by RepairEmptyRiskNewDB and negated by
        // RepairEmptyRiskSAForNewDB, so the two passes split the risk workpapers between them.
        private const string PrimaryContainerRiskCondition = "(AssociationName LIKE '%|PRIMARYMAJORCONTAINERLIST|%' OR AssociationName LIKE '%|PRIMARYMAJORCONTAINERLIST' OR LEN(AssociationName + '.') - LEN(REPLACE(AssociationName, '|', '') + '.') < 6)";

        /// <summary>
        /// Fills empty RiskID properties in the XML of KBA_500_RISKASSMT workpapers that match
        /// PrimaryContainerRiskCondition, which counts '|' characters as LEN(x + '.') -
        /// LEN(REPLACE(x, '|', '') + '.'); the '.' keeps LEN from ignoring trailing spaces.
        /// Example: "A|B|C|D|E|F" holds five '|', fewer than six, so it matches even without the
        /// container literal.
        /// </summary>
        public void RepairEmptyRiskNewDB(Guid? binderGuid)
        {
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            SqlDataReader sqldr = null;
            var dicresult = new Dictionary<string, string>();
            bool isModified = false;
            string strRiskId = string.Empty;
            try
            {

                // The connection string is not checked; an empty one makes Open throw, which the
                // outer catch traces.
                sqlCon = new SqlConnection(GetBinDatabaseConnectionString(binderGuid));
                sqlCon.Open();
                dicresult = new Dictionary<string, string>();
                sqlCmd = sqlCon.CreateCommand();
                // This covers risk-assessment workpapers in the primary container list.
                // RepairEmptyRiskSAForNewDB takes the rest through the negated condition.
                sqlCmd.CommandText = "Select KCWorkpaperGuid, WorkpaperOtherInfo from BinderData.Workpaper where KCBinderGuid = @binGuid and WorkpaperDefinitionID = 'KBA_500_RISKASSMT' and " + PrimaryContainerRiskCondition;
                sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid);
                sqldr = sqlCmd.ExecuteReader();
                while (sqldr.Read())
                {
                    // All rows are read into the dictionary and the reader is closed before any
                    // update, because the same connection is reused for the UPDATE commands and
                    // its connection string does not enable multiple active result sets.
                    dicresult.Add(sqldr[0].ToString(), sqldr[1].ToString());
                }
                sqlCmd.Dispose();
                sqldr.Close();

                foreach (KeyValuePair<string, string> item in dicresult)
                {
                    // Each workpaper has its own try with an empty catch, so malformed XML, a
                    // missing workpaper element or a missing Name or ID property skips that
                    // workpaper silently, dropping any fills already made in its XML, and the loop
                    // goes on.
                    try
                    {
                        isModified = false;
                        if (!string.IsNullOrEmpty(item.Value))
                        {
                            XElement workpaperinfo = XElement.Parse(item.Value);
                            if (workpaperinfo != null)
                            {
                                // Expected shape: root, then a workpaper element, then oc
                                // containers with attribute k, objects o inside them and
                                // properties p carrying k and v attributes. Only the
                                // ASSERTIONLEVELRISK container is repaired here.
                                var containers = workpaperinfo.Element("workpaper").Elements("oc")
                                       .Where(pred => pred.GetAttribute("k").IsStringEqual("ASSERTIONLEVELRISK"));

                                foreach (var container in containers)
                                {
                                    var objects = container.Elements("o");
                                    foreach (var obj in objects)
                                    {
                                        var properties = obj.Elements("p");
                                        var riskIDelement = properties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("RiskID")
                                                                              && pred.GetAttribute("v").IsStringEqual(string.Empty));
                                        if (riskIDelement != null)
                                        {
                                            var riskName = properties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("Name"));
                                            var riskIDProperty = properties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("ID"));

                                            // The id is looked up by risk name across the three
                                            // risk containers of this same workpaper's XML, with
                                            // the object's own ID property as fallback. Example:
                                            // an object named "Revenue" with empty RiskID and ID
                                            // "R7" gets "X1" if another object named "Revenue"
                                            // carries RiskID "X1", otherwise "R7". FindRiskID
                                            // skips empty RiskIDs, so the object never matches
                                            // itself.
                                            strRiskId = FindRiskID(workpaperinfo, riskName.GetAttribute("v"));
                                            if (string.IsNullOrEmpty(strRiskId))
                                                strRiskId = riskIDProperty.GetAttribute("v");

                                            riskIDelement.SetAttributeValue("v", strRiskId);
                                            isModified = true;
                                        }
                                    }
                                }
                            }
                            // Only modified workpapers are written back, with a new command on the
                            // still open connection and LastUpdatedDtTm set by the server in UTC.
                            if (isModified)
                            {
                                sqlCmd = sqlCon.CreateCommand();
                                sqlCmd.CommandText = "Update BinderData.Workpaper Set WorkpaperOtherInfo = @ItemData, LastUpdatedDtTm = GETUTCDATE() where KCBinderGuid = @binGuid and KCWorkpaperGuid = @wpGuid";
                                sqlCmd.Parameters.AddWithValue("@wpGuid", Guid.Parse(item.Key));
                                sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid);
                                sqlCmd.Parameters.Add("@ItemData", SqlDbType.NVarChar);
                                // The whole edited XElement is serialized with ToString, so the
                                // stored text comes back indented rather than in its original
                                // layout.
                                sqlCmd.Parameters["@ItemData"].Value = workpaperinfo.ToString();
                                sqlCmd.ExecuteNonQuery();
                            }
                        }
                    }
                    catch { }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            finally
            {
                if (sqldr != null)
                    sqldr.Close();
                if (sqlCmd != null)
                    sqlCmd.Dispose();

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                }
            }
        }

        /// <summary>
        /// Companion pass over KBA_500_RISKASSMT workpapers that do not match
        /// PrimaryContainerRiskCondition, repairing the MAJORPROGRAMLEVELRISKS and
        /// COMPLIANCELEVELRISK containers. Lookups go through the database across every such
        /// workpaper of the same title version in the binder, not just the current XML. Reading
        /// order, per-workpaper empty catch and write-back follow RepairEmptyRiskNewDB.
        /// </summary>
        public void RepairEmptyRiskSAForNewDB(Guid? binderGuid)
        {
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            SqlDataReader sqldr = null;
            var dicresult = new Dictionary<string, string>();
            bool isModified;
            string strRiskId = string.Empty;
            string titleVersion = string.Empty, workpaperGuid = string.Empty;
            try
            {

                sqlCon = new SqlConnection(GetBinDatabaseConnectionString(binderGuid));
                sqlCon.Open();
                dicresult = new Dictionary<string, string>();
                sqlCmd = sqlCon.CreateCommand();
                sqlCmd.CommandText = "Select TitleVersionID, KCWorkpaperGuid, WorkpaperOtherInfo from BinderData.Workpaper where KCBinderGuid = @binGuid and WorkpaperDefinitionID = 'KBA_500_RISKASSMT' and NOT " + PrimaryContainerRiskCondition;
                sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid);
                sqldr = sqlCmd.ExecuteReader();
                while (sqldr.Read())
                {
                    // The key packs title version and KCWorkpaperGuid as "title|guid", split apart
                    // again in the loop; guid text has no '|', so the split yields exactly two
                    // parts.
                    dicresult.Add(sqldr[0].ToString() + "|" + sqldr[1].ToString(), sqldr[2].ToString());
                }
                sqlCmd.Dispose();
                sqldr.Close();

                foreach (KeyValuePair<string, string> item in dicresult)
                {
                    try
                    {
                        var arrTitleVersionAndWorkpaperGuid = item.Key.Split('|');
                        titleVersion = arrTitleVersionAndWorkpaperGuid[0];
                        workpaperGuid = arrTitleVersionAndWorkpaperGuid[1];

                        isModified = false;
                        if (!string.IsNullOrEmpty(item.Value))
                        {
                            XElement workpaperinfo = XElement.Parse(item.Value);
                            if (workpaperinfo != null)
                            {
                                var containers = workpaperinfo.Element("workpaper").Elements("oc")
                                       .Where(pred => pred.GetAttribute("k").IsStringEqual("MAJORPROGRAMLEVELRISKS") || pred.GetAttribute("k").IsStringEqual("COMPLIANCELEVELRISK"));

                                foreach (var container in containers)
                                {
                                    var objects = container.Elements("o");
                                    foreach (var obj in objects)
                                    {
                                        var properties = obj.Elements("p");
                                        var riskIDelement = properties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("RiskID")
                                                                              && pred.GetAttribute("v").IsStringEqual(string.Empty));
                                        if (riskIDelement != null)
                                        {
                                            var riskName = properties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("Name"));
                                            var riskIDProperty = properties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("ID"));

                                            // Each lookup opens its own connection and reads the
                                            // stored XML, so RiskIDs already written back earlier
                                            // in this loop can serve later lookups, while unsaved
                                            // fills in the current XML cannot.
                                            strRiskId = FindRiskID(titleVersion, binderGuid, riskName.GetAttribute("v"));
                                            if (string.IsNullOrEmpty(strRiskId))
                                                strRiskId = riskIDProperty.GetAttribute("v");

                                            riskIDelement.SetAttributeValue("v", strRiskId);
                                            isModified = true;
                                        }
                                    }
                                }
                            }
                            if (isModified)
                            {
                                sqlCmd = sqlCon.CreateCommand();
                                sqlCmd.CommandText = "Update BinderData.Workpaper Set WorkpaperOtherInfo = @ItemData, LastUpdatedDtTm = GETUTCDATE() where KCBinderGuid = @binGuid and KCWorkpaperGuid = @wpGuid";
                                sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid);
                                sqlCmd.Parameters.AddWithValue("@wpGuid", Guid.Parse(workpaperGuid));
                                sqlCmd.Parameters.Add("@ItemData", SqlDbType.NVarChar);
                                sqlCmd.Parameters["@ItemData"].Value = workpaperinfo.ToString();
                                sqlCmd.ExecuteNonQuery();
                            }
                        }
                    }
                    catch { }
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            finally
            {
                if (sqldr != null)
                    sqldr.Close();
                if (sqlCmd != null)
                    sqlCmd.Dispose();

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                }
            }
        }

        /// <summary>
        /// Searches the stored XML of every KBA_500_RISKASSMT workpaper with the given title
        /// version in the binder and returns the first non-empty RiskID found for riskName, in
        /// reader order. Returns an empty string when nothing matches, and also when any row fails
        /// to parse, because the exception ends the search in the catch.
        /// </summary>
        private string FindRiskID(string titleVersion, Guid? binderGuid, string riskName)
        {
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            SqlDataReader sqldr = null;
            try
            {
                var strQuery = "Select WorkpaperOtherInfo from BinderData.Workpaper where TitleVersionID = @titleVersion and KCBinderGuid = @binGuid and WorkpaperDefinitionID = 'KBA_500_RISKASSMT'";

                sqlCon = new SqlConnection(GetBinDatabaseConnectionString(binderGuid));
                sqlCon.Open();
                sqlCmd = sqlCon.CreateCommand();
                sqlCmd.CommandText = strQuery;
                sqlCmd.Parameters.AddWithValue("@titleVersion", titleVersion);
                sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid);
                sqldr = sqlCmd.ExecuteReader();
                while (sqldr.Read())
                {
                    // A NULL WorkpaperOtherInfo reads as an empty string through DBNull.ToString,
                    // and XElement.Parse on it throws, ending the whole search.
                    XElement workpaperinfo = XElement.Parse(sqldr[0].ToString());
                    var strRiskId = FindRiskID(workpaperinfo, riskName);
                    if (!string.IsNullOrEmpty(strRiskId))
                        return strRiskId;
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            finally
            {
                if (sqldr != null)
                    sqldr.Close();
                if (sqlCmd != null)
                    sqlCmd.Dispose();

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// In-memory search over the MAJORPROGRAMLEVELRISKS, COMPLIANCELEVELRISK and
        /// ASSERTIONLEVELRISK containers, returning the RiskID of the first object in document
        /// order whose Name equals riskName and whose RiskID is not empty. Empty string means no
        /// such object; a missing workpaper element makes the call throw, which the callers'
        /// catches absorb.
        /// </summary>
        private string FindRiskID(XElement workpaperInfo, string riskName)
        {
            var containers = workpaperInfo.Element("workpaper").Elements("oc")
                   .Where(pred => pred.GetAttribute("k").IsStringEqual("MAJORPROGRAMLEVELRISKS") || pred.GetAttribute("k").IsStringEqual("COMPLIANCELEVELRISK") || pred.GetAttribute("k").IsStringEqual("ASSERTIONLEVELRISK"));

            foreach (var container in containers)
            {
                var objects = container.Elements("o");
                foreach (var obj in objects)
                {
                    var properties = obj.Elements("p");
                    var riskNameElement = properties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("Name"));
                    if (riskNameElement != null && riskNameElement.GetAttribute("v").IsStringEqual(riskName))
                    {
                        var riskIDElement = properties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("RiskID"));
                        if (riskIDElement != null && !riskIDElement.GetAttribute("v").IsStringEqual(string.Empty))
                        {
                            return riskIDElement.GetAttribute("v");
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Sends one delete request covering content types, content objects and object properties
        /// of the binder. Nothing is sent when all three lists are null or empty. On failure the
        /// exception is traced, its message shown through KCMessageBox, and the method returns
        /// normally.
        /// </summary>
        public void DeleteData(Guid? binderGuid, List<XElement> collections, List<XElement> objects, List<XElement> properties)
        {
            if ((collections == null || collections.Any() == false) &&
                (objects == null || objects.Any() == false) &&
                (properties == null || properties.Any() == false))
            {
                return;
            }

            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            try
            {
                XElement collectionsElement = new XElement("WorkpaperContentType");

                if (collections != null)
                {
                    foreach (XElement element in collections)
                    {
                        // XContainer.Add copies an element that already has a parent, so the
                        // caller's elements stay in their own trees and the wrappers receive
                        // copies.
                        collectionsElement.Add(element);
                    }
                }
                XElement objectsElement = new XElement("WorkpaperContentObject");

                if (objects != null)
                {
                    foreach (XElement element in objects)
                    {
                        objectsElement.Add(element);
                    }
                }
                XElement propertiesElement = new XElement("WorkpaperContentObjectProperty");
                if (properties != null)
                {
                    foreach (XElement element in properties)
                    {
                        propertiesElement.Add(element);
                    }
                }

                // Payload shape: ROOT containing WorkpaperContentType, WorkpaperContentObject and
                // WorkpaperContentObjectProperty, each wrapping the caller's elements of that
                // kind; empty wrappers are still sent. Example: two objects and no collections or
                // properties give empty first and third wrappers and two children in the second.
                XElement dataElement = new XElement("ROOT", collectionsElement, objectsElement, propertiesElement);

                using (sqlCon = new SqlConnection(GetBinDatabaseConnectionString(binderGuid)))
                {
                    sqlCon.Open();
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                    {
                        sqlCmd = sqlCon.CreateCommand();
                        sqlCmd.CommandText = "BinderData.USP_KC_Bin_DeleteWorkpaperData";
                        sqlCmd.CommandType = CommandType.StoredProcedure;
                        sqlCmd.Parameters.Add(new SqlParameter("@i_KCBinderGuid", binderGuid));
                        // The XML goes as text in a single parameter next to the binder guid, so
                        // the procedure receives the whole set in one call.
                        sqlCmd.Parameters.Add(new SqlParameter("@i_BinderDataToDelete", dataElement.ToString()));
                        sqlCmd.ExecuteNonQuery();
                        sqlCmd.Dispose();
                        sqlCmd = null;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);

                KCMessageBox.Show(exception.Message);
                return;
            }
            finally
            {
                if (sqlCmd != null)
                {
                    sqlCmd.Dispose();
                    sqlCmd = null;
                }

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                    sqlCon = null;
                }
            }
        }

        /// <summary>
        /// Deletes a workpaper's rows from the property, object and content-type tables, in that
        /// order, matching KCWorkpaperGuid through the Workpaper row with the given binder and
        /// workpaper guids. The Workpaper row itself stays. The statements run without a
        /// transaction, so a failure after the first delete leaves earlier deletes in place; the
        /// error is traced and shown through KCMessageBox.
        /// </summary>
        public void DeleteWorkpaperDataFromOtherTables(Guid? binderGuid, Guid? workpaperGuid)
        {
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            try
            {
                using (sqlCon = new SqlConnection(GetBinDatabaseConnectionString(binderGuid)))
                {
                    sqlCon.Open();
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                    {
                        sqlCmd = sqlCon.CreateCommand();
                        // Parameters are added once and reused by all three statements as
                        // CommandText changes.
                        sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid.ToString());
                        sqlCmd.Parameters.AddWithValue("@wpGuid", workpaperGuid.ToString());

                        sqlCmd.CommandText = "delete from BinderData.WorkpaperContentObjectProperty where KCWorkpaperGuid in ( Select KCWorkpaperGuid from BinderData.Workpaper where KCBinderGuid = @binGuid and WorkpaperGuid = @wpGuid)";
                        sqlCmd.ExecuteNonQuery();
                        sqlCmd.CommandText = "delete from BinderData.WorkpaperContentObject where KCWorkpaperGuid in ( Select KCWorkpaperGuid from BinderData.Workpaper where KCBinderGuid = @binGuid and WorkpaperGuid = @wpGuid)";
                        sqlCmd.ExecuteNonQuery();
                        sqlCmd.CommandText = "delete from BinderData.WorkpaperContentType where KCWorkpaperGuid in ( Select KCWorkpaperGuid from BinderData.Workpaper where KCBinderGuid = @binGuid and WorkpaperGuid = @wpGuid)";
                        sqlCmd.ExecuteNonQuery();
                        sqlCmd.Dispose();
                        sqlCmd = null;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);

                KCMessageBox.Show(exception.Message);
                return;
            }
            finally
            {
                if (sqlCmd != null)
                {
                    sqlCmd.Dispose();
                    sqlCmd = null;
                }

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                    sqlCon = null;
                }
            }
        }

        /// <summary>
        /// Maps a WM binder guid and staff guid to a KC binder guid in three lookups: the WM
        /// binder's local bin name from LocalAdmin, the lfr guid for that staff on this machine,
        /// then the KCBid in that local bin database. Any step that yields empty ends the chain
        /// with an empty string; exceptions the helpers rethrow are traced here and also give an
        /// empty string.
        /// </summary>
        public string GetKCBinderGuidFromWMGuid(Guid? wmBinderGuid, Guid? staffGuid)
        {
            try
            {

                string wmBinderGuidString = wmBinderGuid.ToString();

                string wmStaffGuid = staffGuid.ToString();

                GaldalinTrace.WriteLine("WM BinderGuid : " + wmBinderGuidString);
                GaldalinTrace.WriteLine("WM StaffGuid : " + wmStaffGuid);

                // ToString of a null Guid? is an empty string, so a null binder or staff guid
                // returns here before any database is opened.
                if (string.IsNullOrEmpty(wmBinderGuidString) || string.IsNullOrEmpty(wmStaffGuid)) return string.Empty;

                string localBinDBName = GetWMBinForWMBinder(wmBinderGuidString);
                GaldalinTrace.WriteLine("WM Local Bin : " + localBinDBName);
                if (string.IsNullOrEmpty(localBinDBName)) return string.Empty;

                string lfrGuid = GetLfrGuidForStaffGuid(wmStaffGuid);
                GaldalinTrace.WriteLine("WM LfrGuid : " + lfrGuid);
                if (string.IsNullOrEmpty(lfrGuid)) return string.Empty;

                string kcBinderGuid = GetKCBinderGuidFromBinderGuid(wmBinderGuidString, localBinDBName, lfrGuid);

                GaldalinTrace.WriteLine("KC BinderGuid : " + kcBinderGuid);

                return kcBinderGuid;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return string.Empty;
        }

        public string GetWMBinForWMBinder(string wmBinderGuid)
        {

            // The connection is opened before the try, so a failure to connect reaches the caller
            // directly; once open, the finally closes and disposes it on every path.
            SqlConnection sqlConWMAdmin = new SqlConnection(GetWMAdminConnectionString());
            sqlConWMAdmin.Open();

            try
            {

                SqlCommand cmd = sqlConWMAdmin.CreateCommand();
                cmd.Connection = sqlConWMAdmin;
                cmd.CommandText = "select binguid from dbo.Bin_Binder where Bid = @wmBinGuid";
                // A null argument becomes an empty string, so the parameter always has a value to
                // send.
                cmd.Parameters.AddWithValue("@wmBinGuid", (object)wmBinderGuid ?? string.Empty);
                object wmBinGuid = cmd.ExecuteScalar();
                // ExecuteScalar returns null when no row matches, giving an empty string below; a
                // NULL binguid comes back as DBNull, whose ToString is also empty.
                if (wmBinGuid != null)
                {
                    return wmBinGuid.ToString();
                }
            }
            catch (Exception exe)
            {
                throw exe;
            }
            finally
            {
                sqlConWMAdmin.Close();
                sqlConWMAdmin.Dispose();
                sqlConWMAdmin = null;
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the lfr guid whose staff guid matches and whose name equals this computer's
        /// Environment.MachineName, so the same staff can give different answers on different
        /// machines. Connection handling matches GetWMBinForWMBinder: opened before the try, closed
        /// in the finally, exceptions rethrown.
        /// </summary>
        public string GetLfrGuidForStaffGuid(string wmStaffGuid)
        {

            SqlConnection sqlConWMAdmin = new SqlConnection(GetWMAdminConnectionString());
            sqlConWMAdmin.Open();

            try
            {

                SqlCommand cmd = sqlConWMAdmin.CreateCommand();
                cmd.Connection = sqlConWMAdmin;
                cmd.CommandText = "select lfrguid from dbo.lfr where staffguid = @wmstaffGuid and lfrname = @lfrName";
                cmd.Parameters.AddWithValue("@wmstaffGuid", wmStaffGuid);
                cmd.Parameters.AddWithValue("@lfrName", Environment.MachineName);
                object lfrGuid = cmd.ExecuteScalar();
                if (lfrGuid != null)
                {
                    return lfrGuid.ToString();
                }
            }
            catch (Exception exe)
            {
                throw exe;
            }
            finally
            {
                sqlConWMAdmin.Close();
                sqlConWMAdmin.Dispose();
                sqlConWMAdmin = null;
            }
            return string.Empty;
        }

        public string GetKCBinderGuidFromBinderGuid(string wmBinderGuid, string localBinDBName, string lfrGuid)
        {

            // The database name is the bin name with a LocalBin_ prefix, e.g. a bin name "X" opens
            // LocalBin_X on the local server.
            SqlConnection sqlConWMLocalBin = new SqlConnection(GetWMLocalBinDatabaseConnectionString("LocalBin_" + localBinDBName));
            sqlConWMLocalBin.Open();

            try
            {
                SqlCommand cmd = sqlConWMLocalBin.CreateCommand();
                cmd.Connection = sqlConWMLocalBin;

                // Matches on both the WM binder guid and the lfr guid; with several matching rows
                // ExecuteScalar gives the KCBid of the first.
                cmd.CommandText = "select KCBid from dbo.KnowledgeCoach where Bid = @wmBinGuid and lfrguid = @lfrGuid";
                cmd.Parameters.AddWithValue("@wmBinGuid", wmBinderGuid);
                cmd.Parameters.AddWithValue("@lfrGuid", lfrGuid);

                object kcBinderGuid = cmd.ExecuteScalar();
                if (kcBinderGuid != null)
                {
                    return kcBinderGuid.ToString();
                }
            }
            catch (Exception exe)
            {
                throw exe;
            }
            finally
            {
                sqlConWMLocalBin.Close();
                sqlConWMLocalBin.Dispose();
                sqlConWMLocalBin = null;
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps each workpaper guid of the binder, trimmed and upper-cased, to its SyncLastUpdated
        /// value parsed as a double with the current culture. binderGuid must be valid guid text,
        /// else new Guid throws. Any exception, including a NULL SyncLastUpdated that reads as an
        /// empty string, is traced and rethrown, and no partial dictionary is returned.
        /// </summary>
        public Dictionary<string, double> GetSyncLastUpdatedDtTmForBinder(string binderGuid)
        {
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            SqlDataReader sqldr = null;
            var dicresult = new Dictionary<string, double>();
            try
            {

                sqlCon = new SqlConnection(GetBinDatabaseConnectionString(new Guid(binderGuid)));
                sqlCon.Open();
                sqlCmd = sqlCon.CreateCommand();
                sqlCmd.CommandText = "Select WorkpaperGuid, SyncLastUpdated from BinderData.Workpaper where KCBinderGuid = @binGuid";
                sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid);
                sqldr = sqlCmd.ExecuteReader();
                while (sqldr.Read())
                {
                    // Dictionary.Add throws on a repeated key, so two rows with the same workpaper
                    // guid abort the call.
                    dicresult.Add(sqldr["WorkpaperGuid"].ToString().Trim().ToUpper(), Double.Parse(sqldr["SyncLastUpdated"].ToString()));
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw exception;
            }
            finally
            {
                if (sqldr != null)
                {
                    sqldr.Close();
                    sqldr.Dispose();
                }

                if (sqlCmd != null)
                    sqlCmd.Dispose();

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                }
            }
            return dicresult;
        }

        /// <summary>
        /// Returns one workpaper's SyncLastUpdated as a double, or 0 when it cannot: a missing row
        /// makes ExecuteScalar return null and the ToString call throw into the catch, while an
        /// empty or unparseable value falls through to the final return.
        /// </summary>
        public double GetSyncLastUpdatedDtTimeForWorkpaper(string binderGuid, string workpaperGuid)
        {
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            SqlDataReader sqldr = null;
            try
            {

                sqlCon = new SqlConnection(GetBinDatabaseConnectionString(new Guid(binderGuid)));
                sqlCon.Open();
                sqlCmd = sqlCon.CreateCommand();
                sqlCmd.CommandText = "Select SyncLastUpdated from BinderData.Workpaper where KCBinderGuid = @binGuid and WorkpaperGuid =@wpGuid";
                // The workpaper guid is parsed on the client, so malformed text throws before the
                // query runs and the method returns 0.
                sqlCmd.Parameters.AddWithValue("@wpGuid", Guid.Parse(workpaperGuid));
                sqlCmd.Parameters.AddWithValue("@binGuid", binderGuid);
                string result = sqlCmd.ExecuteScalar().ToString();
                if (!string.IsNullOrEmpty(result))
                {
                    double syncLastUpdDt = 0;
                    if (double.TryParse(result, out syncLastUpdDt))
                        return syncLastUpdDt;
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            finally
            {
                if (sqldr != null)
                {
                    sqldr.Close();
                    sqldr.Dispose();
                }

                if (sqlCmd != null)
                    sqlCmd.Dispose();

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                }
            }
            return 0;
        }
        /// <summary>
        /// Sets RollForwardSettings on every workpaper row of the binder with the given definition
        /// id and title version whose association name starts with associationName followed by '|',
        /// and returns how many rows changed. Errors are traced and rethrown.
        /// </summary>
        public int UpdateRollforwardSettings(string binderGuid, string referenceTag, string titleVersionID, string associationName, int rfSettings)
        {
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;
            try
            {
                sqlCon = new SqlConnection(GetBinDatabaseConnectionString(new Guid(binderGuid)));
                sqlCon.Open();
                sqlCmd = sqlCon.CreateCommand();
                sqlCmd.CommandText = "Update BinderData.Workpaper Set RollForwardSettings = @rfsetting, LastUpdatedDtTm = GETUTCDATE() where KCBinderGuid = @bguid and WorkpaperDefinitionID = @reftag and TitleVersionID = @titleVersion and associationName like @aName";
                sqlCmd.Parameters.AddWithValue("@rfsetting", rfSettings);
                sqlCmd.Parameters.AddWithValue("@bguid", binderGuid);
                sqlCmd.Parameters.AddWithValue("@reftag", referenceTag);
                sqlCmd.Parameters.AddWithValue("@titleVersion", titleVersionID);
                // LIKE pattern: for associationName "X|K1" the pattern "X|K1|%" matches
                // "X|K1|True|False" but not "X|K10|..." nor a stored name that is exactly "X|K1".
                // Any '%' or '_' inside associationName also acts as a wildcard.
                sqlCmd.Parameters.AddWithValue("@aName", associationName + "|%");
                return sqlCmd.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
            finally
            {
                if (sqlCmd != null)
                    sqlCmd.Dispose();

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                }
            }
        }
        /// <summary>
        /// Reads RollForwardSettings with the same filter and LIKE pattern as
        /// UpdateRollforwardSettings; when several rows match, ExecuteScalar yields the first.
        /// Returns -1 when no row matches, with -1 also given to GetIntSafely as the fallback;
        /// exceptions are traced and rethrown.
        /// </summary>
        public int GetRollforwardSettings(string binderGuid, string referenceTag, string titleVersionID, string associationName)
        {
            SqlConnection sqlCon = null;
            SqlCommand sqlCmd = null;

            try
            {
                sqlCon = new SqlConnection(GetBinDatabaseConnectionString(new Guid(binderGuid)));
                sqlCon.Open();
                sqlCmd = sqlCon.CreateCommand();
                sqlCmd.CommandText = "Select RollForwardSettings from BinderData.Workpaper where KCBinderGuid = @bguid and WorkpaperDefinitionID = @reftag and TitleVersionID = @titleVersion and associationName like @aName";
                sqlCmd.Parameters.AddWithValue("@bguid", binderGuid);
                sqlCmd.Parameters.AddWithValue("@reftag", referenceTag);
                sqlCmd.Parameters.AddWithValue("@titleVersion", titleVersionID);
                sqlCmd.Parameters.AddWithValue("@aName", associationName + "|%");

                object result = sqlCmd.ExecuteScalar();
                if (result != null)
                {
                    return CommonFunctions.GetIntSafely(result.ToString(), -1);
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
            finally
            {
                if (sqlCmd != null)
                    sqlCmd.Dispose();

                if (sqlCon != null)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Open)
                        sqlCon.Close();
                    sqlCon.Dispose();
                }
            }

            return -1;
        }
    }
}
