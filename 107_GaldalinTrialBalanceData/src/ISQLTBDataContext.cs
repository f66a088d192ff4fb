/*
 * Combines the error request sink from ITBDataContext with the server details from
 * ISQLDataContext, and hands out SQL connections. These are one connection to the admin database
 * and one bin connection per call through sixteen GetBinConnection overloads, each keyed on a
 * different data model.
 */
using System.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data
{
    /// <summary>
    /// Provides Trial Balance database access resources.
    /// </summary>
    public interface ISQLTBDataContext : ITBDataContext, ISQLDataContext
    {
        SqlConnection GetAdminConnection();

        /// <summary>
        /// The overload is picked by the argument's compile-time type, so supporting a new model
        /// type means adding an overload here and in every implementation.
        /// </summary>
        SqlConnection GetBinConnection(TrialBalanceDataModel trialBalance);

        SqlConnection GetBinConnection(GroupingDataModel group);

        SqlConnection GetBinConnection(TbviewDataModel tbview);

        SqlConnection GetBinConnection(ViewColumnDataModel viewColumn);

        SqlConnection GetBinConnection(ColumnDataModel column);

        SqlConnection GetBinConnection(GroupingListDataModel groupingList);

        SqlConnection GetBinConnection(JournalEntryHeaderDataModel journalEntryHeader);

        SqlConnection GetBinConnection(JournalEntryDetailDataModel journalEntryDetail);

        SqlConnection GetBinConnection(RptLeadSheetFormatDataModel rptLeadSheetFormat);

        SqlConnection GetBinConnection(ConsolidationDataModel consolidation);

        SqlConnection GetBinConnection(PriorPeriodDataModel priorPeriod);

        SqlConnection GetBinConnection(PeriodDataModel period);

        SqlConnection GetBinConnection(AccountDataModel account);

        SqlConnection GetBinConnection(MapAccountGroupingDataModel model);

        SqlConnection GetBinConnection(WorkPaperReferenceTextDataModel wpRef);

        SqlConnection GetBinConnection(UpdateInputMapGroupingDataModel model);
    }
}
