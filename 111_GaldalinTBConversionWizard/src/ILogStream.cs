/*
 * A contract for a line log whose open, write and close each return a bool.
 */
namespace Galdalin.TB.Conversion.Wizard
{
	interface ILogStream
	{
		bool Open();
		bool Close();
		bool WriteLine(string _line);
	}
}
