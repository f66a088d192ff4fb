/*
 * Writes the two header rows of the report's Excel sheet, then walks HeaderCollection and lays out
 * a data column for most headers whose Name is numeric, via SetEachColumn. A column index shared
 * by reference with SetEachColumn sets where each header lands. The binder's period start and end
 * dates are stored in shared fields along the way. Unless bLS is set, the end of the row is marked
 * and iNumberOfColumns is set from the final index.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{

	
	
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		#region Methods
		/// <summary>
		/// Always returns null; the work is done on the sheet and on the class fields.
		/// </summary>
		private object SetColumn( int iType, bool bUpdateDateOnly = false, bool bLS = false)
		{
			int i;
			Galdalin.TrialBalance.DAL.TBSearchResult oColumns = null;
			int iTBType;
			Galdalin.TrialBalance.BL.Entities.IBinderEntity oBinder;
			// '**** Header ****
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 10, 5 ).Value2 = "Account";
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 11, 5 ).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 10, 6 ).Value2 = "Description";
			
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 11, 5 ).Value2 = "Account";
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 11, 5 ).Font.SetBoldSafely( true );
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 11, 6 ).HorizontalAlignment = Excel.Constants.xlLeft;
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 11, 6 ).Value2 = "Description";
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 11, 6 ).HorizontalAlignment = Excel.Constants.xlCenter;
			LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 11, 6 ).Font.SetBoldSafely( true );
			
			switch( iType )
			{
				// Types 4, 6 and 7 put a HIDDEN label in column 7, so data starts one column later
				// and iNumberOfColumns gets one extra.
				case 4 : case 6 : case 7 : 
					i = 7;
					iNumberOfColumns = iNumberOfColumns + 1;
					
					LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 10, i ).Value2 = "HIDDEN";
					LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 11, i ).Value2 = "HIDDEN";
					break;
				default :
					i = 6;
					break;
			}
			
			LegacyReportsGlobalVariables.oxlAPP.Rows.get__Default( 11, Type.Missing ).RowHeight = 20;
			LegacyReportsGlobalVariables.oxlAPP.Rows.get__Default( 11, Type.Missing ).VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
			
			// Conversion.Val reads only the leading number of mTbType, so text with no leading
			// digits gives 0.
			iTBType = Convert.ToInt32( Conversion.Val( mTbType ) );
			
			using (var context = Galdalin.TrialBalance.BL.Context.Instance)
			{
				oBinder = context.GetBinder( LegacyReportsGlobalVariables.binderGuid );
			
				// With no binder or no date, the OLE date zero is used, which formats as
				// 12/30/1899.
				g_szCPBDateByBinderGuid = ( oBinder != null && oBinder.CpbDate.HasValue ? oBinder.CpbDate.Value : DateTime.FromOADate( 0 ) ).ToString( "MM/dd/yyyy" );
				g_szCPEDateByBinderGuid = ( oBinder != null && oBinder.CpeDate.HasValue ? oBinder.CpeDate.Value : DateTime.FromOADate( 0 ) ).ToString( "MM/dd/yyyy" );
			}
			
			if (bUpdateDateOnly)
			{
				// When only dates are refreshed, row 12 is cleared and the header is recoloured
				// before the columns are rewritten.
				LegacyReportsGlobalVariables.oxlAPP.Rows.get__Default( 12, Type.Missing ).Clear();
				LegacyReportsStaticFunctions.ColorHeader( Sheet1Left, Sheet1Top );
			}
			for( int dt = 1, loopTo = HeaderCollection.Count; dt <= loopTo; dt++ )
			{
				// Hides the column after the current index, which is where this header's column
				// goes.
				if( ( ( CellInfo ) HeaderCollection[dt - 1] ).bHidden )
					LegacyReportsGlobalVariables.oxlAPP.Columns.get__Default( i + 1, Type.Missing ).Hidden = true;
				double iColID = 0;
				// Headers whose Name does not parse as a number in the current culture are
				// skipped, and i does not move.
				if( double.TryParse( ( ( CellInfo ) HeaderCollection[dt - 1] ).Name, NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out iColID ) == true )
				{
					const string searchname = "Columns";
					oColumns = g_GlobalTBSearch.Search( ref g_oColumnsRS, searchname, "PrimaryKey", ( ( CellInfo ) HeaderCollection[dt - 1] ).Name.Trim(), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2 );
					
					if( iType == 1 || iType == 6 )
					{
						if( oColumns != null )
						{
							CellInfo oCell = ( CellInfo ) HeaderCollection[dt - 1];
							SetEachColumn( oColumns, iType, ref i, ( ( CellInfo ) HeaderCollection[dt - 1] ).Formula, ref oCell, iTBType, bUpdateDateOnly );
						}
						
						// Types 5 to 7 take two sheet columns per header and other types take one;
						// in this branch only type 6 takes two.
						if( iType >= 5 && iType <= 7 )
							i += 2;
						else
							i++;
					}
					else
					{
						// For types other than 1 and 6, headers with ColumnType 5 get no column
						// and do not advance i.
						if( ( ( CellInfo ) HeaderCollection[dt - 1] ).ColumnType != 5 )
						{
							if( oColumns != null )
							{
								CellInfo oCell = ( CellInfo ) HeaderCollection[dt - 1];
								SetEachColumn( oColumns, iType, ref i, ( ( CellInfo ) HeaderCollection[dt - 1] ).Formula, ref oCell, iTBType, bUpdateDateOnly );
							}
							
							if( iType >= 5 && iType <= 7 )
								i += 2;
							else
								i++;
						}
					}
				}
			}
			
			if( ! bLS )
			{
				// Puts -1 in row 10 after the last column; counting from column 5, a final i of 10
				// gives iNumberOfColumns = 6.
				LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default( 10, i + 1 ).Value2 = -1;
				
				iNumberOfColumns = i + 1 - 5;
			}
			oColumns = null;
			return null;
		}
		#endregion Methods
	}
}
