/*
 * Turns a list of bulk subgroups into tab-separated text rows and appends them to a temporary file
 * whose Path comes from the base class. WriteFile opens the file once and hands the same writer to
 * WriteRow for each entry, in list order. WriteRow writes the text built by the static FormatRow,
 * which mixes per-subgroup values with fixed column constants.
 */
using Galdalin.CommonLibrary;
using PostSharp.Patterns.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    internal class GroupingsTextFile : SelfDeletingTempFile
    {
        internal GroupingsTextFile(string dir)
            : base(dir)
        {
        }

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute", Justification = "Non-null parameter is guaranteed in the implementation.")]
        internal void WriteFile(System.Collections.Generic.List<IBulkSubgroup> groupings)
        {
            // Append mode keeps rows from earlier calls. The using block closes the writer even if
            // a row throws part way through.
            using (TextWriter tw = new StreamWriter(Path, true))
            {
                foreach (var bulkSubgroup in groupings)
                {
                    WriteRow(bulkSubgroup, tw);
                }
            }
        }

        /// <summary>
        /// Always returns true; a write failure surfaces as an exception instead.
        /// </summary>
        internal bool WriteRow(IBulkSubgroup bulkSubgroup, TextWriter tw)
        {
            tw.Write(FormatRow(bulkSubgroup));

            return true;
        }

        internal static string FormatRow(IBulkSubgroup bulkSubgroup)
        {
            const string columnCountString = "2";

            const string acctCountryString = "0";

            const string taxStatusString = "0"; // should be zero for bulk opened files

            const string fsAssocString = "0";

            const string unusedInteger1String = "0";

            const string unusedInteger2String = "0";

            const string turnFileOffAfterSaveString = "F";

            const string balanceRollForwardString = "F";

            const string excludeFromTaxProcessingFlag = "F";

            const string supplementalRetentionFlagString = "F";

            const string conditionalSchedMFlag = "2";

            var row = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t" + columnCountString + "\t" + acctCountryString + "\t" + taxStatusString + "\t" + fsAssocString + "\t{5}\t" + unusedInteger1String +
                                    "\t" + turnFileOffAfterSaveString + "\t" + balanceRollForwardString + "\t" + excludeFromTaxProcessingFlag + "\t{6}\t" + supplementalRetentionFlagString + "\t" +
                                    unusedInteger2String + "\t{7}\t" + conditionalSchedMFlag + "\t{4}" + System.Environment.NewLine,
                bulkSubgroup.GroupEntity.GroupingList.Id, bulkSubgroup.GroupIndex, bulkSubgroup.SubgroupIndex, bulkSubgroup.Description, string.Empty,
                bulkSubgroup.GroupEntity.OptionCode, bulkSubgroup.GroupEntity.SendToTax ? 'F' : 'T', bulkSubgroup.LineNum);

            return row;
        }
    }
}
