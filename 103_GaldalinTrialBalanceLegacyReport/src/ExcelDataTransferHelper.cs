/*
 * Copies ADO recordset and DataTable contents into Excel worksheet ranges through Office interop.
 * The two PasteToExcel entry points size a target range from the recordset, then branch on the
 * Excel version string. A version containing '8' goes through ADOCopyFromRecordsetToExcle97, which
 * transposes GetRows output into an intersected block. Other versions go through
 * PopulateRangeFromDataTable, which builds one object array and assigns it in a single call.
 * Errors in the entry points and in the '8' path are traced and shown in a message box rather than
 * rethrown.
 */
using System;
using System.Data;
using Microsoft.Office.Interop.Excel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

using UpgradeHelpers.VB6.DB.ADO;

using Galdalin.CommonLibrary.Office;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.LegacyReports
{
       static internal class  ExcelDataTransferHelper
	{
       	[Log(AttributeExclude=true)]
        public static void PopulateRangeFromDataTable(DataTable dt, Range range)
        {
            using (new FunctionTimer())
            {
                // The array is one row and one column larger than the table, matching the range
                // PasteToExcelForReport builds, and the extra row and column stay null. Example: a
                // 3x2 table placed at (5,2) gets range rows 5-8 and columns 2-4, and a 4x3 array.
                object[,] dataArray = new object[dt.Rows.Count + 1, dt.Columns.Count + 1];
                int rowCount = range.Rows.Count;
                int columnCount = range.Columns.Count;

                for (int row = 0; row < dt.Rows.Count; row++)
                {
                    for (int col = 0; col < dt.Columns.Count; col++)
                    {
                        // Cells past the range's row count are skipped and stay null.
                        if (rowCount > row && columnCount >= col)
                        {
                            if (dt.Columns[col].DataType == typeof(decimal))
                            {
                                // Decimal values are written as doubles; every other column type
                                // goes in as its string form.
                                dataArray[row, col] = GaldalinConvert.ToDouble(dt.Rows[row][col]);
                            }
                            else
                            {
                                var val = dt.Rows[row][col].ToString();
                                // Empty strings, including DBNull, whose ToString is empty, leave
                                // the array slot null.
                                if (!String.IsNullOrEmpty(val))
                                {
                                    dataArray[row, col] = dt.Rows[row][col].ToString();
                                }
                            }
                        }
                    }
                }
                // A single assignment writes the whole array to the range in one interop call.
                range.Value = dataArray;
            }
        }	
        // Creates a new array that is a transposition of the one
        // passed to it as an argument.
        private static Object[,] TransposeArray(Object[,] Array1)
		{
			Object[,] TransposeArray_ret=null;
			Object[,] TempArray;

			try
			{
				int x1Upper = Array1.GetUpperBound(0);
				int x2Upper = Array1.GetUpperBound(1);
				// Dimensions are swapped, so element [i,j] moves to [j,i]; a 3x5 input gives a 5x3
				// result. Upper bounds are used directly as sizes, which assumes zero-based
				// arrays.
				TempArray = new Object[x2Upper + 1,x1Upper + 1];

				for (int x1 = 0; x1 <= x1Upper; x1++)
				{
					for (int x2 = 0; x2 <= x2Upper; x2++)
					{
						TempArray[x2,x1] = Array1[x1,x2];
					}
				}
				TransposeArray_ret = TempArray;
			}
			catch (Exception ex)
			{
				// On failure the error is traced and shown, and null is returned.
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}
			object TransposeArray_ret2 = TransposeArray_ret;
			return (Object[,]) TransposeArray_ret2;
		}

        internal static Object ADOCopyFromRecordsetToExcle97(ADORecordSetHelper rs1, Int32 iStartRow, Int32 iStartCol, Microsoft.Office.Interop.Excel._Application excelApp)
        {
            try
            {
                Worksheet wb = null;
                // An empty recordset writes nothing.
                if (rs1.Tables[0].Rows.Count > 0)
                {
                    wb = (Worksheet)excelApp.Sheets[1];
                    ((Range)excelApp.Cells[iStartRow, iStartCol]).Select();

                    // The target is the intersection of a row band and a column band. The rows run
                    // from iStartRow for the record count, and the columns from iStartCol for the
                    // field count. For example, 10 records with 4 fields at (2,3) cover rows 2-11
                    // and columns 3-6. GetRows output is transposed to rows-by-fields before it is
                    // written.
                    if (excelApp.Intersect(wb.Range[(Range)wb.Rows[iStartRow], (Range)wb.Rows[(rs1.Tables[0].Rows.Count + iStartRow - 1)]],
                                           wb.Range[(Range)wb.Columns[iStartCol], (Range)wb.Columns[(rs1.FieldsMetadata.Count + iStartCol - 1)]]).Value !=
                        TransposeArray((Object[,])rs1.GetRows()))
                    {
                        excelApp.Intersect(wb.Range[(Range)wb.Rows[iStartRow], (Range)wb.Rows[(rs1.Tables[0].Rows.Count + iStartRow - 1)]],
                                           wb.Range[(Range)wb.Columns[iStartCol], (Range)wb.Columns[(rs1.FieldsMetadata.Count + iStartCol - 1)]]).Value2 =
                                               TransposeArray((Object[,])rs1.GetRows());
                    }
                }
                // Returns null whether or not data was written.
                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            return null;
        }

		internal static void ADOFromAccessToExcel2000(ADORecordSetHelper rs, String FieldName, ref Range TargetRange)
		{
            using (new FunctionTimer(FieldName))
            {
                //copy  recordset data to excel
                TargetRange = (Range)TargetRange.Cells[1, 1];
                // CopyFromRecordset fills down and to the right from that single cell; here
                // FieldName is only handed to the timer.
                TargetRange.CopyFromRecordset(rs);
            }
        }	

		internal static void ADOFromAccessToExcel97(ADORecordSetHelper rs, String FieldName, ref Range TargetRange)
		{
			int r;

			r = 0;

            // The ref range is narrowed to its top-left cell, and the caller sees the narrowed
            // range afterwards.
            TargetRange = TargetRange.Cells[1, 1];

            // Rewinds unless the cursor already reports BOF, then walks every record.
            if (!rs.BOF)
            {
                rs.MoveFirst();
            }

            while (!rs.EOF)
            {
                // Each record's FieldName value goes one cell further down the first column, so N
                // records fill N rows.
                TargetRange.Offset[r, 0].Formula = rs[FieldName];
                r = r + 1;
                rs.MoveNext();
            }
        }

        public static void PasteToExcelForReport(ADORecordSetHelper oRs, int iStartRow, int iStartCol, Microsoft.Office.Interop.Excel.Application excelApp)
        {
            using (new FunctionTimer(5))
            {
                try
                {
                    int dataLength = 0;
                    Microsoft.Office.Interop.Excel.Range rng = null;

                    dataLength = oRs.Tables[0].Rows.Count;
                    // The range ends one row past the last record and one column past the last
                    // field, matching the padded array PopulateRangeFromDataTable builds.
                    rng = excelApp.Range[excelApp.Cells[iStartRow, iStartCol],
                                         excelApp.Cells[iStartRow + dataLength, iStartCol + oRs.FieldsMetadata.Count]];

                    // Any version string containing the character '8' takes the transpose path.
                    // That path receives LegacyReportsGlobalVariables.oxlAPP instead of the
                    // excelApp argument.
                    if (excelApp.Version.IndexOf('8') >= 0)
                    {
                        ADOCopyFromRecordsetToExcle97(oRs, iStartRow, iStartCol, LegacyReportsGlobalVariables.oxlAPP);                        
                    }
                    else
                    {
                        // A minimized active window is maximized before the data is written.
                        if (excelApp.ActiveWindow.WindowState == XlWindowState.xlMinimized)
                        {
                            excelApp.ActiveWindow.WindowState = XlWindowState.xlMaximized;
                        }

                        PopulateRangeFromDataTable(oRs.Tables[0], rng);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
        }   
		public static void PasteToExcelFromRsSQL(ADORecordSetHelper oRs, int iStartRow, int iStartCol, Microsoft.Office.Interop.Excel._Application excelApp, int pivotWidth)
		{
            using (new FunctionTimer())
            {
                try
                {
                    int dataLength = 0;
                    Microsoft.Office.Interop.Excel.Range rng = null;

                    dataLength = oRs.Tables[0].Rows.Count;
                    // The width comes from pivotWidth rather than the field count, while the '8'
                    // path still sizes its block by field count.
                    rng = excelApp.Range[excelApp.Cells[iStartRow, iStartCol], excelApp.Cells[iStartRow + dataLength, iStartCol + pivotWidth]];

                    if (excelApp.Version.IndexOf('8') >= 0)
                    {
                        // Unlike PasteToExcelForReport, this passes the caller's excelApp to the
                        // '8' path.
                        ADOCopyFromRecordsetToExcle97(oRs, iStartRow, iStartCol, excelApp);
                    }
                    else
                    {
                        if (excelApp.ActiveWindow.WindowState == XlWindowState.xlMinimized)
                        {
                            excelApp.ActiveWindow.WindowState = XlWindowState.xlMaximized;
                        }

                        PopulateRangeFromDataTable(oRs.Tables[0], rng);  
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
		}		
	}
}
