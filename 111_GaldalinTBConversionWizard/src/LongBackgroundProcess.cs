/*
 * A delegate type for work that takes a grid and an untyped worker and returns an int.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.TB.Conversion.Wizard
{
	public delegate int LongBackgroundProcess(DataGridView gridView, Object backWorker);
}
