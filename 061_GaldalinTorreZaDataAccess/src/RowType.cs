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
		Undefined = 10,
		// Members that 118 (the TorreZa Word document) names and the tree never numbers: each takes a number that
		// collides with no other.
		Action = 11,
		Comments = 12,
		ContentDeleted = 13,
		Contents = 14,
		Footer = 15,
		FooterBottom = 16,
		Header = 17,
		Heading = 18,
		Host = 19,
		InsertedRow = 20,
		Item = 21,
		Mixed = 22,
		Normal = 23,
		NothingFlow = 24,
		Other = 25,
		Regular = 26,
		RelatedWorkpaper = 27,
		SignOff = 28,
		SingleRowAnswer = 29,
		TableHeader = 30,
		TableSectionHeader = 31,
		Unknown = 32
	}
}
