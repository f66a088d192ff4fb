/*
 * Gets the text of a file by opening it in Excel, copying its used cells and reading the
 * clipboard. It reuses a running Excel instance or starts a new one, and opens the file either as
 * a workbook or as delimited text with every column typed as text. It then closes the window
 * without saving, and quits Excel only if it started it here. A failed open returns an empty
 * string, while most later failures are traced and skipped.
 */
namespace Galdalin.TrialBalance.BL.Office.Excel
{
    using System;

    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;

	public class ExcelClipboardText
	{
		public static string GetClipboardTextFromFileViaExcel(string filePath, bool tabDelimiters, bool commaDelimiters, int maxColumnsInTextFile)
		{
			string result = default(string);
			string clipboardText = string.Empty;
			Microsoft.Office.Interop.Excel.Application xlApp = null;
			bool excelAlreadyStarted = false;
			try
			{
				try
				{
					// GetObject throws when no Excel instance is running, and the catch then
					// leaves excelAlreadyStarted false so that a new instance is created below.
					xlApp = (Microsoft.Office.Interop.Excel.Application)Microsoft.VisualBasic.Interaction.GetObject(null, "Excel.Application");
					excelAlreadyStarted = (xlApp != null);
				}
				catch (Exception exc)
				{
                    GaldalinTrace.WriteException(exc);
				}
                    
				try
				{
					if (!excelAlreadyStarted)
						xlApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(global::System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
				}
				catch (Exception exc)
				{
                    GaldalinTrace.WriteException(exc);
				}
                    
				// Set the column data types.
				int[,] columnTypes = new int[maxColumnsInTextFile, 2];
				// Each row pairs a 1-based column number with a format code, so
				// maxColumnsInTextFile 3 gives {1,2},{2,2},{3,2}. A negative value makes the array
				// allocation throw, and the outer catch rethrows it.
				for (int i = 0; i < maxColumnsInTextFile; i++)
				{
					columnTypes[i, 0] = i + 1;
					columnTypes[i, 1] = 2;  // text datatype
				}
				try
				{
					// Any path containing "xls" anywhere, even in a folder name, is opened as a
					// workbook rather than parsed as text.
					if (filePath.Contains("xls"))
						xlApp.Workbooks.Open(filePath);
                    else
						xlApp.Workbooks.OpenText(filePath, 2, 1, 1, global::Microsoft.Office.Interop.Excel.XlTextQualifier.xlTextQualifierDoubleQuote, false, tabDelimiters, false, commaDelimiters, false, false, Type.Missing, columnTypes, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
				}
				catch (Exception exc)
				{
                    GaldalinTrace.WriteException(exc);
					if (!excelAlreadyStarted && xlApp != null)
						xlApp.Quit();
					return clipboardText;
				}
                    
				try
				{
					((Microsoft.Office.Interop.Excel.Worksheet)xlApp.Application.ActiveSheet).UsedRange.Select();
					// Extends the selection from the used range to the sheet's last cell, so the
					// copy covers everything up to that cell.
					xlApp.Application.Range[xlApp.Application.Selection, xlApp.Application.ActiveCell.SpecialCells(global::Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeLastCell, Type.Missing)].Select();
					xlApp.Application.CutCopyMode = 0;
					((Microsoft.Office.Interop.Excel.Range)xlApp.Application.Selection).Copy();
				}
				catch (Exception exc)
				{
                    GaldalinTrace.WriteException(exc);
				}
                    
				try
				{
					clipboardText = Galdalin.TrialBalance.Infrastructure.Helpers.EnhancedClipboardHelper.GetText();
				}
				catch (Exception exc)
				{
                    GaldalinTrace.WriteException(exc);
				}
                    
				// Close the file
				try
				{
					// Alerts are turned off so that closing with SaveChanges false discards the
					// file without a prompt. They are switched back on only for a reused instance.
					xlApp.Application.DisplayAlerts = false;
					xlApp.Application.ActiveWindow.Close(false, Type.Missing, Type.Missing);
					if (!excelAlreadyStarted)
						xlApp.Quit();
					else
						xlApp.Application.DisplayAlerts = true;
				}
				catch (Exception exc)
				{
                    GaldalinTrace.WriteException(exc);
				}
                    
				result = clipboardText;
			}
			catch (Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
			return result;
		}
        
	}
}
