/*
 * Reads and changes the SQL Server tables of a workpaper bin database while a binder is synced.
 * Each method either runs inline T-SQL scoped by a file room and binder key pair or calls a stored
 * procedure. Every SqlCommand built here is bound to the inherited Connection and Transaction, so
 * its changes join whatever transaction the base class holds. Lists of workpaper keys become a
 * one-column DataTable, which is bulk-copied into a session temp table and joined in SQL. Call
 * order matters: #selectedWorkpapers must exist before the assignment and current-editor steps,
 * and DocHist rows that PreProcessAssignments marks with bit 16 are later kept or deleted by
 * ProcessAssignments, which then clears the mark.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Services.Version;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer
{
    /// <summary>
    /// Each public method opens one SqlCommand and disposes it before returning. Apart from the
    /// session temp tables that the list-based methods create, no state is kept between calls.
    /// </summary>
    internal class SqlWmBinDataAccessLayer : SqlDataAccessLayer, IWmBinDataAccessLayer
    {
        #region Constructors ---------------------------------------------------

        /// <summary>
        /// Stores the server and database names first, then sets ConnectionString once from
        /// GetConnectionString(false). In this class ConnectionString is assigned only here.
        /// </summary>
        public SqlWmBinDataAccessLayer(string computerName, string databaseName)
        {
            ComputerName = computerName;
            DatabaseName = databaseName;
            ConnectionString = GetConnectionString(false);
        }

        #endregion Constructors ------------------------------------------------
        #region Overridden Properties ------------------------------------------

        protected override bool IgnoreForeignKeyConstraints
        {
            get { return true; }
        }

        protected override string VersionCompatibilityKey
        {
            get { return "Wm_Bin_Sync"; }
        }

        #endregion Overridden Properties ---------------------------------------
        #region Public Methods -------------------------------------------------

        /// <summary>
        /// Asks the version client for the WorkpaperManagementBin version and passes it to
        /// USP_CheckDBVersion, then reads the procedure's return code. A negative code throws,
        /// naming the database and the version read by GetDatabaseVersion. Zero or a positive code
        /// returns normally. The version client is created for ComputerName and disposed at the end
        /// of the outer using block.
        /// </summary>
        public override void CheckApplicationVersionAgainstDatabase()
        {
            using (var versionClient = new VersionClientFactory().CreateVersionClient(ComputerName))
            {
                using (var command = new SqlCommand("USP_CheckDBVersion", Connection, Transaction))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@BinderVersion", versionClient.GetVersionOf(VersionDatabaseType.WorkpaperManagementBin));
                    // A ReturnValue parameter needs no name. After ExecuteNonQuery it holds the
                    // integer that the procedure RETURNs.
                    SqlParameter retValParam = new SqlParameter { Direction = ParameterDirection.ReturnValue };
                    command.Parameters.Add(retValParam);
                    command.ExecuteNonQuery();
                    
                    if ((int)retValParam.Value < 0)
                    {
                            throw new Exception(string.Format("Database [{0}, {1}] requires a higher software version.", DatabaseName, GetDatabaseVersion()));
                    }
                }
            }
        }

        /// <summary>
        /// Collects every TrialBalance key stored for the file room and binder, in the order the
        /// reader returns them. When no row matches, the result is an empty list rather than null.
        /// </summary>
        public List<TrialBalanceGuid> GetTrialBalanceGuids(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            List<TrialBalanceGuid> trialBalanceGuids = new List<TrialBalanceGuid>();
            // NOLOCK reads without taking shared locks, so rows written by other transactions that
            // have not yet committed can appear in the result.
            const string commandText = "SELECT trialBalanceGuid FROM TrialBalance (NOLOCK) WHERE LfrGuid = @FileRoomGuid AND Bid=@BinderGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var trialBalanceGuid = (TrialBalanceGuid) reader.GetGuid("TrialBalanceGuid");
                        trialBalanceGuids.Add(trialBalanceGuid);
                    }   
                }
            }
            return trialBalanceGuids;
        }

        /// <summary>
        /// Returns the key from the first matching row and leaves on that first read, so any
        /// further matches are ignored. Returns null when no row matches the file room, binder and
        /// workpaper triple.
        /// </summary>
        public TrialBalanceGuid GetTrialBalanceGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            const string commandText = "SELECT trialBalanceGuid FROM TrialBalance (NOLOCK) WHERE LfrGuid = @FileRoomGuid AND Bid=@BinderGuid AND did=@WorkpaperGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.AddWithValue("@WorkpaperGuid", (Guid) workpaperGuid);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var trialBalanceGuid = (TrialBalanceGuid) reader.GetGuid("TrialBalanceGuid");
                        return trialBalanceGuid;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes every TrialBalance row for the triple. When nothing matches, nothing is deleted
        /// and no error is raised.
        /// </summary>
        public void DeleteTrialBalanceGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            const string commandText = "DELETE TrialBalance WHERE LfrGuid = @FileRoomGuid AND Bid=@BinderGuid AND did=@WorkpaperGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.AddWithValue("@WorkpaperGuid", (Guid) workpaperGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stores the trial balance key under the same file room, binder and workpaper triple that
        /// GetTrialBalanceGuid and DeleteTrialBalanceGuid later use for lookup and removal.
        /// </summary>
        public void InsertTrialBalanceGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid,
                                           TrialBalanceGuid trialBalanceGuid)
        {
            const string commandText = "USP_TrialBalance_Ins";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Lfrguid", (Guid) fileRoomGuid);
                command.Parameters.AddWithValue("@Bid", (Guid) binderGuid);
                command.Parameters.AddWithValue("@Did", (Guid) workpaperGuid);
                command.Parameters.AddWithValue("@TrialBalanceGuid", (Guid) trialBalanceGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns KCBid from the first KnowledgeCoach row for the file room and binder, or null
        /// when the pair has no row.
        /// </summary>
        public KnowledgeCoachBinderGuid GetKnowledgeCoachBinderGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            const string commandText = "SELECT KCBid FROM KnowledgeCoach (NOLOCK) WHERE LfrGuid = @FileRoomGuid AND Bid=@BinderGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var knowledgeCoachBinderGuid = (KnowledgeCoachBinderGuid) reader.GetGuid("KCBid");
                        return knowledgeCoachBinderGuid;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the KnowledgeCoach row in step with the binder's documents in one batch. If any
        /// Doc or DocConflict row of the binder has doctype 2000 and bit 1 of dbflag clear, the row
        /// is inserted, but only when none exists yet, so repeated calls add no duplicate. If no
        /// such document exists, USP_KnowledgeCoach_Del runs. The given key is used only on the
        /// insert path.
        /// </summary>
        public void InsertOrDeleteKnowledgeCoachBinderGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, KnowledgeCoachBinderGuid knowledgeCoachBinderGuid)
        {
            // string.Format puts the same value, 2000, into both {0} and {1}, so Doc and
            // DocConflict are tested for the same doctype. The keys themselves stay SQL
            // parameters.
            string commandText = string.Format(
                @"
IF (EXISTS(SELECT did 
    FROM Doc (NOLOCK) 
    WHERE LfrGuid = @FileRoomGuid 
      AND Bid=@BinderGuid
      AND dbflag & 1 = 0
      AND doctype = {0}) OR
    EXISTS(SELECT did 
    FROM DocConflict (NOLOCK) 
    WHERE LfrGuid = @FileRoomGuid 
      AND Bid=@BinderGuid
      AND dbflag & 1 = 0
      AND doctype = {1}))
BEGIN
    IF (NOT EXISTS(SELECT KCBid FROM KnowledgeCoach (NOLOCK) WHERE LfrGuid = @FileRoomGuid AND Bid=@BinderGuid))
    BEGIN
        EXEC [USP_KnowledgeCoach_Ins] @BinderGuid, @FileRoomGuid, @KnowledgeCoachBinderGuid
    END
END
ELSE
BEGIN
    EXEC [USP_KnowledgeCoach_Del] @BinderGuid, @FileRoomGuid
END", 2000, 2000);

            // The same @BinderGuid and @FileRoomGuid values feed both EXISTS tests and both
            // procedure calls.
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.AddWithValue("@KnowledgeCoachBinderGuid", (Guid) knowledgeCoachBinderGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// USP_Bin_SyncBackupFileRoomSel writes the backup file room for the given file room into a
        /// local variable, and the binder is then looked up under that backup file room. Returns
        /// true as soon as one row is read and false when the result set is empty.
        /// </summary>
        public bool BackupBinderExists(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            const string commandText = @"
DECLARE @l_uiBackupFRID UNIQUEIDENTIFIER 
EXEC [USP_Bin_SyncBackupFileRoomSel] @FileRoomGuid, @l_uiBackupFRID OUTPUT 
SELECT * FROM Binder (NOLOCK) WHERE lfrguid = @l_uiBackupFRID AND bid = @BinderGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);

                using (var reader = command.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the binder's copy under the backup file room: dependent tables go first, then
        /// Doc, then Binder. It then clears bit 256 of the binder's dbflag in an admin database.
        /// When LU_FileRoomType is 1, CentralAdmin is updated by binder key alone; otherwise
        /// LocalAdmin is updated by binder and the given file room. Example: dbflag 257 becomes 1,
        /// and 1 stays 1.
        /// </summary>
        public void DeleteBinderBackup(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            const string commandText =
                @"
DECLARE @l_uiBackupFRID UNIQUEIDENTIFIER
EXEC [USP_Bin_SyncBackupFileRoomSel] @FileRoomGuid, @l_uiBackupFRID OUTPUT 
DELETE DocConflict WHERE lfrguid = @l_uiBackupFRID AND bid = @BinderGuid
DELETE DocSignOff WHERE lfrguid = @l_uiBackupFRID AND bid = @BinderGuid
DELETE NoteTo WHERE lfrguid = @l_uiBackupFRID AND bid = @BinderGuid
DELETE DocNote WHERE lfrguid = @l_uiBackupFRID AND bid = @BinderGuid
DELETE DocHist WHERE lfrguid = @l_uiBackupFRID AND bid = @BinderGuid
DELETE Doc WHERE lfrguid = @l_uiBackupFRID AND bid = @BinderGuid
DELETE Binder WHERE lfrguid = @l_uiBackupFRID AND bid = @BinderGuid
IF (SELECT FileRoomType FROM LU_FileRoomType (NOLOCK)) = 1
BEGIN
	UPDATE CentralAdmin..Binder SET dbflag = dbflag & ~256 WHERE bid = @BinderGuid
END
ELSE
BEGIN
	UPDATE LocalAdmin..Binder SET dbflag = dbflag & ~256 WHERE bid = @BinderGuid AND lfrguid = @FileRoomGuid
END";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.ExecuteNonQuery();
            }
        }
        
        /// <summary>
        /// Reads the answer of USP_SyncDocBackupExists from its bit output parameter once execution
        /// has finished.
        /// </summary>
        public bool BackupDocExists(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            const string commandText = "USP_SyncDocBackupExists";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_uiLFRID", (Guid) fileRoomGuid);
                command.Parameters.AddWithValue("@i_uiBID", (Guid) binderGuid);
                command.Parameters.AddWithValue("@i_uiDID", (Guid) workpaperGuid);
                SqlParameter backupExists = new SqlParameter
                                                {
                                                    ParameterName = "@o_bBackupExists",
                                                    SqlDbType = SqlDbType.Bit,
                                                    Direction = ParameterDirection.Output
                                                };
                command.Parameters.Add(backupExists);
                command.ExecuteNonQuery();
                return (bool) backupExists.Value;
            }
        }

        /// <summary>
        /// Uses the same three keys as BackupDocExists, CommitDoc and RollbackDoc, so all four
        /// procedures address one workpaper the same way.
        /// </summary>
        public void BackupDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            const string commandText = "USP_SyncDocBackup";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_uiLFRID", (Guid) fileRoomGuid);
                command.Parameters.AddWithValue("@i_uiBID", (Guid) binderGuid);
                command.Parameters.AddWithValue("@i_uiDID", (Guid) workpaperGuid);
                command.ExecuteNonQuery();
            }
        }
        
        /// <summary>
        /// Commits through USP_SyncDocCommit and also passes lastWriteTime as the file's modified
        /// time. The value is sent exactly as given; it is not converted to UTC here.
        /// </summary>
        public void CommitDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid, DateTime lastWriteTime)
        {
            const string commandText = "USP_SyncDocCommit";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_uiLFRID", (Guid) fileRoomGuid);
                command.Parameters.AddWithValue("@i_uiBID", (Guid) binderGuid);
                command.Parameters.AddWithValue("@i_uiDID", (Guid) workpaperGuid);
                command.Parameters.AddWithValue("@i_dtFileModifiedDateTime", lastWriteTime);
                command.ExecuteNonQuery();
            }
        }
        
        /// <summary>
        /// Calls USP_SyncDocRollback with the same file room, binder and workpaper keys that
        /// BackupDoc and CommitDoc take.
        /// </summary>
        public void RollbackDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            const string commandText = "USP_SyncDocRollback";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_uiLFRID", (Guid) fileRoomGuid);
                command.Parameters.AddWithValue("@i_uiBID", (Guid) binderGuid);
                command.Parameters.AddWithValue("@i_uiDID", (Guid) workpaperGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts a Binder row with only the binder and file room keys, so every other column
        /// takes its table default. The #DisableBinderInsertTrigger temp table is created in the
        /// same batch just before the insert and dropped just after, so it exists in the session
        /// only while the insert runs.
        /// </summary>
        public void InsertBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            const string commandText = @"
CREATE TABLE #DisableBinderInsertTrigger (Disabled int)
INSERT INTO Binder (bid, lfrguid) VALUES (@BinderGuid, @FileRoomGuid)
DROP TABLE #DisableBinderInsertTrigger";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Clears the binder's tab rows, document-detail rows and sync history under the given file
        /// room. TabNoteTo and TabNote are deleted before Tab, and NoteTo before DocNote. The Doc
        /// and Binder rows themselves are left in place.
        /// </summary>
        public void DeleteBinderBinInformation(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            const string commandText =
                @"
DELETE TabNoteTo WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid
DELETE TabNote WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid
DELETE Tab WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid

DELETE DocConflict WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid
DELETE DocSignOff WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid
DELETE NoteTo WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid
DELETE DocNote WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid
DELETE DocHist WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid

DELETE SyncHist WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes the sign-offs, note recipients, notes, history and trial balance rows of one
        /// workpaper. NoteTo goes before DocNote because NoteTo rows are found by joining to
        /// DocNote on did, and that join would find nothing once the DocNote rows were gone.
        /// </summary>
        public void DeleteWorkpaperChildren(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            const string commandText =
                @"
DELETE DocSignOff 
WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid AND did = @WorkpaperGuid
DELETE NoteTo FROM NoteTo INNER JOIN DocNote ON (NoteTo.docnoteguid = DocNote.docnoteguid AND NoteTo.bid = DocNote.bid AND NoteTo.lfrguid = DocNote.lfrguid)
WHERE NoteTo.lfrguid = @FileRoomGuid AND NoteTo.bid = @BinderGuid AND DocNote.did = @WorkpaperGuid
DELETE DocNote 
WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid AND did = @WorkpaperGuid
DELETE DocHist 
WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid AND did = @WorkpaperGuid
DELETE TrialBalance 
WHERE lfrguid = @FileRoomGuid AND bid = @BinderGuid AND did = @WorkpaperGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.AddWithValue("@WorkpaperGuid", (Guid) workpaperGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Does the same cleanup for many workpapers through the #workpaperChildrenToDelete temp
        /// table, again deleting NoteTo ahead of DocNote. Unlike the single-workpaper overload,
        /// this batch deletes no TrialBalance rows. An empty list gives an empty temp table, so
        /// every join matches nothing.
        /// </summary>
        public void DeleteWorkpaperChildren(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, List<WorkpaperGuid> workpaperGuids)
        {
            DataTable workpaperGuidsTable = CreateWorkpaperGuidDataTable(workpaperGuids);
            // CreateTempTable and DropTempTable take the bare name, while CopyBulk and the SQL use
            // the '#' form of the same table.
            CreateTempTable("workpaperChildrenToDelete", workpaperGuidsTable);
            CopyBulk("#workpaperChildrenToDelete", workpaperGuidsTable);
            const string commandText =
                @"
DELETE DocSignOff 
FROM DocSignOff 
INNER JOIN #workpaperChildrenToDelete
   ON [#workpaperChildrenToDelete].workpaperGuid = DocSignOff.did
WHERE lfrguid = @FileRoomGuid 
  AND bid = @BinderGuid

DELETE NoteTo 
FROM NoteTo 
INNER JOIN DocNote 
   ON (NoteTo.docnoteguid = DocNote.docnoteguid 
   AND NoteTo.bid = DocNote.bid 
   AND NoteTo.lfrguid = DocNote.lfrguid)
INNER JOIN #workpaperChildrenToDelete
   ON [#workpaperChildrenToDelete].workpaperGuid = DocNote.did
WHERE NoteTo.lfrguid = @FileRoomGuid 
  AND NoteTo.bid = @BinderGuid

DELETE DocNote 
FROM DocNote
INNER JOIN #workpaperChildrenToDelete
   ON [#workpaperChildrenToDelete].workpaperGuid = DocNote.did
WHERE lfrguid = @FileRoomGuid 
  AND bid = @BinderGuid

DELETE DocHist 
FROM DocHist
INNER JOIN #workpaperChildrenToDelete
   ON [#workpaperChildrenToDelete].workpaperGuid = DocHist.did
WHERE lfrguid = @FileRoomGuid 
  AND bid = @BinderGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.ExecuteNonQuery();
            }
            // Runs only after ExecuteNonQuery returns; an exception from the delete skips this
            // drop.
            DropTempTable("workpaperChildrenToDelete");
        }

        /// <summary>
        /// Matches the given keys against DocConflict.newdocguid, not did, within the file room and
        /// binder.
        /// </summary>
        public void DeleteWorkpaperConflicts(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, List<WorkpaperGuid> conflictWorkpaperGuids)
        {
            DataTable workpaperGuidsTable = CreateWorkpaperGuidDataTable(conflictWorkpaperGuids);
            CreateTempTable("conflictWorkpapersToDelete", workpaperGuidsTable);
            CopyBulk("#conflictWorkpapersToDelete", workpaperGuidsTable);
            const string commandText =
                @"
DELETE DocConflict
FROM DocConflict
INNER JOIN #conflictWorkpapersToDelete
   ON [#conflictWorkpapersToDelete].workpaperGuid = DocConflict.newdocguid
WHERE lfrguid = @FileRoomGuid 
  AND bid = @BinderGuid";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (System.Guid)fileRoomGuid);
                command.AddWithValue("@BinderGuid", (System.Guid)binderGuid);
                command.ExecuteNonQuery();
            }
            DropTempTable("conflictWorkpapersToDelete");
        }

        /// <summary>
        /// Points checkoutlocation at the central file room for binder documents whose checkoutby
        /// equals the Guid.Empty text formatted into the query. Rows already located at the central
        /// file room are left untouched.
        /// </summary>
        public void SetBinderCentralFileroom(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, FileRoomGuid centralFileRoomGuid)
        {
            string commandText = string.Format(
                @"
UPDATE DOC SET checkoutlocation = @CentralFileRoomGuid
WHERE checkoutby = '{0:B}' 
  AND checkoutlocation <> @CentralFileRoomGuid 
  AND bid = @BinderGuid 
  AND lfrguid = @FileRoomGuid", Guid.Empty);
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.AddWithValue("@CentralFileRoomGuid", (Guid) centralFileRoomGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds one DocHist row for the workpaper, copying checkoutby from Doc as the performer and
        /// storing dbFlag. The version comes from the workpaper's highest existing DocHist version:
        /// no history or a highest version below 1 gives 1, dbFlag 0 adds .0001, and any other flag
        /// adds 1. Example: a highest version of 2.0003 gives 2.0004 with dbFlag 0 and 3.0003 with
        /// dbFlag 16. If the Doc row is missing, the SELECT yields no group and nothing is
        /// inserted.
        /// </summary>
        public void InsertDocHist(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, 
                                  WorkpaperGuid workpaperGuid, int dbFlag)
        {
            // The INSERT names no columns, so the select list must stay in DocHist's column order.
            // That is the same order PreProcessAssignments lists explicitly.
            const string commandText = @"
INSERT INTO DocHist 
SELECT 
    newid(), 
    @BinderGuid, 
    @FileRoomGuid,  
    @WorkpaperGuid, 
    24, 
    GETUTCDATE(), 
    '', 
    '', 
    checkoutby, 
    @DbFlag, 
    CASE WHEN MAX(DocHist.Version) IS NULL OR MAX(DocHist.Version) < 1 THEN 1 
         WHEN @DbFlag = 0 THEN MAX(DocHist.Version) + .0001 
         ELSE MAX(DocHist.Version) + 1 
    END 
FROM Doc (NOLOCK)
LEFT JOIN DocHist (NOLOCK)
 ON (Doc.bid = DocHist.bid 
 AND Doc.LfrGuid = DocHist.LfrGuid 
 AND Doc.did = DocHist.did)
WHERE Doc.bid = @BinderGuid 
  AND Doc.lfrguid = @FileRoomGuid 
  AND Doc.did = @WorkpaperGuid 
GROUP BY Doc.did, Doc.checkoutby";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.AddWithValue("@WorkpaperGuid", (Guid) workpaperGuid);
                command.AddWithValue("@DbFlag", dbFlag);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Does nothing at all for an empty list. Otherwise one batch first runs the same
        /// checkoutlocation update as SetBinderCentralFileroom. It then writes a DocHist row, with
        /// dbflag 16 and the staff key as performer, for each listed workpaper whose
        /// assigntolocation is the zero Guid and that is checked out at this file room. Those
        /// bit-16 rows are what ProcessAssignments later keeps or deletes.
        /// </summary>
        public void PreProcessAssignments(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, StaffGuid staffGuid, FileRoomGuid centralFileRoomGuid, List<WorkpaperGuid> workpapersGivingCurrentEditor)
        {
            if (workpapersGivingCurrentEditor.Any())
            {
                DataTable workpaperGuidsGivingCeTable = CreateWorkpaperGuidDataTable(workpapersGivingCurrentEditor);
                CreateTempTable("givingCe", workpaperGuidsGivingCeTable);
                CopyBulk("#givingCe", workpaperGuidsGivingCeTable);

                // Each new row's version is 1 when the workpaper has no history or its highest
                // version is under 1; otherwise it is the highest version plus .0001. For example,
                // 1.5 becomes 1.5001 and 0.5 becomes 1. GROUP BY Doc.did yields one row per
                // workpaper, however many history rows it has.
                string commandText = string.Format(
                    @"
UPDATE DOC SET checkoutlocation = @CentralFileRoomGuid
WHERE checkoutby = '{0:B}' 
  AND checkoutlocation <> @CentralFileRoomGuid 
  AND bid = @BinderGuid 
  AND lfrguid = @FileRoomGuid

INSERT INTO DocHist (
    dochistguid, 
    bid, 
	lfrguid, 
	did, 
	trantype, 
	dttran, 
	docname, 
	docindex, 
	performedby, 
	dbflag, 
	version)
SELECT
	newid(), 
	@BinderGuid, 
	@FileRoomGuid, 
	Doc.did, 
	24, 
	GETUTCDATE(), 
	'', 
	'', 
	@StaffGuid, 
	16, 	
	CASE
		WHEN MAX(DocHist.Version) IS NULL OR MAX(DocHist.Version) < 1 THEN 1 
        ELSE MAX(DocHist.Version) + .0001
	END
FROM Doc (NOLOCK)
INNER JOIN #givingCe
  ON Doc.did = [#givingCe].workpaperGuid
LEFT JOIN DocHist (NOLOCK)
 ON (Doc.bid = DocHist.bid 
 AND Doc.LfrGuid = DocHist.LfrGuid 
 AND Doc.did = DocHist.did)
WHERE Doc.bid 	  = @BinderGuid
  AND Doc.LfrGuid = @FileRoomGuid
  AND assigntolocation = '00000000-0000-0000-0000-000000000000' 
  AND checkoutlocation = @FileRoomGuid
GROUP BY Doc.did", Guid.Empty);
                using (var command = new SqlCommand(commandText, Connection, Transaction))
                {
                    command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                    command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                    command.AddWithValue("@StaffGuid", (Guid) staffGuid);
                    command.AddWithValue("@CentralFileRoomGuid", (Guid) centralFileRoomGuid);
                    command.ExecuteNonQuery();
                }
                DropTempTable("givingCe");
            }
        }

        /// <summary>
        /// Needs #selectedWorkpapers to exist already, from CreateSelectedWorkpapersTempTable. It
        /// creates #receivingCe and #givingCe itself, and PreProcessAssignments drops its own
        /// #givingCe before returning. Assignments run before the current-editor swaps, so the
        /// swaps compare against the checkoutlocation values that the assignment step just wrote.
        /// </summary>
        public void ProcessAssignments(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, StaffGuid staffGuid, FileRoomGuid remoteFileRoomGuid, StaffGuid remoteStaffGuid, List<WorkpaperGuid> workpapersReceivingCurrentEditor, List<WorkpaperGuid> workpapersGivingCurrentEditor)
        {
            DataTable workpaperGuidsReceivingCeTable = CreateWorkpaperGuidDataTable(workpapersReceivingCurrentEditor);
            DataTable workpaperGuidsGivingCeTable = CreateWorkpaperGuidDataTable(workpapersGivingCurrentEditor);
            CreateTempTable("receivingCe", workpaperGuidsReceivingCeTable);
            CreateTempTable("givingCe", workpaperGuidsGivingCeTable);
            CopyBulk("#receivingCe", workpaperGuidsReceivingCeTable);
            CopyBulk("#givingCe", workpaperGuidsGivingCeTable);

            // In the assignment step, each selected workpaper with a non-zero assigntolocation
            // gets its assignee as current editor, and both assign columns reset to the zero Guid.
            // After the swaps, bit-16 DocHist rows for workpapers in neither list are deleted, and
            // the bit is cleared on the rest. dbflag ^ (16 & dbflag) removes 16 only where it is
            // set, so 21 becomes 5.
            const string commandText =
                @"
DECLARE @nullguid UNIQUEIDENTIFIER
SELECT @nullguid = '00000000-0000-0000-0000-000000000000'

--Process Assignments
UPDATE Doc
SET
    checkoutlocation = assigntolocation,
    checkoutby = assignto,
    assigntolocation = @nullguid,
    assignto = @nullguid
FROM Doc 
INNER JOIN #selectedWorkpapers
ON Doc.did = [#selectedWorkpapers].workpaperGuid
WHERE lfrguid = @FileRoomGuid
  AND bid = @BinderGuid
  AND assigntolocation != @nullguid

--Process Receiving Current Editor
UPDATE Doc
SET
    checkoutlocation = @FileRoomGuid,
    checkoutby = @StaffGuid
FROM Doc 
INNER JOIN #receivingCe
ON Doc.did = [#receivingCe].workpaperGuid
WHERE lfrguid = @FileRoomGuid
  AND bid = @BinderGuid
  AND checkoutlocation = @RemoteFileRoomGuid

--Process Giving Current Editor
UPDATE Doc
SET
    checkoutlocation = @RemoteFileRoomGuid,
    checkoutby = @RemoteStaffGuid
FROM Doc 
INNER JOIN #givingCe
ON Doc.did = [#givingCe].workpaperGuid
WHERE lfrguid = @FileRoomGuid
  AND bid = @BinderGuid
  AND checkoutlocation = @FileRoomGuid

DELETE DocHist
WHERE LfrGuid = @FileRoomGuid
  AND bid = @BinderGuid
  AND (dbflag & 16) = 16
  AND did NOT IN (SELECT workpaperGuid FROM #receivingCe)
  AND did NOT IN (SELECT workpaperGuid FROM #givingCe)
						
UPDATE DocHist
   SET dbflag = dbflag ^ (16 & dbflag)
WHERE LfrGuid = @FileRoomGuid
  AND bid = @BinderGuid 
  AND (dbflag & 16) = 16";

            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.AddWithValue("@StaffGuid", (Guid) staffGuid);
                command.AddWithValue("@RemoteFileRoomGuid", (Guid) remoteFileRoomGuid);
                command.AddWithValue("@RemoteStaffGuid", (Guid) remoteStaffGuid);
                command.ExecuteNonQuery();
            }
            // Only the two lists' tables are dropped here; #selectedWorkpapers stays until
            // DropSelectedWorkpapersTempTable runs.
            DropTempTable("receivingCe");
            DropTempTable("givingCe");
        }

        /// <summary>
        /// Joins on #selectedWorkpapers, so CreateSelectedWorkpapersTempTable must be called first.
        /// Each selected workpaper checked out at this file room that has no DocHist row at all
        /// gets a first row with version 1 and dbflag 0, performed by the given staff key. The LEFT
        /// JOIN with DocHistGuid IS NULL keeps only workpapers without history, so a second run
        /// adds nothing.
        /// </summary>
        public void PreProcessCurrentEditorWorkpapers(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, StaffGuid staffGuid)
        {
            const string commandText =
                @"
INSERT INTO DocHist (
    dochistguid, 
    bid, 
	lfrguid, 
	did, 
	trantype, 
	dttran, 
	docname, 
	docindex, 
	performedby, 
	dbflag, 
	version)
SELECT
	newid(), 
	@BinderGuid, 
	@FileRoomGuid, 
	Doc.did, 
	24, 
	GETUTCDATE(), 
	'', 
	'', 
	@StaffGuid, 
	0, 	
	1
FROM Doc (NOLOCK)
INNER JOIN #selectedWorkpapers
  ON Doc.did = [#selectedWorkpapers].workpaperGuid
LEFT JOIN DocHist (NOLOCK)
 ON (Doc.bid = DocHist.bid 
 AND Doc.LfrGuid = DocHist.LfrGuid 
 AND Doc.did = DocHist.did)
WHERE Doc.bid 	  = @BinderGuid
  AND Doc.LfrGuid = @FileRoomGuid
  AND checkoutlocation = @FileRoomGuid
  AND DocHist.DocHistGuid is NULL";

            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.AddWithValue("@StaffGuid", (Guid) staffGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs three updates over the binder. Bit 64 is cleared on DocNote and TabNote rows that
        /// have it; the WHERE guarantees it is set, so the XOR clears it, and 68 becomes 4. Every
        /// Tab row gets bit 4 set, and a Tab version of exactly 0 becomes 1 while other versions
        /// are kept. The index hints require the named indexes to exist, or SQL Server rejects the
        /// statement.
        /// </summary>
        public void SyncUpdateDbFlagAndVersionForTabsAndNotes(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            const string commandText =
                @"
UPDATE DocNote 
   SET dbflag 	   = dbflag  ^ 64  
  FROM DocNote WITH (INDEX = NCLIND_DocNote_Counters)
 WHERE bid 	   = @BinderGuid 
   AND LfrGuid 	   = @FileRoomGuid
   AND dbflag & 64 = 64

UPDATE TAB
   SET dbflag = dbflag | 4, 
	   version = CASE version 
			WHEN 0.0 THEN 1 
			ELSE version 
		 END
 WHERE bid 	= @BinderGuid  
   AND LfrGuid 	= @FileRoomGuid   

UPDATE TabNote 
   SET dbflag 	   = dbflag  ^ 64  
  FROM TabNote WITH (INDEX = NCLIND_TabNote_Counters)
 WHERE bid 	   = @BinderGuid 
   AND LfrGuid 	   = @FileRoomGuid
   AND dbflag & 64 = 64";

            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.ExecuteNonQuery();
            }
        }

        public void FixupTabStructure(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            //Rule 1:  If a Tab is deleted or duplicated, then Tabs with this Tab as Parent should move to the Root
            //	- Tab.Deleted = 1 or Tab.dbFlag & 1 = 1, move all Tabs with Tab.ParentTab == Tab.Tab to Root (set ParentTab to Null)
            //Rule 2: If a Tab is deleted, duplicated, then Documents of this Tab should move to un-filed
            //	- Tab.Deleted = 1 or Tab.dbFlag & 1 = 1, move all Docs with Doc.Tab == Tab.Tab to un-filed (set Tab to '{D0AFCF60-7D0E-11D2-BAA8-0020AF740601}')
            const string commandText =
                @"
DECLARE  @Err 		INT
	,@nullguid 	UNIQUEIDENTIFIER
	,@unfiledtab  	UNIQUEIDENTIFIER

SELECT 	 @nullguid = '00000000-0000-0000-0000-000000000000'
	,@unfiledtab =  'D0AFCF60-7D0E-11D2-BAA8-0020AF740601' 

--rule 1 move TAB to root
UPDATE TAB
   SET ParentTab  = @nullguid
  FROM TAB WITH (INDEX = PK_Tab)
 INNER JOIN TAB TAB2  WITH (INDEX = PK_Tab)
	ON (	TAB.bid		  = TAB2.bid
		AND TAB.LfrGuid   = TAB2.LfrGuid
		AND TAB.Parenttab = TAB2.tab)
 WHERE TAB.bid		  = @BinderGuid
   AND TAB.LfrGuid 	  = @FileRoomGuid
   AND TAB.deleted	  = 0 
   AND TAB.dbflag & 1 = 0 
   AND (   TAB2.deleted  = 1  
		OR TAB2.DBFlag & 1 = 1)

SELECT @Err = @@Error
IF @Err <> 0
	RETURN


--rule 2 move WP to un-filed
UPDATE Doc
   SET Tab = @unfiledtab
  FROM Doc  WITH (INDEX = PK_Doc)
 INNER JOIN TAB TAB WITH (INDEX = PK_Tab)
	ON (	Doc.bid		= TAB.bid
		AND Doc.LfrGuid = TAB.LfrGuid
		AND Doc.tab		= TAB.tab )
 WHERE Doc.bid		  = @BinderGuid
   AND Doc.LfrGuid 	  = @FileRoomGuid
   AND Doc.deleted	  = 0 
   AND Doc.dbflag & 1 = 0 
   AND (   TAB.deleted  = 1  
		OR TAB.DBFlag & 1 = 1)";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.AddWithValue("@FileRoomGuid", (Guid) fileRoomGuid);
                command.AddWithValue("@BinderGuid", (Guid) binderGuid);
                command.ExecuteNonQuery();
            }
        }

        public void InsertBinderSyncHist(Guid syncGuid, FileRoomGuid fileRoomGuid, BinderGuid binderGuid,
            FileRoomGuid remoteFileRoomGuid, bool remoteIsCfr, bool initiateSource)
        {
            const string commandText = "USP_SyncHistIns";
            using (var command = new SqlCommand(commandText, Connection, Transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@SyncHistGuid", syncGuid);
                command.Parameters.AddWithValue("@LfrGuid", (Guid) fileRoomGuid);
                command.Parameters.AddWithValue("@Bid", (Guid) binderGuid);
                command.Parameters.AddWithValue("@FileRoomGuid", (Guid) remoteFileRoomGuid);
                command.Parameters.AddWithValue("@FileRoomType", remoteIsCfr);
                command.Parameters.AddWithValue("@InitiateSource", initiateSource);
                command.Parameters.AddWithValue("@SyncDate", DateTime.UtcNow);
                command.Parameters.AddWithValue("@SuccessFlag", (short)1);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Loads the selection into #selectedWorkpapers for the rest of the session.
        /// ProcessAssignments and PreProcessCurrentEditorWorkpapers join on it, and
        /// DropSelectedWorkpapersTempTable removes it when those steps are done.
        /// </summary>
        public void CreateSelectedWorkpapersTempTable(List<WorkpaperGuid> selectedWorkpapers)
        {
            DataTable workpaperGuidsTable = CreateWorkpaperGuidDataTable(selectedWorkpapers);
            CreateTempTable("selectedWorkpapers", workpaperGuidsTable);
            CopyBulk("#selectedWorkpapers", workpaperGuidsTable);
        }

        public void DropSelectedWorkpapersTempTable()
        {
            DropTempTable("selectedWorkpapers");
        }

        /// <summary>
        /// Reads the yDBVersion row with VersionID 2 through the base GetData and parses its
        /// VersionName with Version.Parse; for example, "5.1.2" gives major 5, minor 1, build 2. An
        /// empty result throws at Rows[0], and text that Version.Parse cannot read also throws.
        /// </summary>
        public override Version GetDatabaseVersion()
        {
            var query = new SubsetPattern();
            query.AddColumnValue("VersionID", 2);

            return Version.Parse(GetData("yDBVersion", query, null, new List<string>()).Rows[0]["VersionName"].ToString());
        }

        #endregion Public Methods ----------------------------------------------

        /// <summary>
        /// Builds a one-column DataTable whose column name, workpaperGuid, matches the column the
        /// SQL joins on, with one row per key in list order. Duplicate keys stay as separate rows,
        /// and an empty list gives the column with no rows. AcceptChanges marks the added rows
        /// Unchanged.
        /// </summary>
        private DataTable CreateWorkpaperGuidDataTable(List<WorkpaperGuid> workpaperGuids)
        {
            DataTable workpaperGuidsTable = new DataTable();
            workpaperGuidsTable.Columns.Add("workpaperGuid", typeof (Guid));
            foreach (var workpaperGuid in workpaperGuids)
            {
                DataRow workpaperGuidRow = workpaperGuidsTable.NewRow();
                workpaperGuidRow["workpaperGuid"] = (Guid) workpaperGuid;
                workpaperGuidsTable.Rows.Add(workpaperGuidRow);
            }
            workpaperGuidsTable.AcceptChanges();
            return workpaperGuidsTable;
        }
    }
}
