/*
 * Uncompresses a .WSZ file through CsiUncmp and returns the path of the resulting .WSW file. Any
 * other path, and any failed unzip, comes back unchanged.
 */
using System;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa
{
	using Galdalin.CommonLibrary.Tracing;
	using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data;

	internal static class CsaWszUncompressor
	{
		internal static string UnCompressFile(string sFile)
		{
			try
			{
				if(string.IsNullOrEmpty(sFile))
				{
					return sFile;
				}

				// The extension match is case-insensitive, so a ".wsz" path is uncompressed too.
				if (sFile.Substring(sFile.Length - 4, 4).Equals(".WSZ", StringComparison.OrdinalIgnoreCase))
				{
					bool bSuccess = CsiUncmp.UnZipCSAFile(sFile);
					GaldalinTrace.WriteLine("CSAUnzip.UnZipCSAFile returns: " + bSuccess);
					if (bSuccess)
					{
						// For example, a.wsz becomes a.WSW, because the new extension is always
						// upper case.
						sFile = sFile.Substring(0, sFile.Length - 4);
						sFile += ".WSW";
					}
				}

				return sFile;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
