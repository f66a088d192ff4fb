/*
 * Holds a DataView together with an old and a new DataRowView. All three properties are settable
 * and are not checked.
 */
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync
{
	public class UpdateRowInViewEventArgs
	{
		public DataRowView OldRowView { get; set; }

		public DataRowView NewRowView { get; set; }

		public DataView View { get; set; }
	}
}
