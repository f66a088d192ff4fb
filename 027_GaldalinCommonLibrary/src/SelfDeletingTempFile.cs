namespace Galdalin.CommonLibrary
{
	using System;
	using System.IO;

	/// <summary>
	/// Making it easy to create a temp file with a specified name, that is 
	/// deleted after the using block.
	/// <example>
	/// using (var tempFile = new SelfDeletingTempFile())
	/// {
	///		// Create file or do whatever - nothing is deleted unless/until the scope/block
	///		// exits. If an exception is thrown, it is not handled by this class, but the
	///		// file is deleted in the course of disposing of this object.
	///		// ...
	///
	///		// Even if an exception is thrown, the temp file is deleted. In this sample, if you
	///		// would like to access the temp file outside the scope of the using block, you
	///		// would tell this object not to delete the file when disposed.
	///		// ...
	///		tempFile.SuppressDelete = true;
	/// }
	/// </example>
	/// </summary>
	public class SelfDeletingTempFile : ScopeAction
	{
		/// <summary>
		/// Constructor that accepts the directory and file name to create/use for a 
		/// temp file.  If the file does not already exist, the file automatically 
		/// will be deleted when this object is deleted.  However, if the file does 
		/// exist, you should call <code>SuppressDelete</code> to tell this object 
		/// not to attempt to delete the file.
		/// </summary>
		/// <param name="fileDir">The directory that will contain the temp file</param>
		/// <param name="fileName">The name of the temp file</param>
		public SelfDeletingTempFile(string fileDir, string fileName)
		{
			// An empty or null directory falls back to the user's temp folder, so the one-argument
			// and parameterless constructors can pass string.Empty.
			fileDir = string.IsNullOrEmpty(fileDir) ? System.IO.Path.GetTempPath() : fileDir;
			// A Guid name keeps two instances in one directory from colliding; an empty name is
			// treated the same as a missing one.
			fileName = string.IsNullOrEmpty(fileName) ? $"{Guid.NewGuid()}.tmp" : fileName;
			this.Path = System.IO.Path.Combine(fileDir, fileName);

			// The delete runs at dispose time and reads SuppressDelete then, so a caller may set
			// it at any point inside the using block, even just before it ends.
			this.ActionOnDispose = () =>
				{
					// The existence check makes disposal harmless when the file was never created
					// or was already moved; a failing delete, such as a locked file, still throws
					// from Dispose.
					if (!this.SuppressDelete && this.Path != null && System.IO.File.Exists(this.Path))
					{
						System.IO.File.Delete(this.Path);
					}
				};
		}

		/// <summary>
		/// Constructor that accepts just the directory where the temp file is
		/// being stored. A Guid is used as the file name for the temp file.
		/// </summary>
		/// <param name="fileDir">The directory that will contain the temp file</param>
		public SelfDeletingTempFile(string fileDir)
			: this(fileDir, string.Empty)
		{
		}

		/// <summary>
		/// Constructor that just uses the temp directory for Windows and 
		/// a Guid as the temp file name.
		/// </summary>
		public SelfDeletingTempFile()
			: this(string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// Gets the path to the temp file.  This is typically the fileDir
		/// passed in the constructor concatenated with the fileName 
		/// passed in the constructor.
		/// </summary>
		public string Path {
			// Path is set once in the constructor and is combined even if no file is ever created
			// there.
			get => _path;
			private set => _path = value;
		}
		string _path;

		/// <summary>
		/// Gets/sets whether the temp file should be suppressed.  This allows 
		/// the caller to continue to use the file after the using() block is 
		/// complete.  The default is false - the file gets deleted after this object 
		/// is disposed.
		/// </summary>
		public bool SuppressDelete
		{
			// Defaults to false, so the file is deleted unless the caller opts out.
			get => _suppressDelete;
			set => _suppressDelete = value;
		}
		bool _suppressDelete;
	}
}
