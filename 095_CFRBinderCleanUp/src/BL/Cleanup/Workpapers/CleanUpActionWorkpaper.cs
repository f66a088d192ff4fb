/*
 * Carries out the file-level cleanup actions for a plan's problem record. It copies the binder
 * directory or missing workpaper files from the remote CFR, or writes placeholder zip files for
 * missing workpapers. Every method needs ProblemBinderRecord set, and the copy methods also need
 * RemoteCfr.
 */
using System;
using System.IO;
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.DataAccess;

namespace CFRBinderCleanUp.BL.Cleanup.Workpapers
{
	public static class CleanUpActionWorkpaper
	{
		private static CFRBinderCleanUp.DataAccess.FileAccess _fileAccess = CFRBinderCleanUp.DataAccess.FileAccess.getInstance;

		public static void CopyWorkpaperDirectoryFromRemoteServer(CleanUpPlan p)
		{
			// The remote binder directory is the remote CFR path joined with the Bid in braces;
			// for example, path X and Bid B1 give X\{B1}.
			_fileAccess.CopyWorkpaperDirectoryFromRemoteServer(p.ProblemBinderRecord.CfrServerName,
				p.ProblemBinderRecord.Path,
				p.RemoteCfr.Server.Name,
				Path.Combine(p.RemoteCfr.Path, $"{{" + p.ProblemBinderRecord.Bid + "}"));
		}

		public static void CopyWorkpapersFromRemoteServer(CleanUpPlan p)
		{
			// Only docs that are missing locally and were flagged by diagnosis as present on the
			// remote server are copied.
			var missingDocsFoundOnRemoteServer = p.ProblemBinderRecord.Docs.FindAll(
				d => d.PhysicalFileIsMissing() && d.PhysicalFileFoundOnRemoteServer);

			_fileAccess.CopyWorkpapersFromRemoteServer(p.ProblemBinderRecord.CfrServerName,
				p.ProblemBinderRecord.Path,
				p.RemoteCfr.Server.Name,
				Path.Combine(p.RemoteCfr.Path, $"{{" + p.ProblemBinderRecord.Bid + "}"),
				missingDocsFoundOnRemoteServer);
		}

		public static void CreateDummyWorkpapers(CleanUpPlan p)
		{
			p.ProblemBinderRecord.Docs.FindAll(
					d => d.PhysicalFileIsMissing())
				.ForEach(
					d => CreateDummyWorkpaper(p, d)
				);
		}

		public static void CreateDummyWorkpaper(CleanUpPlan p, Doc d)
		{
			// The name is the Did in braces plus the extension; for example, Did D1 with extension
			// zip gives {D1}.zip.
			string destinationFileName = $"{{" + d.Did + "}." + d.Extension;
			CleanUpMessage.UpdateDiagnostics($"{d.Index} - {d.Name} - {destinationFileName}");
			
			_fileAccess.CreateDummyZipFile(p.ProblemBinderRecord.CfrServerName, p.ProblemBinderRecord.Path,
				destinationFileName);
		}
	}
}
