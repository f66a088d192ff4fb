/*
 * Writes a CSA info dataset to an XML file with its schema embedded, and returns false without
 * writing when the dataset has no tables.
 */
using System;
using System.Data;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa
{
	using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data;

	internal class CsaXmlExporter
	{
		internal static bool ExportToXml(string sFilepath, CSAInfoDataSet csaInfoDataSet)
		{
			try
			{
				bool bSuccess = false;
				if (csaInfoDataSet.Tables.Count > 0)
				{
					csaInfoDataSet.WriteXml(sFilepath, XmlWriteMode.WriteSchema);
					bSuccess = true;
				}

				return bSuccess;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
