namespace Galdalin.TrialBalance.LegacyReports
{
	///<summary>
	/// This interface is used by the excel sheet of the legacy writeups.
	///</summary>
	public interface ILegacyWriteupSheet
	{
		///<summary>
		///  his method is used in Q101 to change its formulas.
		///</summary>
        // ReSharper disable once UnusedMemberInSuper.Global
		object OutSubTotal(int startRow, int endRow, int crediColumnIndex, int debitColumnIndex);
	}
}
