using System.Data.SqlClient;
using Galdalin.CommonLibrary.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data
{
	/// <summary>
	/// Wraps the shared ISQLTBDataContext held by DisposableSingletonHandle and adds no logic of
	/// its own: every property and method reads Instance on each call and forwards to it. Values
	/// such as IsCentral or SqlComputerName are therefore never cached here and always reflect
	/// whatever Instance is at the moment of the call. Because the class implements
	/// ISQLTBDataContext, any member added to that interface must also get a forwarding member
	/// here, or the project will not compile. The GetBinConnection overloads are chosen at compile
	/// time by the static type of the argument, so a data model held in a variable of a more
	/// general type will not reach the matching overload. Keep each new overload a direct
	/// pass-through to the same-typed overload on Instance. The class has no access modifier, so it
	/// is internal and visible only inside this assembly.
	/// </summary>
	class TbDataContextHandle : DisposableSingletonHandle<ISQLTBDataContext>, ISQLTBDataContext
	{
      #region Properties
      /// <summary>
      /// Provides the request sink.
      /// </summary>
      public IRequestSink RequestSink => Instance.RequestSink;

      /// <summary>
      /// Provides the SQL computer name.
      /// </summary>
      public string SqlComputerName => Instance.SqlComputerName;

      /// <summary>
      /// Provides the SQL instance name.
      /// </summary>
      public string SqlInstanceName => Instance.SqlInstanceName;

      /// <summary>
      /// Provides a value indicating whether the data context is the central one.
      /// </summary>
      public bool IsCentral => Instance.IsCentral;
      #endregion
      #region Connection Methods

      #region Trial Balance
      /// <summary>
      /// Gets the administration connection.
      /// </summary>
      /// <returns>a <see cref="SqlConnection"/></returns>
      public SqlConnection GetAdminConnection() => Instance.GetAdminConnection();

      /// <summary>
      /// Gets the bin connection.
      /// </summary>
      /// <param name="trialBalance">a <see cref="TrialBalanceDataModel"/></param>
      /// <returns>a <see cref="SqlConnection"/></returns>
      public SqlConnection GetBinConnection(TrialBalanceDataModel trialBalance) => Instance.GetBinConnection(trialBalance);
      #endregion
      #region Bin Connections
      /// <summary>
      /// Gets the bin connection for the grouping dataModel.
      /// </summary>
      /// <param name="group">a <see cref="GroupingDataModel"/></param>
      public SqlConnection GetBinConnection(GroupingDataModel group) => Instance.GetBinConnection(group);
      /// <summary>
      /// Gets the bin connection for the tb view dataModel.
      /// </summary>
      /// <param name="tbview">a <see cref="TbviewDataModel"/></param>
      public SqlConnection GetBinConnection(TbviewDataModel tbview) => Instance.GetBinConnection(tbview);
      /// <summary>
      /// Gets the bin connection for the view column dataModel.
      /// </summary>
      /// <param name="viewColumn">a <see cref="ViewColumnDataModel"/></param>
      public SqlConnection GetBinConnection(ViewColumnDataModel viewColumn) => Instance.GetBinConnection(viewColumn);
      /// <summary>
      /// Gets the bin connection for the column dataModel.
      /// </summary>
      /// <param name="column">a <see cref="ColumnDataModel"/></param>
      public SqlConnection GetBinConnection(ColumnDataModel column) => Instance.GetBinConnection(column);
      /// <summary>
      /// Gets the bin connection for the grouping list dataModel.
      /// </summary>
      /// <param name="groupingList">a <see cref="GroupingListDataModel"/></param>
      public SqlConnection GetBinConnection(GroupingListDataModel groupingList) => Instance.GetBinConnection(groupingList);
      /// <summary>
      /// Gets the bin connection for the journal entry header dataModel.
      /// </summary>
      /// <param name="journalEntryHeader">a <see cref="JournalEntryHeaderDataModel"/></param>
      public SqlConnection GetBinConnection(JournalEntryHeaderDataModel journalEntryHeader) => Instance.GetBinConnection(journalEntryHeader);
      /// <summary>
      /// Gets the bin connection for the journal entry detail dataModel.
      /// </summary>
      /// <param name="journalEntryDetail">a <see cref="JournalEntryDetailDataModel"/></param>
      public SqlConnection GetBinConnection(JournalEntryDetailDataModel journalEntryDetail) => Instance.GetBinConnection(journalEntryDetail);
      /// <summary>
      /// Gets the bin connection for the lead sheet format dataModel.
      /// </summary>
      /// <param name="rptLeadSheetFormat">a <see cref="RptLeadSheetFormatDataModel"/></param>
      public SqlConnection GetBinConnection(RptLeadSheetFormatDataModel rptLeadSheetFormat) => Instance.GetBinConnection(rptLeadSheetFormat);
      /// <summary>
      /// Gets the bin connection for the consolidation dataModel.
      /// </summary>
      /// <param name="consolidation">a <see cref="ConsolidationDataModel"/></param>
      public SqlConnection GetBinConnection(ConsolidationDataModel consolidation) => Instance.GetBinConnection(consolidation);
      /// <summary>
      /// Gets the bin connection for the prior period dataModel.
      /// </summary>
      /// <param name="priorPeriod">a <see cref="PriorPeriodDataModel"/></param>
      public SqlConnection GetBinConnection(PriorPeriodDataModel priorPeriod) => Instance.GetBinConnection(priorPeriod);
      /// <summary>
      /// Gets the bin connection for the period dataModel.
      /// </summary>
      /// <param name="period">a <see cref="PeriodDataModel"/></param>
      public SqlConnection GetBinConnection(PeriodDataModel period) => Instance.GetBinConnection(period);
      /// <summary>
      /// Gets the bin connection for the account dataModel.
      /// </summary>
      /// <param name="account">a <see cref="AccountDataModel"/></param>
      public SqlConnection GetBinConnection(AccountDataModel account) => Instance.GetBinConnection(account);
      /// <summary>
      /// Gets the bin connection for the map account grouping dataModel.
      /// </summary>
      /// <param name="model">a <see cref="MapAccountGroupingDataModel"/></param>
      public SqlConnection GetBinConnection(MapAccountGroupingDataModel model) => Instance.GetBinConnection(model);
      /// <summary>
      /// Gets the bin connection for the work paper reference text dataModel.
      /// </summary>
      /// <param name="wpRef">a <see cref="WorkPaperReferenceTextDataModel"/></param>
      public SqlConnection GetBinConnection(WorkPaperReferenceTextDataModel wpRef) => Instance.GetBinConnection(wpRef);
      /// <summary>
      /// Gets the bin connection for the update input map grouping dataModel.
      /// </summary>
      /// <param name="model">a <see cref="UpdateInputMapGroupingDataModel"/></param>
      public SqlConnection GetBinConnection(UpdateInputMapGroupingDataModel model) => Instance.GetBinConnection(model);
      #endregion
      #endregion
	}
}
