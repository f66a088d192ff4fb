namespace Galdalin.TrialBalance.LegacyReports
{
	///<summary>
	/// This interface is used by the excel sheet of the journal entry report.
	///</summary>
	public interface ILegacyJournalEntrySheet
	{
		///<summary>
		///  This method is used to set the color for title
		///</summary>
		void ColorMyTitle(string startRange, string endRage);
		///<summary>
		///  This method is used to set the BaseRow
		///</summary>
		void SetBaseRow(int baseRow);
		///<summary>
		///  This method is used to hide the sheet
		///</summary>
		void HideSheet();
	}
}
