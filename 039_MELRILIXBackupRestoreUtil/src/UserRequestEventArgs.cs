using System;

namespace MELRILIX.BackupRestoreUtil
{
	/// <summary>
	/// Class to handle user selection that will move to another panel,
	/// not in ideal sequence.
	/// </summary>
	public class UserRequestEventArgs : EventArgs
	{
		/// <summary>
		/// Member variable to store type of request.
		/// </summary>
		private RequestType request;

		/// <summary>
		/// Constructor that receives and stores type of request.
		/// </summary>
		/// <param name="request">Type of request</param>
		public UserRequestEventArgs(RequestType request)
		{
			// The request type is fixed at construction; the class exposes no setter.
			this.request = request;
		}

		/// <summary>
		/// Read-only property to get type of request stored.
		/// </summary>
		public RequestType Request
		{
			get{return request;}
		}
	}
}
