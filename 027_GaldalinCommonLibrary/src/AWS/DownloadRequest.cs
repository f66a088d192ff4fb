/*
 * Describes one download: the source URI, the local target path and a hash path, with a validity
 * check on the first two.
 */
using System;

namespace Galdalin.CommonLibrary.AWS
{
	public class DownloadRequest
	{
		private readonly Uri _uri;
		private readonly string _targetPath;
		private readonly string _hashPath;

		public DownloadRequest(Uri uri, string targetPath, string hashPath)
		{
			_uri = uri;
			_targetPath = targetPath;
			_hashPath = hashPath;
		}

		public Uri Uri
		{
			get { return _uri; }
		}

		public string TargetPath
		{
			get { return _targetPath; }
		}

		public string HashPath
		{
			get { return _hashPath; }
		}

		/// <summary>
		/// HashPath is not checked here, so it may be null or blank on a valid request.
		/// </summary>
		public bool IsValid()
		{
			if (null == Uri)
				return false;

			if (string.IsNullOrWhiteSpace(TargetPath))
				return false;

			return true;
		}
	}
}
