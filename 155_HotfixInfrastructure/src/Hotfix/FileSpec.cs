/*
 * Immutable description of one hotfix file: its bytes, target, versions, timestamp and COM mode,
 * plus extension checks on the file name. Instances come only from Create, because the constructor
 * is private, and FileSpecFactory wraps Create with fixed targets.
 */
using System;
using System.Globalization;
using System.Security.Policy;

namespace Hotfix.Infrastructure.Hotfix
{
	// Only two possibilities - GAC, or local
	public class FileSpec
	{
		private FileSpec(
			string deployTo,
			byte[] fileBytes,
			string filename,
			string assemblyVersion,
			string fileVersion,
			string date,
			string time,
			ComRegistration com )
		{
			DeployTo = deployTo;
			FileBytesFromEmbeddedResource = fileBytes;
			FileName = filename;
			AssemblyVersion = assemblyVersion;
			FileVersion = fileVersion;
			// Date and time are joined with a space and parsed with en-US rules, so a date is read
			// month first. Text that does not parse makes Convert.ToDateTime throw, so Create
			// fails.
			Timestamp = Convert.ToDateTime( string.Format( "{0} {1}", date, time ), ( new CultureInfo( "en-US" ) ) );
			Com = com;
		}

		public string FileName { get; }

		public string AssemblyVersion { get; }

		public string FileVersion { get; }

		public byte[] FileBytesFromEmbeddedResource { get; }

		public string DeployTo { get; }

		public ComRegistration Com { get; }

		public DateTime Timestamp { get; }


		public bool HasAssemblyVersion
		{
			get { return !string.IsNullOrEmpty( AssemblyVersion ); }
		}

		public bool HasFileVersion
		{
			get { return !string.IsNullOrEmpty( FileVersion ); }
		}


		/// <summary>
		/// Both versions must be non-empty and the name must end in .dll or .exe, ignoring case. A
		/// .dll with no file version counts as a non-assembly, and FileRequest.DeploymentOrder puts
		/// it in the middle group.
		/// </summary>
		public bool IsAssembly
		{
			get { return HasAssemblyVersion && HasFileVersion && (IsDll || IsExe); }
		}

		public bool IsDll
		{
			get { return FileName.ToLower().EndsWith(".dll"); }
		}

		public bool IsExe
		{
			get { return FileName.ToLower().EndsWith(".exe"); }
		}

		public bool IsManifest
		{
			get { return FileName.ToLower().EndsWith(".manifest"); }
		}

		public bool IsVsto
		{
			get { return FileName.ToLower().EndsWith(".vsto"); }
		}



		public static FileSpec Create(
			string deployTo,
			byte[] fileBytes,
			string filename,
			string assemblyVersion,
			string fileVersion,
			string date,
			string time,
			ComRegistration com )
		{
			return new FileSpec( deployTo, fileBytes, filename, assemblyVersion, fileVersion, date, time, com );
		}
	}
}
