namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// What a cell shows or how it accepts input. Undefined is the last value.
	/// </summary>
	public enum CellType
	{
		Blank = 0,
		Text = 1,
		Tip = 2,
		TextField = 3,
		SignoffField = 4,
		RadioField = 5,
		CheckboxField = 6,
		DropdownField = 7,
		Undefined = 8
	}
}
