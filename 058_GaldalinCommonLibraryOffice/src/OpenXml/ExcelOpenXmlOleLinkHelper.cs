/*
 * Points absolute external-link and OLE-object targets in an Excel package at same-named files in
 * a target folder. Each external workbook part of the external-link type is scanned, and each
 * matching absolute target is re-created under its old id.
 */
using DocumentFormat.OpenXml.Packaging;
using System;
using System.IO;
using System.Linq;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
	public class ExcelOpenXmlOleLinkHelper
	{
		public static void UpdateOleLinkPaths(string fileName, string targetPath)
		{
			using (ScopedFileInfo _ = new ScopedFileInfo(fileName, true, true))
			using (SpreadsheetDocument spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(fileName, true))
			{
				foreach (ExternalWorkbookPart workbookPart in spreadsheetDocument.WorkbookPart.ExternalWorkbookParts.Where(p => p.RelationshipType.ToUpper().CompareTo(OpenXmlConstants.RELATION_EXTERNAL_LINK.ToUpper()) == 0).ToList())
				{
					// ToList snapshots the relationships because the loop deletes and re-adds them
					// on the same part.
					foreach (var externalLink in workbookPart.ExternalRelationships.ToList())
					{
						if (externalLink.RelationshipType.ToUpper().CompareTo(OpenXmlConstants.RELATION_EXTERNAL_LINK_PATH.ToUpper()) == 0 ||
							externalLink.RelationshipType.ToUpper().CompareTo(OpenXmlConstants.RELATION_OLEOBJECT.ToUpper()) == 0)
						{
							if (externalLink.Uri.IsAbsoluteUri)
							{
								string newfileName = Path.Combine(targetPath, Path.GetFileName(externalLink.Uri.LocalPath));
								// Example: C:\old\rates.xlsx with target D:\new becomes
								// D:\new\rates.xlsx. The change is applied only if that path
								// differs, ignoring case, and the file exists.
								if (newfileName.ToUpper().CompareTo(externalLink.Uri.LocalPath.ToUpper()) != 0 &&
									File.Exists(newfileName))
								{
									// The old relationship is removed first so its id can be
									// reused, which keeps references to that id in the part's XML
									// valid.
									workbookPart.DeleteExternalRelationship(externalLink.Id);
									workbookPart.AddExternalRelationship(externalLink.RelationshipType, new Uri(newfileName, UriKind.Absolute), externalLink.Id);
								}
							}
						}
					}
				}
			}
		}
	}
}
