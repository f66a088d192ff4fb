/*
 * Provides the trial-balance operations: delete, copy and roll forward; import from template
 * packages, full packages and MDB files; export to template or full files; check database
 * versions; and clean up a workbook. Most write operations follow one sequence. They check the
 * required strings and open an AdminDAL or RollForwardDAL on the server location. They begin a
 * transaction, create or look up the trial balance to get its numeric UID and account database
 * name, pass those to a worker such as TemplateIO, TrialBalanceMDB, TemplateMDB or RollForward,
 * then commit and close. On failure the connections are closed and the exception rethrown, in some
 * methods wrapped with a stage label. The two MDB-to-file conversions work through a temporary
 * trial balance under a fresh GUID, which they delete after writing the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using PostSharp.Aspects;
using Galdalin.TrialBalance.ServicesDAL;
using Galdalin.TrialBalance.TemplateIO;
using Galdalin.TrialBalance.AccessDAL;
using Galdalin.TrialBalance.Conversion;
using Galdalin.TrialBalance.RollForward;
using Galdalin.TrialBalance.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure.Exceptions;
using data = Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.TrialBalance.OfficeUtility;

namespace Galdalin.TrialBalance.Services
{
	/// <summary>
	/// Holds no fields, so each call opens its own connections and shares nothing with other calls
	/// on the same instance.
	/// </summary>
	public class Services
	{
		/// <summary>
		/// Joins the folder and file name with a single backslash and checks that the file exists.
		/// Empty or null arguments throw rather than return false.
		/// </summary>
		private bool IsFileExists(string sFileName, string sFilePath)
		{
			try
			{
			    if (string.IsNullOrEmpty(sFileName) || string.IsNullOrEmpty(sFilePath))
			        throw new Exception("ERROR IsFileExists: null or empty string provided for required string parameters.");

			    bool fileExist;
			    try
			    {
			        // "C:\data" becomes "C:\data\tb.mdb" and "C:\data\" becomes "C:\data\" plus
			        // "tb.mdb", so exactly one separator sits between folder and name.
			        var sFilePathFile = sFilePath;
			        if (sFilePathFile.LastIndexOf("\\") != sFilePathFile.Length - 1)
			            sFilePathFile += "\\";
			        sFilePathFile += sFileName;

			        fileExist = File.Exists(sFilePathFile);
			    }
			    catch (Exception)
			    {
			        // Any failure while building the path or probing the file is reported as "not
			        // found", so callers see false instead of an exception.
			        fileExist = false;
			    }
			    return fileExist;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/* Admin start */
		public void DeleteTrialBalance(string strTrialBalanceGuid, string strServerLocation, bool bLocalFileRoom)
		{
			try
			{
                if (string.IsNullOrEmpty(strTrialBalanceGuid) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR DeleteTrialBalance: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
			    try
			    {
			        // Connect must come before BeginTransaction, and the delete runs inside that
			        // transaction, so nothing is committed unless DeleteTrialBalance returns
			        // normally.
			        admin = new AdminDAL(strServerLocation, bLocalFileRoom);
			        admin.Connect();
			        admin.BeginTransaction();

			        admin.DeleteTrialBalance(strTrialBalanceGuid);

			        admin.CommitTransaction();
			        admin.dbClose();
			    }
			    catch (Exception ex)
			    {
			        // admin is still null if the constructor itself threw, hence the check before
			        // closing.
			        if (admin != null)
			            admin.dbClose();
			        throw ex;
			    }
			}
			catch (Exception)
			{
				throw;
			}

		}

        /// <summary>
        /// Exports an existing trial balance to a template file. It only reads from SQL, so no
        /// transaction is opened.
        /// </summary>
        public void SaveTrialBalanceAsTemplate(string strTBGuid, string strTemplateName, string strTemplatePath,
                                               bool bConsolidated, bool bSaveJE, bool bClearAccountData,
                                               string strServerLocation)
        {
            try
            {
                if (string.IsNullOrEmpty(strTBGuid) || string.IsNullOrEmpty(strTemplateName) || string.IsNullOrEmpty(strTemplatePath) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR SaveTrialBalanceAsTemplate: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
				try
				{
					admin = new AdminDAL(strServerLocation);
					admin.Connect();

					long lTBUID;
					string strAcctDB;
					// Resolves the GUID to the trial balance's numeric UID and account database
					// name, which TemplateIO needs to address its rows.
					admin.GetTrialBalanceInfo(strTBGuid, out lTBUID, out strAcctDB);
					// An empty account database name means nothing is written and the method still
					// returns normally without an error.
					if (strAcctDB != string.Empty)
					{
					    var i = new TemplateIO.TemplateIO(strTBGuid, lTBUID, admin, strAcctDB,
					                                      TemplateIO.TBPackageTYPE.eTB_Template);
						// Positionally, bConsolidated, !bSaveJE and bClearAccountData (twice) fill
						// the slots where ConvertTrialBalanceTemplateMDB passes its final,
						// JE-empty and account-empty flags. Passing bSaveJE = true therefore sends
						// false.
						i.SaveTrialBalanceAsTemplate(bConsolidated, (!bSaveJE), true, true, bClearAccountData,
						                             bClearAccountData, strTemplateName, strTemplatePath);
					}

					admin.dbClose();
				}
				catch (Exception ex)
				{
					if (admin != null)
						admin.dbClose();
					throw ex;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
		/* Admin end */

		/* TB IO data start */
		public void CreateTrialBalanceFromTemplate(string strTBGuid, string strTemplatePathFile, string strServerLocation)
		{
			try
			{
                if (string.IsNullOrEmpty(strTBGuid) || string.IsNullOrEmpty(strTemplatePathFile) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR CreateTrialBalanceFromTemplate: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
				try
				{
					long lTBUID = 0;
					string strAcctDB = string.Empty;

					admin = new AdminDAL(strServerLocation);
					admin.Connect();
					admin.BeginTransaction();

					// CreateTrialBalance returns the new UID and account database name through out
					// parameters. Both must be set before TemplateIO is built on them.
					admin.CreateTrialBalance(strTBGuid, out lTBUID, out strAcctDB);

				    var i = new TemplateIO.TemplateIO(strTBGuid, lTBUID, admin, strAcctDB,
                                                      TemplateIO.TBPackageTYPE.eTB_Template);
					i.ReceiveTrialBalancePackage(strTemplatePathFile);

					// Commit comes only after the package has been fully received, so a failed
					// import leaves no committed half-filled trial balance.
					admin.CommitTransaction();
					admin.dbClose();
				}
				catch (Exception ex)
				{
					if (admin != null)
						admin.dbClose();
					throw ex;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}


        /// <summary>
        /// Imports a trial balance from an MDB file. Before the main conversion it may upgrade the
        /// file through Conversion5x, and it records the file's last-write time as the trial
        /// balance's last update.
        /// </summary>
        public void CreateTrialBalanceFromMDB(string strTBGuid, string strMDBName, string strMDBPath, string strServerLocation, bool bLocalFileRoom)
        {
            try
            {
                if (string.IsNullOrEmpty(strTBGuid) || string.IsNullOrEmpty(strMDBName) || string.IsNullOrEmpty(strMDBPath) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR CreateTrialBalanceFromMDB: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
                AccessDAL.AccessDAL db = null;

                // sError names the stage in progress. On failure it prefixes the message, for
                // example "ERROR CreateTrialBalanceFromMDB: ESTABLISH Access connection. "
                // followed by the inner message.
                var sError = string.Empty;
                try
                {
                    long lTBUID = 0;
                    string strAcctDB = string.Empty;
                    sError = "CREATE TrialBalance entry in SQL. ";

                    admin = new AdminDAL(strServerLocation, bLocalFileRoom);
                    admin.Connect();
                    admin.BeginTransaction();
                    admin.CreateTrialBalance(strTBGuid, out lTBUID, out strAcctDB);

                    sError = "ESTABLISH Access connection. ";
                    // This builds the same path that IsFileExists builds internally. It is kept
                    // here for the error text and for FileInfo.
                    var sChkFile = strMDBPath;
                    if (sChkFile.LastIndexOf("\\") != sChkFile.Length - 1)
                        sChkFile += "\\";
                    sChkFile += strMDBName;

                    // The stage label is still "ESTABLISH Access connection. " at this point, so a
                    // missing file is reported under that stage.
                    var bFileExists = IsFileExists(strMDBName, strMDBPath);
                    if (bFileExists == false)
                        throw new Exception("ACCESS File does not exists or not accessible. (" + sChkFile + ")");

                    var accessFileInfo = new FileInfo(sChkFile);
                    // The UTC last-write time is read before the connection opens and before any
                    // conversion step runs. The timestamp passed on is the one the file had when
                    // found.
                    DateTime dtUpdated = accessFileInfo.LastWriteTimeUtc;

                    db = new AccessDAL.AccessDAL(strMDBName, strMDBPath);
                    db.dbConnect();


                    sError = "CHECK and UPDATE if Pre5x TrialBalance. ";
                    // The conversion to version 5.0 must run before TrialBalanceMDB reads the
                    // file, since it shares the same open connection.
                    var cnv = new Conversion5x(lTBUID, db, strMDBPath, strMDBName, bLocalFileRoom);
                    cnv.ConvertAccessTo50();

                    sError = "CONVERT Access to SQL. ";
                    var m = new TrialBalanceMDB(lTBUID, admin, db, strAcctDB);
                    // The same timestamp is handed to the converter and then written to the trial
                    // balance row, so both agree on the last update.
                    m.SetLastUpdatedDateTime(dtUpdated);
                    m.ConvertToSQL();
                    admin.UpdateTBLastUpdate(lTBUID, dtUpdated);

                    admin.CommitTransaction();
                    // The Access connection is closed before the SQL connection, matching the
                    // order in the catch block.
                    db.dbClose();
                    admin.dbClose();
                }
                catch (Exception ex)
                {
                    if (db != null)
                        db.dbClose();
                    if (admin != null)
                        admin.dbClose();
                    throw new Exception("ERROR CreateTrialBalanceFromMDB: " + sError + ex.Message);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as CreateTrialBalanceFromMDB but for template MDB files. There is no
        /// file-existence check and no last-update timestamp, and AdminDAL is opened without the
        /// local-file-room flag.
        /// </summary>
        public void CreateTrialBalanceFromTemplateMDB(string strTBGuid, string strMDBName, string strMDBPath, string strServerLocation)
        {
            try
            {
                if (string.IsNullOrEmpty(strTBGuid) || string.IsNullOrEmpty(strMDBName) || string.IsNullOrEmpty(strMDBPath) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR CreateTrialBalanceFromTemplateMDB: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
                AccessDAL.AccessDAL db = null;

                try
                {
                    long lTBUID = 0;
                    string strAcctDB = string.Empty;

                    admin = new AdminDAL(strServerLocation);
                    admin.Connect();
                    admin.BeginTransaction();
                    admin.CreateTrialBalance(strTBGuid, out lTBUID, out strAcctDB);

                    db = new AccessDAL.AccessDAL(strMDBName, strMDBPath);
                    db.dbConnect();

                    // Passes true where CreateTrialBalanceFromMDB passes the caller's
                    // bLocalFileRoom value.
                    var cnv = new Conversion5x(lTBUID, db, strMDBPath, strMDBName, true);
                    cnv.ConvertAccessTo50();

                    var m = new TemplateMDB(lTBUID, admin, db, strAcctDB);
                    m.ConvertToSQL();

                    admin.CommitTransaction();
                    db.dbClose();
                    admin.dbClose();
                }
                catch (Exception ex)
                {
                    if (db != null)
                        db.dbClose();
                    if (admin != null)
                        admin.dbClose();
                    throw ex;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Converts an account-grouping MDB into SQL by way of a temporary trial balance created
        /// under a new GUID. strDBModelPath is not checked and may be null or empty.
        /// </summary>
        public void ConvertAccountGroupingTemplateMDB(string strMDBFile, string strMDBPath, string strDBModelPath, string sqlComputerName, int iGroupingListUID)
        {
            try
            {
                if (string.IsNullOrEmpty(strMDBFile) || string.IsNullOrEmpty(strMDBPath) || string.IsNullOrEmpty(sqlComputerName))
                    throw new Exception("ERROR ConvertAccountGroupingTemplateMDB: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
                AccessDAL.AccessDAL db = null;

                try
                {
                    long lTBUID = 0;
                    string strAcctDB = string.Empty;
                    // A fresh GUID gives the temporary trial balance a key that cannot collide
                    // with an existing one.
                    var strTBGuid = Guid.NewGuid().ToString();

                    admin = new AdminDAL(sqlComputerName);
                    admin.Connect();
                    admin.BeginTransaction();
                    admin.CreateTrialBalance(strTBGuid, out lTBUID, out strAcctDB);

                    db = new AccessDAL.AccessDAL(strMDBFile, strMDBPath);
                    db.dbConnect();

                    // Passing -1 for iGroupingListUID skips both the conversion and the deletion
                    // of the temporary trial balance.
                    if (iGroupingListUID != -1)
                    {
                        // Ensures a trailing backslash, so "C:\models" becomes "C:\models\" before
                        // AccountGroupingMDB receives it.
                        var strRelativePath = strMDBPath;
                        if (strRelativePath.LastIndexOf("\\") != strRelativePath.Length - 1)
                            strRelativePath += "\\";
                        var model = new AccountGroupingMDB(lTBUID, iGroupingListUID, strRelativePath, strDBModelPath, admin, db, strAcctDB);
                        model.ConvertToSQL();

                        // The temporary trial balance is removed once the grouping data has been
                        // converted.
                        admin.DeleteTrialBalance(strTBGuid);
                    }

                    db.dbClose();
                    admin.dbClose();
                }
                catch (Exception ex)
                {
                    if (db != null)
                        db.dbClose();
                    if (admin != null)
                        admin.dbClose();
                    throw ex;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary> DEPRECATED! </summary>
        /// <param name="strTBGuid"></param>
        /// <param name="strMDBName"></param>
        /// <param name="strMDBPath"></param>
        /// <param name="strServerLocation"></param>
        /// <param name="bLocalFileRoom"></param>
        public void ConvertTrialBalanceMDB(string strTBGuid, string strMDBName, string strMDBPath, string strServerLocation, bool bLocalFileRoom)
        {
            // Every call throws, so callers must move to CreateTrialBalanceFromMDB.
            try
            {
                throw new Exception("ERROR: Method ConvertTrialBalanceMDB has been deprecated.  Please use CreateTrialBalanceFromMDB.");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a new trial balance under strNewTBGuid and copies the source trial balance's
        /// data into it inside one transaction.
        /// </summary>
        public void CopyTBFromTB(string strSrcTBGuid, string strNewTBGuid, string strServerLocation)
        {
            try
            {
                if (string.IsNullOrEmpty(strSrcTBGuid) || string.IsNullOrEmpty(strNewTBGuid) || string.IsNullOrEmpty(strServerLocation))
                {
                    // Lists each missing argument. An empty source GUID and a null server location
                    // give the base message followed by " (strSrcTBGuid = null/empty)
                    // (strServerLocation = null/empty)".
                    var sError = new StringBuilder();
                    sError.Append("ERROR CopyTBFromTB: null or empty string provided for required string parameters.");
                    if (string.IsNullOrEmpty(strSrcTBGuid))
                        sError.Append(" (strSrcTBGuid = null/empty)");
                    if (string.IsNullOrEmpty(strNewTBGuid))
                        sError.Append(" (strNewTBGuid = null/empty)");
                    if (string.IsNullOrEmpty(strServerLocation))
                        sError.Append(" (strServerLocation = null/empty)");

                    throw new Exception(sError.ToString());
                }


                AdminDAL admin = null;
                try
                {
                    long lSrcTBUID = 0;
                    long lTBUID = 0;
                    string strSrcAcctDB = string.Empty;
                    string strAcctDB = string.Empty;

                    admin = new AdminDAL(strServerLocation);
                    admin.Connect();
                    admin.BeginTransaction();

                    // The target is created before the source is looked up. Both UIDs and account
                    // database names are needed by the copy calls that follow.
                    admin.CreateTrialBalance(strNewTBGuid, out lTBUID, out strAcctDB);
                    admin.GetTrialBalanceInfo(strSrcTBGuid, out lSrcTBUID, out strSrcAcctDB);

                    // The trigger bypass is created before any data is copied and removed only
                    // after both copy steps, so the copy and the timestamp transfer both run with
                    // it in place.
                    admin.CopyTB_CreateTriggerByPass();
                    // Copied data is stamped with the current time converted to UTC.
                    admin.CopyTBFromTB(lSrcTBUID, strSrcAcctDB, lTBUID, strAcctDB, DateTime.Now.ToUniversalTime());
                    admin.CopyTB_CopySourceLastUpdateDT(lSrcTBUID, lTBUID);   //after Copy from source
                    admin.CopyTB_DeleteTriggerByPass();

                    admin.CommitTransaction();
                    admin.dbClose();
                }
                catch (Exception ex)
                {
                    if (admin != null)
                        admin.dbClose();
                    throw ex;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Turns a template MDB into a template file with the same base name in the same folder. It
        /// loads the data into a temporary SQL trial balance, saves that as a template and then
        /// deletes the temporary trial balance.
        /// </summary>
        public void ConvertTrialBalanceTemplateMDB(string strMDBName, string strMDBPath, string strServerLocation)
        {
            try
            {
                if (string.IsNullOrEmpty(strMDBName) || string.IsNullOrEmpty(strMDBPath) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR ConvertTrialBalanceTemplateMDB: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
                AccessDAL.AccessDAL db = null;
                var sError = string.Empty;
                try
                {
                    long lTBUID = 0;
                    string strAcctDB = string.Empty;
                    // A fresh GUID keeps the temporary trial balance separate from any real one.
                    var strTBGuid = Guid.NewGuid().ToString();

                    sError = "CREATE temporary TrialBalance database entry. ";
                    admin = new AdminDAL(strServerLocation);
                    admin.Connect();
                    admin.BeginTransaction();
                    admin.CreateTrialBalance(strTBGuid, out lTBUID, out strAcctDB);

                    sError = "ESTABLISH Access connection. ";
                    db = new AccessDAL.AccessDAL(strMDBName, strMDBPath);
                    db.dbConnect();

                    sError = "CONVERT Access to SQL. ";
                    try
                    {
                        var m = new TemplateMDB(lTBUID, admin, db, strAcctDB);
                        m.ConvertToSQL();
                        // Commit happens right after conversion and before the template is saved,
                        // so the temporary trial balance is already committed when the later steps
                        // run. That is why those steps delete it explicitly.
                        admin.CommitTransaction();
                    }
                    catch (Exception ex)
                    {
                        // Wraps the message, so a full failure reads "ERROR
                        // ConvertTrialBalanceTemplateMDB: CONVERT Access to SQL. ERROR Convert
                        // Access to SQL: " followed by the original message.
                        throw new Exception("ERROR Convert Access to SQL: " + ex.Message);
                    }
                    db.dbClose();

                    sError = "SAVE temporary TrialBalance contents into template file(TBT). ";
                    try
                    {
                        // The flags start as "not final, accounts empty, journal entries empty"
                        // and are then corrected from the row counts and the trial balance type.
                        var bIsTBFinal = false;
                        var bIsAcctEmpty = true;
                        var bIsJEEmpty = true;

                        int iCount = admin.GetTableCount(lTBUID, "journalentryheader", strAcctDB);
                        int iCount2 = admin.GetTableCount(lTBUID, "journalentrydetail", strAcctDB);
                        int iCount3 = admin.GetTableCount(lTBUID, "writeupjournalentry", strAcctDB);
                        // Journal entries count as present if any one of the three journal tables
                        // has a row. For example, counts of 0, 0 and 2 make bIsJEEmpty false.
                        if ((iCount > 0) || (iCount2 > 0) || (iCount3 > 0))
                            bIsJEEmpty = false;

                        if (admin.GetTableCount(lTBUID, "account", strAcctDB) > 0)
                            bIsAcctEmpty = false;

                        if (admin.GetTrialBalanceType(lTBUID) == 1)    //Finalized
                            bIsTBFinal = true;

                        // Only the exact spellings ".mdb" and ".MDB" are removed, wherever they
                        // occur. "Trial.Mdb" stays unchanged, and "a.mdb.bak" becomes "a.bak".
                        strMDBName = strMDBName.Replace(".mdb", string.Empty);
                        strMDBName = strMDBName.Replace(".MDB", string.Empty);
                        var i = new TemplateIO.TemplateIO(strTBGuid, lTBUID, admin, strAcctDB,
                                                          TemplateIO.TBPackageTYPE.eTB_Template);
                        i.SaveTrialBalanceAsTemplate(bIsTBFinal, bIsJEEmpty, true, true, bIsAcctEmpty, bIsAcctEmpty,
                                                     strMDBName, strMDBPath);
                    }
                    catch (Exception ex)
                    {
                        // If saving fails, the committed temporary trial balance is deleted before
                        // the error goes up, so it is not left behind in SQL.
                        admin.DeleteTrialBalance(strTBGuid);
                        throw ex;
                    }

                    sError = "DELETE temporary TrialBalance from SQL database. ";
                    // On success the temporary trial balance is deleted as the last SQL step.
                    admin.DeleteTrialBalance(strTBGuid);

                    admin.dbClose();
                }
                catch (Exception ex)
                {
                    if (db != null)
                        db.dbClose();
                    if (admin != null)
                        admin.dbClose();
                    throw new Exception("ERROR ConvertTrialBalanceTemplateMDB: " + sError + ex.Message);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary> FOR TMS5 CONVERSION TOOL ONLY! </summary>
        /// <param name="sMDBName"></param>
        /// <param name="sMDBPath"></param>
        /// <param name="sServerLocation"></param>
        /// <param name="bLocalFileRoom"></param>
        public void ConvertFullTrialBalanceMDB(string sMDBName, string sMDBPath, string sServerLocation, bool bLocalFileRoom)
        {
            try
            {
                if (string.IsNullOrEmpty(sMDBName) || string.IsNullOrEmpty(sMDBPath) || string.IsNullOrEmpty(sServerLocation))
                    throw new Exception("ERROR ConvertFullTrialBalanceMDB: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
                AccessDAL.AccessDAL db = null;
                var sError = string.Empty;
                try
                {
                    long lTBUID = 0;
                    string strAcctDB = string.Empty;
                    var strTBGuid = Guid.NewGuid().ToString();

                    sError = "CREATE temporary TrialBalance entry in SQL database. ";
                    admin = new AdminDAL(sServerLocation, bLocalFileRoom);
                    admin.Connect();
                    admin.BeginTransaction();
                    admin.CreateTrialBalance(strTBGuid, out lTBUID, out strAcctDB);

                    sError = "ESTABLISH Access connection. ";
                    db = new AccessDAL.AccessDAL(sMDBName, sMDBPath);
                    db.dbConnect();

                    sError = "CONVERT Access to SQL. ";
                    try
                    {
                        var m = new TrialBalanceMDB(lTBUID, admin, db, strAcctDB);
                        m.ConvertToSQL();
                        // As in ConvertTrialBalanceTemplateMDB, the commit comes before the file
                        // is written. The later failure path deletes the temporary trial balance
                        // itself.
                        admin.CommitTransaction();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ERROR Convert Access to SQL: " + ex.Message);
                    }
                    db.dbClose();

                    sError = "SAVE temporary TrialBalance contents into package file(TBF). ";
                    try
                    {
                        // Lowercasing first means every case of ".mdb" is stripped, but the whole
                        // output name is lowercased too. "Client.MDB" becomes "client".
                        sMDBName = sMDBName.ToLower();
                        sMDBName = sMDBName.Replace(".mdb", string.Empty);
                        var i = new TemplateIO.TemplateIO(strTBGuid, lTBUID, admin, strAcctDB,
                                                          TemplateIO.TBPackageTYPE.eTB_Full);   //Note: 5x Access MDB conversion is always full file
                        // Passes false in the slot where SaveFullTrialBalance passes its
                        // bClearAccounts argument.
                        i.CreateFullTrialBalance(sMDBName, sMDBPath, false);
                    }
                    catch (Exception ex)
                    {
                        // Removes the already committed temporary trial balance before rethrowing,
                        // so a failed package write leaves no entry in SQL.
                        admin.DeleteTrialBalance(strTBGuid);
                        throw ex;
                    }

                    sError = "DELETE temporary TrialBalance contents. ";
                    admin.DeleteTrialBalance(strTBGuid);
                    admin.dbClose();
                }
                catch (Exception ex)
                {
                    if (db != null)
                        db.dbClose();
                    if (admin != null)
                        admin.dbClose();
                    throw new Exception("ERROR ConvertFullTrialBalanceMDB: " + sError + ex.Message);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a trial balance under tbGuid and fills it from a full package file in one
        /// transaction. tbGuid itself is not checked for null or empty.
        /// </summary>
        public void CreateFullTrialBalanceFromFile(string tbGuid, string sTBPathFile, string sServerLocation, bool bLocalFileRoom)
        {
            try
            {
                if (string.IsNullOrEmpty(sTBPathFile) || string.IsNullOrEmpty(sServerLocation))
                    throw new Exception("ERROR CreateFullTrialBalanceFromFile: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
                var sError = string.Empty;
                try
                {
                    long lTBUID = 0;
                    string strAcctDB = string.Empty;

                    // Each stage label is used in the wrapped message if that stage fails.
                    sError = "CREATE TrialBalance entry in SQL database. ";
                    admin = new AdminDAL(sServerLocation, bLocalFileRoom);
                    admin.Connect();
                    admin.BeginTransaction();
                    admin.CreateTrialBalance(tbGuid, out lTBUID, out strAcctDB);

                    sError = "RECEIVE TrialBalance package (ADD to SQL database). ";
                    var i = new TemplateIO.TemplateIO(tbGuid, lTBUID, admin, strAcctDB,
                                                      TemplateIO.TBPackageTYPE.eTB_Full);
                    i.ReceiveTrialBalancePackage(sTBPathFile);

                    admin.CommitTransaction();
                    admin.dbClose();
                }
                catch (Exception ex)
                {
                    if (admin != null)
                        admin.dbClose();
                    throw new Exception("ERROR CreateFullTrialBalanceFromFile: " + sError + ex.Message);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /* TB IO data end */

        public void SaveFullTrialBalance(string strTBGuid, string strFileName, string strFilePath, bool bClearAccounts, string strServerLocation)
        {
            try
            {
                if (string.IsNullOrEmpty(strTBGuid) || string.IsNullOrEmpty(strFileName) || string.IsNullOrEmpty(strFilePath) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR SaveFullTrialBalance: null or empty string provided for required string parameters.");

                AdminDAL admin = null;
                try
                {
                    admin = new AdminDAL(strServerLocation);
                    admin.Connect();

                    long lTBUID;
                    string strDBName;
                    admin.GetTrialBalanceInfo(strTBGuid, out lTBUID, out strDBName);
                    if (strDBName != string.Empty)
                    {
                        var i = new TemplateIO.TemplateIO(strTBGuid, lTBUID, admin, strDBName,
                                                          TemplateIO.TBPackageTYPE.eTB_Full);
                        i.CreateFullTrialBalance(strFileName, strFilePath, bClearAccounts);
                    }

                    admin.dbClose();
                }
                catch (Exception ex)
                {
                    if (admin != null)
                        admin.dbClose();
                    // Wraps any failure under this method's name. There are no stage labels here,
                    // unlike the MDB conversions.
                    throw new Exception("ERROR SaveFullTrialBalance: " + ex.Message);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /* Rollforward start */
        public void RollForwardTrialBalance(string strSrcTBGuid, string strNewTBGuid, string strJESettingXML, string strServerLocation, bool isCentral = false)
        {
            try
            {
                if (string.IsNullOrEmpty(strSrcTBGuid) || string.IsNullOrEmpty(strNewTBGuid) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR RollForwardTrialBalance: null or empty string provided for required string parameters.");

                // The using block disposes the DAL on every exit. If any step throws,
                // CommitTransaction is never reached.
                using (var rollForwardDAL = new RollForwardDAL(strServerLocation, isCentral))
                {
                    rollForwardDAL.Connect();
                    rollForwardDAL.BeginTransaction();

                    long lUID;
                    long lSrcUID;
                    string strAcctDB;
                    string strSrcAcctDB;
                    rollForwardDAL.CreateTrialBalance(strNewTBGuid, out lUID, out strAcctDB);
                    rollForwardDAL.GetTrialBalanceInfo(strSrcTBGuid, out lSrcUID, out strSrcAcctDB);
                    // The new trial balance starts as a copy of the source, stamped with the
                    // current UTC time. RollForward then works on that copy.
                    rollForwardDAL.RF_CopyTBFromTB(lSrcUID, strSrcAcctDB, lUID, strAcctDB, DateTime.Now.ToUniversalTime());

                    var rf = new RollForward.RollForward(lUID, rollForwardDAL, lSrcUID, strSrcAcctDB, strAcctDB);
                    // The journal entry setting is optional. An empty or null string skips it, and
                    // when given it must be applied before RollForwardTrialBalance runs.
                    if (!string.IsNullOrEmpty(strJESettingXML))
                        rf.SetupJESetting(strJESettingXML);

                    rf.RollForwardTrialBalance();

                    rollForwardDAL.CommitTransaction();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as RollForwardTrialBalance, with extra year-end, column, account-group and
        /// retained-earnings inputs passed to the roll-forward before it runs.
        /// </summary>
        public void RollForwardWUTrialBalance(string strSrcTBGuid, string strNewTBGuid, string strJESettingXML, bool bYearEnd, int nColID, int nAcctGroupID, int nRetainedEarningsID, string strServerLocation, bool isCentral = false)
        {
            try
            {
                if (string.IsNullOrEmpty(strSrcTBGuid) || string.IsNullOrEmpty(strNewTBGuid) || string.IsNullOrEmpty(strServerLocation))
                    throw new Exception("ERROR RollForwardTrialBalance: null or empty string provided for required string parameters.");

                using (var rollForwardDAL = new RollForwardDAL(strServerLocation, isCentral))
                {
                    rollForwardDAL.Connect();
                    rollForwardDAL.BeginTransaction();

                    long lUID;
                    long lSrcUID;
                    string strAcctDB;
                    string strSrcAcctDB;
                    rollForwardDAL.CreateTrialBalance(strNewTBGuid, out lUID, out strAcctDB);
                    rollForwardDAL.GetTrialBalanceInfo(strSrcTBGuid, out lSrcUID, out strSrcAcctDB);
                    rollForwardDAL.RF_CopyTBFromTB(lSrcUID, strSrcAcctDB, lUID, strAcctDB, DateTime.Now.ToUniversalTime());

                    var rf = new RollForward.RollForward(lUID, rollForwardDAL, lSrcUID, strSrcAcctDB, strAcctDB);
                    // SetupWUTB runs before SetupJESetting and before the roll-forward, so both
                    // settings are in place when RollForwardTrialBalance executes.
                    rf.SetupWUTB(bYearEnd, nColID, nAcctGroupID, nRetainedEarningsID);

                    if (!string.IsNullOrEmpty(strJESettingXML))
                        rf.SetupJESetting(strJESettingXML);

                    rf.RollForwardTrialBalance();

                    rollForwardDAL.CommitTransaction();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /* Rollforward end */

        public bool ValidateTBDatabaseVersions(string SQLInstanceMachineName, bool ValidateCentralDatabases, out string strMessage)
        {
            try
            {
                using (new FunctionTimer(5u, SQLInstanceMachineName, null))
                {
                    // strMessage is cleared first, so a successful run returns an empty message.
                    strMessage = string.Empty;

                    try
                    {
                        if (string.IsNullOrEmpty(SQLInstanceMachineName))
                            throw new Exception("ERROR ValidateTBDatabaseVersions: null or empty values provided for required parameters.");

                        // The second constructor argument is the inverse of
                        // ValidateCentralDatabases.
                        var threshold = !ValidateCentralDatabases;
                        using (var sqlDataAccess = new SqlTbAdminDataAccessLayer(SQLInstanceMachineName, threshold))
                        {
                            sqlDataAccess.Connect();
                            // The admin database is checked first. If it fails, the per-database
                            // checks are never reached.
                            if (!sqlDataAccess.CheckMinimumVersionsForSync(out strMessage, "Tb_Admin_Login"))
                                return false;

                            // Each Bin row's DatabaseName is cast straight to string. A DBNull
                            // value there fails the cast and comes back as the wrapped exception.
                            var binDatabases = sqlDataAccess.GetData("Bin", new data.SubsetPattern(), null, new List<string>()).Rows.Cast<DataRow>().Select(dr => (string)dr["DatabaseName"]);
                            foreach (var binDb in binDatabases)
                            {
                                // Each database gets its own connection, which is disposed before
                                // the next one opens. The loop stops at the first database that
                                // fails.
                                using (var sqlSecondaryDataAccess = new SqlTbBinDataAccessLayer(SQLInstanceMachineName, binDb))
                                {
                                    sqlSecondaryDataAccess.Connect();
                                    if (!sqlSecondaryDataAccess.CheckMinimumVersionsForSync(out strMessage, "Tb_Bin_Login"))
                                        return false;
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // The exception is traced before being wrapped, so the trace keeps the
                        // original exception while the caller gets only its message text.
                        GaldalinTrace.WriteException(ex);
                        throw new Exception("ERROR ValidateTBDatabaseVersions: " + ex.Message);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Runs the style cleanup on the named workbook and returns the resulting TMSStatus value
        /// as an int.
        /// </summary>
        public int CleanUpOpenExcelWorkbook(string sExcelFileName, bool bWPClosing, bool bSignoffReviewer)
        {
            try
            {
                if (string.IsNullOrEmpty(sExcelFileName))
                    throw new Exception("ERROR CleanUpOpenExcelWorkbook: null or empty string provided for required string parameter.");

                try
                {
                    var cleanUpStyle = new ExcelUtility();
                    // The reviewer sign-off and closing flags must be set before CleanUpStyles
                    // runs, since they are passed in separately and not as arguments to that call.
                    cleanUpStyle.SetWPInfo(bSignoffReviewer, bWPClosing);

                    // eSaveNoReduce, eReturnWP and eSignoffReduceCancel pass through unchanged. Any other status is
                    // reported as eReduceStyles.
                    switch (cleanUpStyle.CleanUpStyles(sExcelFileName))
                    {
                        case TMSStatus.eSaveNoReduce:
                            return (int) TMSStatus.eSaveNoReduce;
                        case TMSStatus.eReturnWP:
                            return (int) TMSStatus.eReturnWP;
                        case TMSStatus.eSignoffReduceCancel:
                            return (int) TMSStatus.eSignoffReduceCancel;
                        default:
                            return (int) TMSStatus.eReduceStyles;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the cleanup is rethrown with this method's name as a prefix
                    // on the original message.
                    throw new Exception("ERROR CleanUpOpenExcelWorkbook: " + ex.Message);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
	}
}
