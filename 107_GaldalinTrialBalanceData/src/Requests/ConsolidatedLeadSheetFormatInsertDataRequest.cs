namespace Galdalin.TrialBalance.Data.Requests
{
	/// <summary>
	/// The request object which is supplied for inserting LeadSheet Format (Line Item) records.</summary>
	public class ConsolidatedLeadSheetFormatInsertDataRequest
	{
		/// <summary>
		/// Gets or sets the trial balance integer id.
		/// </summary>
		/// <value>The trial balance integer id.</value>
		public long TrialBalanceIntId { get; set; }

		/// <summary>
		/// Gets or sets the column id.
		/// </summary>
		/// <value>The column id.</value>
		public short ColumnId { get; set; }

		/// <summary>
		/// Gets or sets the referenced mapping integer id.
		/// </summary>
		/// <value>The referenced mapping integer id.</value>
		public short ReferencedMappingIntId { get; set; }

		/// <summary>
		/// Gets or sets the balance type integer id.
		/// </summary>
		/// <value>The balance type integer id.</value>
		public short BalanceTypeIntId { get; set; }

		/// <summary>
		/// Gets or sets the prior period no.
		/// </summary>
		/// <value> The prior period no. </value>
		public short PriorPeriodNo { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value> The description. </value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the abbreviation.
		/// </summary>
		/// <value> The abbreviation. </value>
		public string Abbreviation { get; set; }

		/// <summary>
		/// Gets or sets the formula.
		/// </summary>
		/// <value> The formula. </value>
		public string Formula { get; set; }

		/// <summary>
		/// Gets or sets the sequence.
		/// </summary>
		/// <value> The sequence. </value>
		public int Sequence { get; set; }

		/// <summary>
		/// Gets or sets the do not delete flg.
		/// </summary>
		/// <value> The do not delete flg. </value>
		public string DoNotDeleteFlg { get; set; }

		/// <summary>
		/// Gets or sets the blocked flg.
		/// </summary>
		/// <value> The blocked flg. </value>
		public string BlockedFlg { get; set; }

		/// <summary>
		/// Gets or sets the report list integer id.
		/// </summary>
		/// <value> The report list integer id. </value>
		public int ReportListIntId { get; set; }

		/// <summary>
		/// Gets or sets the show detail flg.
		/// </summary>
		/// <value> The show detail flg. </value>
		public string ShowDetailFlg { get; set; }

		/// <summary>
		/// Gets or sets the format integer id.
		/// </summary>
		/// <value>The format integer id.</value>
		public short FormatIntId { get; set; }
	}
}
