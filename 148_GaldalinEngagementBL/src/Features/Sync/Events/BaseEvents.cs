#region Using Directives

using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;

#endregion

namespace Galdalin.Engagement.BL.Features.Sync.Events {
	/// <summary>
	/// Gives every handler an empty default so subclasses override only the sync events they need.
	/// </summary>
	internal abstract class BaseEvents : IEvents {

		#region Methods

		#region IEvents Implementation

		/// <summary>
		/// Event handler for whenever a row is added during the sync
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void RowAdded( object sender, RowChangeEventArgs e ) {
		}
		/// <summary>
		/// Runs before an update is applied, while the row still carries its incoming values.
		/// </summary>
		public virtual void BeforeRowUpdated( object sender, RowChangeEventArgs e ) {
		}
		/// <summary>
		/// Event handler for whenever a row is updated during the sync
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void RowUpdated( object sender, RowChangeEventArgs e ) {

		}
		/// <summary>
		/// Event handler for whenever a row is deleted during the sync
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void RowDeleted( object sender, RowChangeEventArgs e ) {
		}
		#endregion
		#endregion
	}
}
