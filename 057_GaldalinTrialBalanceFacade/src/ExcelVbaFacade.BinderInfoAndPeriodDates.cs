/*
 * Forwards per-workbook queries from the public ExcelVbaFacade surface to static methods of
 * NameDateQueryExcel_NOT_YET_REFACTORED. Each call is wrapped in ApplicationEntryPoint.Invoke and
 * logged through PostSharp's [Log] aspect. Most members first turn the workbook's full name into a
 * command context with CreateCommandContext. PriorYearPeriod, CYBDATE, PPEDATE and PPBDATE instead
 * pass the raw name, plus nperiod where they take one. String results come back as produced, and
 * object results come back either as produced or converted to DateTime. None of the members reads
 * or writes a field or calls another member shown here.
 */
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Context;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.Facade
{
	public partial class ExcelVbaFacade
	{

		/// <summary>
		/// Returns whatever string the inner query yields for the named workbook. The query runs as
		/// a lambda under ApplicationEntryPoint.Invoke with string.Empty as the second argument,
		/// and every string-returning member below follows the same pattern.
		/// </summary>
		[Log]
		public string BinderConsolid(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                // The context is built with CommandId.MERGEBYHASHCA here and in every other
                // context-building member of this file, so changing the id in one member leaves
                // the others unchanged.
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderConsolid(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}


		[Log]
		public string BinderCreateDT(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderCreateDT(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		[Log]
		public string BinderWriteUP(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderWriteUP(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		[Log]
		public string BinderBinderID(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderBinderID(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		[Log]
		public string BinderCreateBy(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderCreateBy(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		/// <summary>
		/// Same shape as BinderConsolid, differing only in the inner query that is called.
		/// </summary>
		[Log]
		public string BinderLead(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderLead(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		[Log]
		public string BinderArcDT(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderArcDT(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		[Log]
		public string BinderType(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderType(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		/// <summary>
		/// Unlike the string members, this passes no second argument to Invoke. The result is
		/// returned as object without conversion, so its runtime type is whatever the inner query
		/// produces.
		/// </summary>
		[Log]
		public object BinderReportReleaseDate(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() => 
                Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderReportReleaseDate(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName)));
		}
		
		[Log]
		public object BinderDateOfReport(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() => 
            Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderDateOfReport(
                CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName)));
		}
		
		[Log]
		public string BinderFinalizeDT(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderFinalizeDT(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		[Log]
		public string BinderFinalizeBy(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() =>
            {
                return Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderFinalizeBy(
                    CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName));
            }, string.Empty);
		}
		
		/// <summary>
		/// CYEDATE returns the inner value unconverted, whereas CYBDATE below forces its result
		/// into a DateTime.
		/// </summary>
		[Log]
		public object CYEDATE(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() => 
            Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.CYEDATE(
                CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName)));
		}

		/// <summary>
		/// Sends the workbook name and nperiod straight to PYY with no command context, so
		/// CreateCommandContext is never called on this path. nperiod is not checked here, so zero
		/// or negative values reach PYY as they are.
		/// </summary>
		[Log]
		public object PriorYearPeriod(string workbookFullName, int nperiod)
		{
            return ApplicationEntryPoint.Invoke(() => 
            Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.PYY(workbookFullName, nperiod));
		}
		
		
		/// <summary>
		/// Skips the command context and passes only the name. Convert.ToDateTime turns the inner
		/// result into a DateTime: a null result gives DateTime.MinValue, and a string that cannot
		/// be parsed as a date under the current culture throws inside the lambda given to Invoke.
		/// </summary>
		[Log]
		public object CYBDATE(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() => 
            System.Convert.ToDateTime(
                Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.CYBDATE(workbookFullName)));
		}
		
		/// <summary>
		/// CPEDATE and CPBDATE use a command context and return the inner value unconverted. Their
		/// prior-period counterparts, PPEDATE and PPBDATE, take the raw name plus nperiod and force
		/// the result into a DateTime.
		/// </summary>
		[Log]
		public object CPEDATE(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() => 
            Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.CPEDATE(
                CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName)));
		}
		
		/// <summary>
		/// nperiod goes through unchecked, and the DateTime conversion follows the same null and
		/// parse rules as CYBDATE.
		/// </summary>
		[Log]
		public object PPEDATE(string workbookFullName, int nperiod)
		{
            return ApplicationEntryPoint.Invoke(() => 
            System.Convert.ToDateTime(
                Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.PPEDATE(workbookFullName, nperiod)));
		}
		
		[Log]
		public object CPBDATE(string workbookFullName)
		{
            return ApplicationEntryPoint.Invoke(() => 
            Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.CPBDATE(
                CreateCommandContext(Galdalin.TrialBalance.BL.Enums.CommandId.MERGEBYHASHCA, workbookFullName)));
		}
		
		/// <summary>
		/// Mirrors PPEDATE but calls PPBDATE as the inner query. On success, callers receive a
		/// boxed DateTime rather than the inner value's own type.
		/// </summary>
		[Log]
		public object PPBDATE(string workbookFullName, int nperiod)
		{
            return ApplicationEntryPoint.Invoke(() => 
            System.Convert.ToDateTime(
                Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED.PPBDATE(workbookFullName, nperiod)));
		}
	}
}
