namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// The kinds a table column can take. Names are matched case-insensitively when read.
	/// </summary>
	public enum ColumnType
	{
		Text = 0,
		Question = 1,
		Answer = 2,
		Date = 3,
		ProgramStep = 4,
		Signoff = 5,
		List = 6,
		Comment = 7,
		Tips = 8,
		Spacer = 9,
		Generic = 10,
		Undefined = 11,
		// Members that 118 (the TorreZa Word document) names and the tree never numbers: each takes a number that
		// collides with no other.
		ClientAnswer = 12,
		Comments = 13,
		Description = 14,
		DescriptionSimple = 15,
		GenericData = 16,
		Mixed = 17,
		Normal = 18,
		SummationOnLeft = 19,
		Tip = 20,
		VisualIndicator = 21,
		WPReferences = 22,
		ePAProgramStep = 23,
		ePAQuestion = 24
	}
}
