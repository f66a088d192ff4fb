using System;
using System.Windows.Forms;
using System.IO;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
	/// <summary>
	/// Extension for recursive folder copying.
	/// </summary>
	public static class DirectoryExtension
	{
        /// <summary>
        /// Copy the folder based on the source folder and destination folder.
        /// </summary>
        /// <param name="dir">DirectoryInfo object</param>
        /// <param name="sourceFolder">Source folder</param>
        /// <param name="targetFolder">Target folder</param>
		public static void CopyFolder (this DirectoryInfo dir, string sourceFolder, string targetFolder)
		{
			try
			{
				if (!Directory.Exists(targetFolder))
				{
					Directory.CreateDirectory(targetFolder);
				}

				foreach (string file in Directory.GetFiles(sourceFolder))
				{
					// File.Copy without overwrite throws if the target file already exists.
					File.Copy(file, Path.Combine(targetFolder, Path.GetFileName(file)));
				}

				foreach (string folder in Directory.GetDirectories(sourceFolder))
				{
					// Recurses into each subfolder, keeping its name under the target folder.
					CopyFolder (dir, folder, Path.Combine(targetFolder, Path.GetFileName(folder)));
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				// Rethrows after tracing, so callers still see the failure.
				throw ex;
			}
		}
	}
}
