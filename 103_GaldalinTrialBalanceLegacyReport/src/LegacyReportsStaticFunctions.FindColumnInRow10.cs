using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
	public static partial class LegacyReportsStaticFunctions
	{
		//******************************************************************************
		//Function   :   FindColumnInRow10
		//Description:   Find Column of Input Value
		//Parameters :   Inputvalue
		//Return Type:   Column number
		public static int FindColumnInRow10(string myValue)

		{

			int functionReturnValue = 0;

			int i = 0;

			try {

				int r = 5;

				string s = "";

				Range objrangeobjColumnSearchRange = null;

				i = -1;

            ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[10, Type.Missing]).Select(); //select the row

				objrangeobjColumnSearchRange = ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find(myValue, LegacyReportsGlobalVariables.oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing); //find the column

				if (objrangeobjColumnSearchRange != null) {
					objrangeobjColumnSearchRange.Select();

					// A match whose value contains "ID" is not trusted. Instead, row 10 is scanned
					// cell by cell from column 5 for an exact match of the displayed text.
					if (LegacyReportsGlobalVariables.oxlAPP.Selection != null && Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Value).IndexOf("ID") + 1 == 0) {
						i = Convert.ToInt32(((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Column); //select the column
					}
					else
					{
						// This loop ends only on the "-1" end-marker cell or on a match. The
						// result stays -1 if the marker comes first.
						while (true) {
							s = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, r]).Text.ToString();

							//look from left to right

							if (s == "-1")

							{
								break;
							}

							if (myValue == s)
							{
								i = r;
								break;
							}

							r++;
						}
					}

				}
				// This is -1 when nothing was found.
				functionReturnValue = i;

			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				functionReturnValue = i;
			}
			return functionReturnValue;
		}

		//******************************************************************************
		//Description:   Delete shapes other than comments
		//******************************************************************************
		internal static void DeleteNonCommentShapes(_Worksheet worksheet)
		{
			// The "Tickmarks" sheet keeps all of its shapes.
			if (worksheet.Name == "Tickmarks")
				return;

			// The shapes are copied into a list first, so deleting them does not change the
			// collection being enumerated.
			List<Shape> shapesList = worksheet.Shapes.OfType<Shape>().ToList();
			foreach (Shape shape in shapesList)
			{
				if (shape.Type != Microsoft.Office.Core.MsoShapeType.msoComment)
					shape.Delete();
			}
		}

		//******************************************************************************
        //Description:   Delete all comboboxes (shapes other than comments) in a specific sheet on a workbook.
        //Parameters :   Sheet Index
        //****************************************************************************** 
		internal static void DeleteAllComboBoxes(int iTHSheet)
		{
			// An index greater than the sheet count deletes nothing.
			if (!(LegacyReportsGlobalVariables.oxlAPP.Sheets.Count < iTHSheet))
				DeleteNonCommentShapes(LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]);

			return;

		}

		//******************************************************************************
		//Function   :   ColorHeader
		//Description:   A function to color the header cells and row above
		//Parameters :   Start of column, active header row
		//Return Type:   None

		internal static object ColorHeader(int iSheet1Left, int lSheet1Top)
		{
			try {

				// The column just before the "-1" marker is the last report column. For example, a
				// marker in column 20 means shading up to column 19, and column 20 is hidden.
				int iInvisibleColumn = FindColumnInRow10("-1") - 1;

				//Hide the column with the -1

				((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iInvisibleColumn + 1, Type.Missing]).Hidden = true;

				//Color Header
				try {
					// This shades rows 1 to 5, from the start column to the last report column.
					Range objRange = ((_Application)LegacyReportsGlobalVariables.oxlAPP).Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[1, iSheet1Left], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[5, iInvisibleColumn]];
					objRange.Interior.SetColorIndexSafely(15);
					objRange.Font.SetColorIndexSafely(56);

				} catch (Exception exc) {

					GaldalinTrace.WriteException(exc);

				}

				//Color the rows above the header

				try {

					// This shades only two rows, the header row and the one above it. For example,
					// lSheet1Top = 12 shades rows 11 and 12.
					Range objRange = ((_Application)LegacyReportsGlobalVariables.oxlAPP).Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[lSheet1Top - 1, iSheet1Left], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[lSheet1Top, iInvisibleColumn]];
					objRange.Interior.SetColorIndexSafely(11);
					objRange.Font.SetColorIndexSafely(2);

				} catch (Exception exc) {

					GaldalinTrace.WriteException(exc);

				}

			} catch (Exception exc) {

				GaldalinTrace.WriteException(exc);

			}

			// Always returns null; callers get no result.
			return null;

		}
	}

}
