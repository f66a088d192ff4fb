/*
 * Holds the outcome of processing an import file: the id read from it and the share directory used
 * to stage its data. Disposing deletes that directory.
 */
using System;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Models.Integration;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public class ImportFileResults : IDisposable
	{
		private int _importedId;
		private IWrapDirectoryInfo _sharePathInfo;

		public ImportFileResults(IWrapDirectoryInfo sharePathInfo)
		{
			SharePathInfo = sharePathInfo;
		}

		/// <summary>
		/// This is the full share path
		/// </summary>
		public string SharePath => SharePathInfo.FullName;

		public int ImportedId
		{
			get => _importedId; 
			set => _importedId = value;
		}

		private IWrapDirectoryInfo SharePathInfo
		{
			get => _sharePathInfo; 
			set => _sharePathInfo = value;
		}

		/// <summary>
		/// Any exception thrown while deleting the directory is written to the trace and swallowed,
		/// so disposal never throws.
		/// </summary>
		public void Dispose()
		{
			try
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		/// <summary>
		/// Calls Delete(true) on the share directory only during explicit disposal, and only if one
		/// was supplied.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposing) return;
			if (SharePathInfo != null)
			{
				SharePathInfo.Delete(true);
			}
		}
	}
}
