/*
 * Imports a grouping list from a file into the grouping-list DataTable and the database. The file
 * is staged to a share directory, and its rows are read from temp tables built there. If the
 * imported id already exists, the user or the dynalink check chooses to cancel, import under a
 * fresh id, or replace the existing list. Each imported row is validated with the id and name
 * models, then saved together with its M3 status, groupings and account mappings.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.VisualBasic;


namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class Importer : IImportGroupingListOptions
    {
        private readonly ICreateGroupingListOptions _creator;
        private readonly IWrapErrorHandler _errorHandler;
        private readonly IGroupingListM3Status _groupingListM3;
        private readonly IGroupingListId _idModel;
        private readonly IImportFile _importFile;
        private readonly IGroupingListName _nameModel;
        private readonly IQueryGroupingListOptions _queries;
        private readonly IWrapTBQuickLinkUpdate _quickLinkUpdate;
        private readonly ISaveGroupingListOptions _saver;

        public Importer(
            IGroupingListId idModel,
            IGroupingListName nameModel,
            IGroupingListM3Status groupingListM3,
            IImportFile importFile,
            IQueryGroupingListOptions queries,
            ISaveGroupingListOptions saver,
            ICreateGroupingListOptions creator,
            IWrapTBQuickLinkUpdate quickLinkUpdate,
            IWrapErrorHandler errorHandler
            )
        {
            _groupingListM3 = groupingListM3;
            _quickLinkUpdate = quickLinkUpdate;
            _errorHandler = errorHandler;
            _importFile = importFile;
            _queries = queries;
            _saver = saver;
            _idModel = idModel;
            _creator = creator;
            _nameModel = nameModel;
        }

        /// <summary>
        /// Imports accounts from the file into the dataTable 
        /// </summary>
        public void Import(string importFileName, DataTable table)
        {
            if (string.IsNullOrWhiteSpace(importFileName))
                return;

            using (var results = _importFile.ProcessImportFile(importFileName))
            {
                if(results==null)
                {
                    _errorHandler.DisplayMessageBox(MessageId.CriticalError,
                        MsgBoxStyle.Information);
                    return;
                }

                ProcessImporting(results, table);
            }
        }

        /// <summary>
        /// Turns the dynalink answer into a DialogResult. When the check returns
        /// con_DynaCheckMsgNone, the user is asked directly with Yes/No/Cancel, and the message box
        /// result is cast to DialogResult.
        /// </summary>
        private DialogResult CheckUserForImportOverExisting(int importedId)
        {
            switch (_quickLinkUpdate.CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType.con_CheckGroupImportConflicts, importedId))
            {
                case TBQuickLinkUpdate.EnumDynaCheckResult.con_DynaCheckMsgCancel:
                    return DialogResult.Cancel;
                case TBQuickLinkUpdate.EnumDynaCheckResult.con_DynaCheckMsgYes:
                    return DialogResult.Yes;
                case TBQuickLinkUpdate.EnumDynaCheckResult.con_DynaCheckMsgNo:
                    return DialogResult.No;
                case TBQuickLinkUpdate.EnumDynaCheckResult.con_DynaCheckMsgNone:
                    return (DialogResult)_errorHandler.DisplayMessageBox(MessageId.GroupingList_LinkedToExistingGroupingListPrompt, MsgBoxStyle.YesNoCancel);
                default:
                    throw new Exception("Unexpected answer from check dynalink");
            }
        }

        /// <summary>
        /// Clears earlier temp tables before anything else. If the imported id is already used
        /// (count &gt; 0), Cancel stops the import, Yes switches to a freshly created id, and No
        /// deletes the existing list so the original id can be reused. A new id is created before
        /// the question, whatever the answer turns out to be.
        /// </summary>
        private void ProcessImporting(ImportFileResults results, DataTable dataTable)
        {
            var newId = results.ImportedId;
            _saver.DropAccountGroupingRelatedTempTables();

            if (_queries.SelectCountTableNameGrpList(results.ImportedId) > 0) // Exists already
            {
                var newGroupListId = _creator.CreateNewGroupingListId();

                switch (CheckUserForImportOverExisting(results.ImportedId))
                {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Yes:
                        newId = newGroupListId;
                        break;
                    case DialogResult.No:
                        DeleteExisting(results, dataTable);
                        break;
                    default:
                        throw new Exception("Unexpected answer from check dynalink");
                }
            }

            Import(results, dataTable, newId);
        }

        /// <summary>
        /// Every temp row is given the same target id newId. The import id and share path still
        /// locate the source data in the temp tables.
        /// </summary>
        private void Import(ImportFileResults results, DataTable table, int newId)
        {
            var accountGroupTempTable = _saver.CreateAccountGroupingRelatedTempTables(results.SharePath, results.ImportedId);

            if (accountGroupTempTable == null)
            {
                throw new Exception("Failed To Create Account Grouping Related Import");
            }

            foreach (DataRow tempRow in accountGroupTempTable.Tables[0].Rows)
            {
                var newRow = TranslateTempRow(table, newId, tempRow);
                ImportNewRow(results, table, newRow);
            }
        }

        /// <summary>
        /// Reads the temp row through the same column names listed in GetBySql. The stored name is
        /// replaced by one from GetNewGroupName in Import style. M3-selected always starts false,
        /// and the sequence comes from the creator based on the current table.
        /// </summary>
        private DataRow TranslateTempRow(DataTable table, int newId, DataRow tempRow)
        {

            short taxEntityNumber = tempRow.Field<short?>("TaxEntityNumber").ValueOrDefaultWith((short)0);
            short m3Status = tempRow.Field<short?>("M3IntStatus").ValueOrDefaultWith((short)0);
            short vendorTypeId = tempRow.Field<short?>("VendorTypeIntID").ValueOrDefaultWith((short)0);
            short creationYear = tempRow.Field<short?>("CreationIntYear").ValueOrDefaultWith((short)0);
            string doNotDeleteFlag = tempRow.Field<string>("DoNotDeleteFlg").ValueOrDefaultWith("F");
            string name = tempRow.Field<string>("Name");
            string newName = _nameModel.GetNewGroupName(name, GroupingListName.NewNameStyle.Import);
            string isSelected = tempRow.Field<string>("SelectedGroupingListFlg");

            var newRow = table.NewRow();
            newRow.SetId(newId);
            newRow.SetName(name);
            newRow.SetName(newName);
            newRow.SetVendorTypeId(vendorTypeId);
            newRow.SetTaxEntityNumber(taxEntityNumber);
            newRow.SetRowIsSelected(isSelected);

            int sequence = _creator.NextSequence(table);
            newRow.SetSequence(sequence);
            newRow.SetM3Status(m3Status);
            newRow.SetCreationYear(creationYear);
            newRow.SetM3StatusIsSelected(false);
            newRow.SetDoNotDelete(doNotDeleteFlag);

            return newRow;
        }

        /// <summary>
        /// The row is added to the table before validation because the id check reaches the other
        /// rows through newRow.Table. A rejected row is deleted and the table changes are accepted,
        /// so the row is removed from the table again.
        /// </summary>
        private void ImportNewRow(ImportFileResults results, DataTable table, DataRow newRow)
        {
            var id = newRow.GetId();
            table.Rows.Add(newRow);

            if (!_idModel.ValidateIdChanges(newRow, id.ToString(CultureInfo.InvariantCulture)) ||
                !_nameModel.ValidateName(newRow, newRow.GetName(), false))
            {
                newRow.Delete();
                table.AcceptChanges();
                return;
            }

            // Changes are committed once before saving the row, and again after the M3-selected
            // flag may have changed. The groupings and account mappings are copied last, from the
            // imported id to the row's final id.
            table.AcceptChanges();
            _saver.InsertConsGroupingList(newRow);
            _groupingListM3.SaveM3StatusChanges(newRow);
            SetM3SelectedIfNewRowIsOnlyM3Row(table, newRow);
            newRow.AcceptChanges();

            _saver.InsertGroupingAndMapAccountFromTemp(results.ImportedId, newRow.GetId(),
                results.SharePath);
        }

        /// <summary>
        /// Rows with M3 status 0 are skipped. For any other status, the row is marked M3-selected
        /// only if no other live row has status 1 or 2. For example, with one other row at status
        /// 2, the new row stays unselected. The federal tax journal entries are still updated.
        /// </summary>
        private void SetM3SelectedIfNewRowIsOnlyM3Row(DataTable table, DataRow newRow)
        {
            if (newRow.GetM3Status() == 0)
            {
                return;
            }

            if (!AnyOtherM3EligibleRows(table, newRow))
            {
                newRow.SetM3StatusIsSelected(true);
                _groupingListM3.SaveM3StatusChanges(newRow);
            }

            _groupingListM3.UpdateM3TypeOnFederalTaxJournalEntries(newRow);
        }

        /// <summary>
        /// Removes the row from the grid and the grouping list from the database. The change is
        /// then committed so the id is free for the import. A missing row throws, which stops the
        /// import before anything is imported.
        /// </summary>
        private void DeleteExisting(ImportFileResults results, DataTable table)
        {
            var existingRow = table.Rows.Cast<DataRow>()
                .FirstOrDefault(r => r.GetId() == results.ImportedId);

            if (existingRow == null)
            {
                throw new Exception("Row does not exist to delete");
            }

            existingRow.Delete();
            _saver.DeleteGroupingList(results.ImportedId);
            table.AcceptChanges();
        }

        /// <summary>
        /// Skips rows marked deleted and the imported row itself. Only statuses 1 and 2 count as
        /// eligible.
        /// </summary>
        private bool AnyOtherM3EligibleRows(DataTable table, DataRow importRow)
        {
            if (table.Rows.Count < 1)
            {
                return false;
            }

            foreach (DataRow row in table.Rows)
            {
                if (DataRowState.Deleted == row.RowState || row == importRow)
                {
                    continue;
                }

                if (2 == row.GetM3Status() || 1 == row.GetM3Status())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Column names of the grouping-list data; TranslateTempRow reads the same names from the
        /// temp table rows.
        /// </summary>
        public static class GetBySql
        {
            public const string Name = "Name";
            public const string Id = "GroupingListIntID";
            public const string TaxEntityNumber = "TaxEntityNumber";
            public const string DoNotDeleteFlag = "DoNotDeleteFlg";
            public const string VendorTypeId = "VendorTypeIntID";
            public const string IsSelected= "SelectedGroupingListFlg";
            public const string Sequence= "Sequence";
            public const string M3Status = "M3IntStatus";
            public const string CreationYear= "CreationIntYear";
        }
    }
}
