/*
 * Scans column A for the first two rows whose text has "-2" near its start, saving them in
 * _baseRow and _baseRow1 and returning the first.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using PostSharp.ImplementationDetails_c1efbdb9;
namespace Galdalin.TrialBalance.LegacyReports{

public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet{

	internal static int SearchBase(){
		try{
			var baseRow=0;
			var returnValue=-1;
			int i;

			for (i = 1; i <= MaxRows; i++){
				if(Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i,1]).Value) != null){
					// This matches only when "-2" starts at index 0 or 1, as in "-2x" or "A-2".
					if(Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i,1]).Value).IndexOf("-2")>=0 && Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i,1]).Value).IndexOf("-2")+1<=2){
						if(baseRow==0){
							baseRow++;
							_baseRow=i;
							returnValue=i;
						}else if(baseRow==1){
							_baseRow1=i;
							break;
						}
					}
				}
			}
			// The result is 0 unless a second match stopped the loop before MaxRows, so a single
			// match still returns 0 while _baseRow keeps its row.
			if(!(i < MaxRows))
				returnValue=0;
			return returnValue;
		}
		catch(global::System.Exception ex){
			var eventArgs = new global::PostSharp.Aspects.MethodExecutionArgs((object)null, (global::PostSharp.Aspects.Arguments)null);
			eventArgs.Exception = ex;
			global::PostSharp.ImplementationDetails_c1efbdb9.AspectRuntimeHooks.a692.OnException(eventArgs);
			throw;
		}
	}
}

}
