/*
 * Reads and writes grouping mappings in an Access .mdb file whose mapping table holds two root ID
 * columns for each side, and offers the file dialogs that pick such a file. ReadMappings turns
 * qualifying rows into mapping objects. SaveMappingItemsToFile empties the table and then inserts
 * one row per mapping item, so a completed save replaces the previous contents rather than adding
 * to them. Writing an item strips the leading character of each tag and splits the rest into the
 * two root ID values. PromptToLoad and PromptToSave wrap the dialogs and keep asking while the
 * chosen path contains "aceimp.mdb".
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.BL.Misc;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data;
using PostSharp.Patterns.Diagnostics;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class GroupingInfoMappingMdbFile
    {
        [Log(AttributeExclude = true)]
        internal static List<IGroupingInfoMapping> ReadMappings(string mdbFilePath)
        {
            var groupingInfoMappings = new List<IGroupingInfoMapping>();
            using (var dbConnection = JetDBHelper.OpenMdbFile(mdbFilePath))
            {
                // The SQL filter drops rows whose ao root IDs are both empty. Rows that pass can
                // still be skipped below when either side lacks a grouping index.
                const string selectStatement = "SELECT AoRootID1, AoRootID2, AceRootID1, AceRootID2 FROM mapping "
                                               + "WHERE LEN(AoRootID1) > 0  OR LEN (AoRootID2) > 0";

                using (var dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = selectStatement;
                    dbCommand.CommandType = System.Data.CommandType.Text;

                    using (var dataReader = dbCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            var aoGroupingIdentity
                                = GroupingIdentity.Create(dataReader.GetString("AoRootID1"), dataReader.GetString("AoRootID2"));

                            var aceGroupingIdentity
                                = GroupingIdentity.Create(dataReader.GetString("AceRootID1"), dataReader.GetString("AceRootID2"));

                            // only add mapping items where both groupings have a valid grouping index
                            if (!string.IsNullOrEmpty(aoGroupingIdentity.GroupingIndex)
                                && !string.IsNullOrEmpty(aceGroupingIdentity.GroupingIndex))
                            {
                                // Descriptions are left empty because the table stores only the
                                // root IDs.
                                var aoGroupingInfo = GroupingInfo.Create(aoGroupingIdentity, string.Empty);
                                var aceGroupingInfo = GroupingInfo.Create(aceGroupingIdentity, string.Empty);

                                groupingInfoMappings.Add(GroupingInfoMapping.Create(aoGroupingInfo, aceGroupingInfo));
                            }
                        }
                    }
                }
            }

            return groupingInfoMappings;
        }

        [Log(AttributeExclude = true)]
        internal static void SaveMappingItemsToFile(
            string mdbFilePath,
            List<MappingItemModel> mappingItems)
        {
            using (var dbConnection = JetDBHelper.OpenMdbFile(mdbFilePath))
            {
                // Clearing first makes the save a full replacement: saving two items into a file
                // that held five rows leaves two rows.
                DeleteAllMappings(dbConnection);

                using (var rsMap = new ADORecordSetHelper(string.Empty))
                {
                    rsMap.Open("mapping", dbConnection, LockTypeEnum.adLockPessimistic);

                    foreach (var mappingItem in mappingItems)
                    {
                        // Each item is written through the parameterized INSERT overload on the
                        // same open connection.
                        SaveMapping(dbConnection, rsMap, mappingItem);
                    }

                    rsMap.Close();
                }
            }
        }

        /// <summary>
        /// Writes one item through the recordset rather than SQL, in ADO's AddNew/Update pattern:
        /// AddNew starts a row, the four columns are set, and Update commits it. rsMap must already
        /// be open on the mapping table.
        /// </summary>
        [Log(AttributeExclude = true)]
        internal static void SaveMapping(ADORecordSetHelper rsMap, MappingItemModel mappingItem)
        {
            var aoTag = mappingItem.EngagementTag;
            var aceTag = mappingItem.ExternalTag;

            // Drops the first character of each tag, so "Xab" becomes "ab". A tag of length zero
            // or one becomes empty, and a null tag throws on Length.
            aoTag = aoTag.Length > 1 ? aoTag.Substring(1) : string.Empty;
            aceTag = aceTag.Length > 1 ? aceTag.Substring(1) : string.Empty;

            rsMap.AddNew();

            // The GroupingTag helpers split each stripped tag into the values for its first and
            // second root ID columns.
            rsMap["AoRootID1"] = GroupingTag.GetSubstringBeforeDollarSign(aoTag);
            rsMap["AoRootID2"] = GroupingTag.GetSubstringAfterDollarSign(aoTag);
            rsMap["AceRootID1"] = GroupingTag.GetSubstringBeforeDollarSign(aceTag);
            rsMap["AceRootID2"] = GroupingTag.GetSubstringAfterDollarSign(aceTag);

            rsMap.Update();
        }

        private static void DeleteAllMappings(DbConnection dbConnection)
        {
            const string deleteStatement = "DELETE * FROM mapping";

            using (var dbCommand = dbConnection.CreateCommand())
            {
                dbCommand.CommandText = deleteStatement;
                dbCommand.CommandType = System.Data.CommandType.Text;
                dbCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Uses the same tag conversion as the recordset overload, but writes the row through a
        /// parameterized INSERT on dbConnection.
        /// </summary>
        internal static void SaveMapping(DbConnection dbConnection, ADORecordSetHelper rsMap, MappingItemModel mappingItem)
        {
            var aoTag = mappingItem.EngagementTag;
            var aceTag = mappingItem.ExternalTag;

            aoTag = aoTag.Length > 1 ? aoTag.Substring(1) : string.Empty;
            aceTag = aceTag.Length > 1 ? aceTag.Substring(1) : string.Empty;

            const string upsertStatement = 
                "INSERT INTO mapping (AoRootID1, AoRootID2, AceRootID1, AceRootID2) "
              + "VALUES ( @AoRootID1 , @AoRootID2, @AceRootID1, @AceRootID2)";


            using (var dbCommand = dbConnection.CreateCommand())
            {
                dbCommand.CommandText = upsertStatement;

                // Parameters are added in the same order as their placeholders in the VALUES list,
                // which keeps them matched even under a provider that binds by position.
                var dbParameter = dbCommand.CreateParameter();
                dbParameter.ParameterName = "@AoRootID1";
                dbParameter.Value = GroupingTag.GetSubstringBeforeDollarSign(aoTag);
                dbCommand.Parameters.Add(dbParameter);

                dbParameter = dbCommand.CreateParameter();
                dbParameter.ParameterName = "@AoRootID2";
                dbParameter.Value = GroupingTag.GetSubstringAfterDollarSign(aoTag);
                dbCommand.Parameters.Add(dbParameter);

                dbParameter = dbCommand.CreateParameter();
                dbParameter.ParameterName = "@AceRootID1";
                dbParameter.Value = GroupingTag.GetSubstringBeforeDollarSign(aceTag);
                dbCommand.Parameters.Add(dbParameter);

                dbParameter = dbCommand.CreateParameter();
                dbParameter.ParameterName = "@AceRootID2";
                dbParameter.Value = GroupingTag.GetSubstringAfterDollarSign(aceTag);
                dbCommand.Parameters.Add(dbParameter);

                dbCommand.CommandType = System.Data.CommandType.Text;

                dbCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Replaces each of the nine characters Windows forbids in file names with an underscore,
        /// so "A/B:C" becomes "A_B_C". An empty name returns empty, and a null name throws on
        /// Length.
        /// </summary>
        internal static string GetValidMapFileName(string groupName)
        {
            var mapFileName = string.Empty;

            if (groupName.Length > 0)
            {
                groupName = groupName.Replace("\\", "_");
                groupName = groupName.Replace("/", "_");
                groupName = groupName.Replace(">", "_");
                groupName = groupName.Replace("<", "_");
                groupName = groupName.Replace("|", "_");
                groupName = groupName.Replace("*", "_");
                groupName = groupName.Replace("?", "_");
                groupName = groupName.Replace(":", "_");
                groupName = groupName.Replace("\"", "_");

                mapFileName = groupName;
            }

            return mapFileName;
        }

        internal static string ShowSaveFileDialog(string externalGroupingListName)
        {
            // An empty list name yields "Mapping .mdb".
            var mapFileName = string.Format("Mapping {0}.mdb", GetValidMapFileName(externalGroupingListName));

            // OverwritePrompt is off, so choosing an existing file returns its path without asking
            // for confirmation.
            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = Paths.ImportMappingDir,
                Title = Localizer.GetMessage(MessageId.MsgId2250004505),
                OverwritePrompt = false,
                FilterIndex = 1,
                FileName = mapFileName,
                Filter = "mdb (*.mdb)|*.mdb",
                RestoreDirectory = true
            };

            // Any dialog result other than OK yields an empty string.
            return saveFileDialog.ShowDialog() == DialogResult.OK ? saveFileDialog.FileName : string.Empty;
        }

        internal static string ShowOpenFileDialog()
        {
            var openFileDialog = new OpenFileDialog()
            {
                InitialDirectory = Paths.ImportMappingDir,
                FileName = string.Empty,
                Filter = "mdb (*.mdb)|*.mdb",
                FilterIndex = 1,
                ShowReadOnly = false,
                Title = Localizer.GetMessage(MessageId.MsgId2250004500),
                RestoreDirectory = true
            };

            return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : string.Empty;
        }

        /// <summary>
        /// Shows the open dialog again each time the chosen path contains "aceimp.mdb", using a
        /// case-sensitive match. A cancel gives an empty string, which does not match and so ends
        /// the loop.
        /// </summary>
        internal static string PromptToLoad()
        {
            while (true)
            {
                var fileName = ShowOpenFileDialog();

                if (fileName.Contains("aceimp.mdb"))
                {
                    ErrorHandler.DisplayMessageBox(MessageId.MsgId2250001422);
                }
                else
                {
                    return fileName;
                }
            }
        }

        /// <summary>
        /// Runs the same loop as PromptToLoad for the save dialog, with its own message. An empty
        /// result means the dialog was cancelled.
        /// </summary>
        internal static string PromptToSave(string externalGroupingListName)
        {
            while (true)
            {
                var fileName = ShowSaveFileDialog(externalGroupingListName);

                if (fileName.Contains("aceimp.mdb"))
                {
                    ErrorHandler.DisplayMessageBox(MessageId.MsgId2250001421);
                }
                else
                {
                    return fileName;
                }
            }
        }
    }
}
