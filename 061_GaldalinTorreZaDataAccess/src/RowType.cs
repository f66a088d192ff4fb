namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// The kinds of row a table can hold, from the header down to the bottom row.
	/// </summary>
	public enum RowType
	{
		TableHdr = 0,
		TableSectionHdr = 1,
		Text = 2,
		ProgramStep = 3,
		Question = 4,
		Comment = 5,
		RelatedWP = 6,
		Generic = 7,
		Spacer = 8,
		TableBottom = 9,
		Undefined = 10
	}
}
