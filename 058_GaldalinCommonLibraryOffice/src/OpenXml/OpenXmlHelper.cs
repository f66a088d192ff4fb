/*
 * Opens Word, Excel and PowerPoint packages with one retry. If opening throws anything other than
 * FileFormatException, the file is rebuilt by unpacking it into a fresh temporary folder and
 * zipping that folder back over the original, with the read-only flag lifted meanwhile. A
 * FileFormatException makes the openers return null instead. Link-path updates are routed to the
 * Excel or Word link helper by file extension.
 */
using DocumentFormat.OpenXml.Packaging;
using System;
using System.IO;
using Galdalin.CommonLibrary.Zip;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
	public class OpenXmlHelper
	{
		public static void Repair(string fileName)
		{
			if (File.Exists(fileName))
			{
				FileAttributes attributes = File.GetAttributes(fileName);
				// Only the read-only bit is cleared so the zip can overwrite the file; the saved
				// attributes are put back afterwards.
				File.SetAttributes(fileName, attributes & (~FileAttributes.ReadOnly));
				RepairZipAlgorithm(fileName);
				File.SetAttributes(fileName, attributes);
			}
		}

		public static void RepairZipAlgorithm(string fileName)
		{
			string tempPath = Path.GetTempPath();
			Guid extGuid = System.Guid.NewGuid();
			string extractFolder = Path.Combine(tempPath, extGuid.ToString());
			// A new GUID folder name keeps separate repairs from sharing extracted files.
			Directory.CreateDirectory(extractFolder);

			IZipProvider zipProvider = new ZipProviderFactory().CreateZipProvider();

			try
			{
				zipProvider.UnZip(fileName, "*", extractFolder, "", true);
			}
			catch (Exception)
			{
				// If unpacking fails, the original is left untouched and the caller's second open
				// decides the outcome.
				return;
			}

			// The archive is repacked only when extraction produced files or folders, so the
			// original is not replaced by an empty archive.
			if (Directory.GetDirectories(extractFolder).Length != 0 || Directory.GetFiles(extractFolder).Length != 0)
				zipProvider.Zip("*", fileName, string.Empty, true, true, extractFolder);

			Directory.Delete(extractFolder, true);
		}

		public static SpreadsheetDocument ExcelOpenAndRepairIfNeeded(string fileName, bool isEditable)
		{
			SpreadsheetDocument result = null;

			try
			{
				result = SpreadsheetDocument.Open(fileName, isEditable);
			}
			catch (FileFormatException)
			{
				// The package is unreadable as Open XML, so no repair is tried and callers must
				// handle a null result.
				return null;
			}
			catch (Exception)
			{
				// Any other failure triggers a repair and a second open, whose exceptions reach
				// the caller.
				Repair(fileName);
				result = SpreadsheetDocument.Open(fileName, isEditable);
			}
			return result;
		}

		public static PresentationDocument PowerPointOpenAndRepairIfNeeded(string fileName, bool isEditable)
		{
			PresentationDocument result = null;

			try
			{
				result = PresentationDocument.Open(fileName, isEditable);
			}
			catch (FileFormatException)
			{
				return null;
			}
			catch (Exception)
			{
				Repair(fileName);
				result = PresentationDocument.Open(fileName, isEditable);
			}
			return result;
		}

		public static WordprocessingDocument WordOpenAndRepairIfNeeded(string fileName, bool isEditable)
		{
			WordprocessingDocument result = null;

			try
			{
				result = WordprocessingDocument.Open(fileName, isEditable);
			}
			catch (FileFormatException)
			{
				return null;
			}
			catch (Exception)
			{
				Repair(fileName);
				result = WordprocessingDocument.Open(fileName, isEditable);
			}
			return result;
		}

		public static WordprocessingDocument WordOpenAndRepairIfNeeded(string fileName, bool isEditable, OpenSettings openSettings)
		{
			WordprocessingDocument result = null;

			try
			{
				result = WordprocessingDocument.Open(fileName, isEditable, openSettings);
			}
			catch (FileFormatException)
			{
				return null;
			}
			catch (Exception)
			{
				Repair(fileName);
				result = WordprocessingDocument.Open(fileName, isEditable, openSettings);
			}
			return result;
		}

		public static void UpdateOleLinkPaths(string fileName, string targetPath)
		{
			// Dispatch depends only on the file extension, and any other type throws
			// ArgumentException.
			if (FileExtensionHelper.IsExcelOpenXml(fileName))
			{
				ExcelOpenXmlOleLinkHelper.UpdateOleLinkPaths(fileName, targetPath);
			}
			else if (FileExtensionHelper.IsWordOpenXml(fileName))
			{
				WordOpenXmlOleLinkHelper.UpdateOleLinkPaths(fileName, targetPath);
			}
			else
			{
				throw new ArgumentException("Unsupported file " + fileName + ".", nameof(fileName));
			}
		}
	}
}
