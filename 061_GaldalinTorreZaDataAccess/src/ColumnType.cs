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
		Undefined = 11
	}
}
