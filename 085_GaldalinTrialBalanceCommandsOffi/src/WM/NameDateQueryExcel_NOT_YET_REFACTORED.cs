/*
 * Answers name-and-date field queries for Excel workpapers by returning binder, client, firm,
 * trial balance and workpaper details as text, dates or raw values. Methods that take an
 * ICommandContext read the binder and workpaper already on the context. Methods that take a
 * workbook full path first get the binder guid, and sometimes the workpaper guid, from that path
 * through GlobalFunctions, then ask AutoAppProxy or WorkpaperEntityQueries. The header methods
 * call the id and name lookups and join them as "id - name". The class keeps no state, but its
 * error handling varies by member: some swallow exceptions and return empty text, some trace and
 * rethrow, and some have no handler at all.
 */
using System;

using Microsoft.Office.Interop.Excel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.NameDateLink;
using Galdalin.TrialBalance.BL.Office;
using static Galdalin.TrialBalance.BL.Context;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Definitions;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Contracts;
using Galdalin.TrialBalance.Infrastructure.Contracts.Reporting.Legacy;
using Galdalin.TrialBalance.Infrastructure.Contracts.Reporting.Legacy.DataItems;
using Galdalin.TrialBalance.Commands.Office.MacrosDefinitions.WarningManagement;

using Plt = Galdalin.TrialBalance.Infrastructure.AppStrings.Plt;
using TbCmd = Galdalin.TrialBalance.Infrastructure.AppStrings.Cmd;
using TbLabel = Galdalin.TrialBalance.Infrastructure.AppStrings.Label;
using TbMsg = Galdalin.TrialBalance.Infrastructure.AppStrings.Msg;
using TbTell = Galdalin.TrialBalance.Infrastructure.AppStrings.Tell;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    /// <summary>
    /// The class is static and has no fields, so each call builds its answer only from the context,
    /// path or delegate it is given, and calls can come in any order. In most members missing data
    /// gives a fallback rather than null: empty text for strings, or DateTime.FromOADate(0), the
    /// OLE Automation zero date of 30 December 1899, for dates. InvokeQueryAsVariant can return
    /// null.
    /// </summary>
    public static class NameDateQueryExcel_NOT_YET_REFACTORED
    {
        #region public_functions

        /// <summary>
        /// Builds a name-date link definition from the field name and period, then evaluates it
        /// against the context's binder and workpaper guids. If the factory returns null the
        /// evaluator is never called and the result stays empty text. The period goes to the
        /// factory unchanged, and is -1 when the caller leaves it out.
        /// </summary>
        public static string InvokeQueryAsString(ICommandContext commandContext, string fieldName, int period = -1)
        {

            string result = string.Empty;

            var nameDateLinkDefinition = NameDateLinkDefinitionFactory.Create(fieldName, period);
            if (nameDateLinkDefinition != null)
            {
                result = NameDateLinkEvaluator
                    .GetValueAsString(commandContext.BinderGuid, 
                    commandContext.WorkpaperGuid, 
                    nameDateLinkDefinition);
            }

            return result;
        }


        /// <summary>
        /// Takes the same path as InvokeQueryAsString but keeps the evaluator's object without
        /// converting it, so the caller gets whatever type GetValueAsObject produced. The result is
        /// null when no definition is built.
        /// </summary>
        public static object InvokeQueryAsVariant(ICommandContext commandContext, string fieldName, int period = -1)
        {

            object result = null;

            var nameDateLinkDefinition = NameDateLinkDefinitionFactory.Create(fieldName, period);
            if (nameDateLinkDefinition != null)
            {
                result = NameDateLinkEvaluator
                    .GetValueAsObject(commandContext.BinderGuid, 
                    commandContext.WorkpaperGuid, nameDateLinkDefinition);
            }

            return result;
        }


        public static DateTime InvokeQueryAsDateTime(ICommandContext commandContext, string fieldName, int period = -1)
        {

            // The OLE Automation zero date is the fallback for both cases: no definition was
            // built, or the evaluated value was not a date.
            DateTime result = DateTime.FromOADate(0);

            var nameDateLinkDefinition = NameDateLinkDefinitionFactory.Create(fieldName, period);
            if (nameDateLinkDefinition != null)
            {
                var varValue = NameDateLinkEvaluator.GetValueAsObject(commandContext.BinderGuid, 
                    commandContext.WorkpaperGuid, nameDateLinkDefinition);

                // Only a boxed DateTime is accepted. A string holding a date, a number or null all
                // leave the result at FromOADate(0). Because the value is already known to be a
                // DateTime, the Convert call below only unboxes it.
                if (varValue is DateTime)
                {
                    result = Convert.ToDateTime(varValue);
                }
            }

            return result;

        }

        #endregion



        #region binder

        /// <summary>
        /// Returns empty text when the context has no binder and also when reading the binder
        /// throws. The exception is swallowed without being traced, unlike the rethrowing members
        /// further down. PJNAME returns the same value.
        /// </summary>
        public static string BinderName(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.Name : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Follows the same rule as BinderName: a null binder or any exception gives empty text.
        /// </summary>
        public static string BinderDesc(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.Description : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// There is no try block, so an exception while reading the binder reaches the caller. A
        /// null binder and an unset delivery date both give FromOADate(0), never null.
        /// </summary>
        public static DateTime BinderDelivDT(ICommandContext commandContext)
        {


            return commandContext.Binder == null || !(commandContext.Binder.BinderDeliveryDate.HasValue)
                ? DateTime.FromOADate(0)
                : commandContext.Binder.BinderDeliveryDate.Value;

        }

        /// <summary>
        /// Formats the year-end date with Localizer.DateFormatLong, so the text follows that format
        /// rather than the culture default. A null binder, a missing date or an exception all give
        /// empty text. CYEDATE returns the same date unformatted.
        /// </summary>
        public static string BinderYEDate(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder == null || !(commandContext.Binder.CyeDate.HasValue)
                    ? string.Empty
                    : commandContext.Binder.CyeDate.Value.ToString(Localizer.DateFormatLong);
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Returns PeriodSequenceType.ToString(). PERIODSQ reads PeriodSequenceTypeName instead, so
        /// the two members can give different text for the same binder.
        /// </summary>
        public static string BinderPDSeq(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.PeriodSequenceType.ToString() : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Formats the CpbDate value with the long date format. A null binder, a missing date or an
        /// exception gives empty text.
        /// </summary>
        public static string BinderBegDT(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder == null || !(commandContext.Binder.CpbDate.HasValue)
                    ? string.Empty
                    : commandContext.Binder.CpbDate.Value.ToString(Localizer.DateFormatLong);
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Formats CpeDate the same way as BinderBegDT formats CpbDate. CPEDATE returns the
        /// unformatted value and rethrows errors instead of hiding them.
        /// </summary>
        public static string BinderEndDT(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder == null || !(commandContext.Binder.CpeDate.HasValue)
                    ? string.Empty
                    : commandContext.Binder.CpeDate.Value.ToString(Localizer.DateFormatLong);
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Returns the charge code as stored. Only a null binder or an exception turns it into
        /// empty text.
        /// </summary>
        public static string BinderChrgCode(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.ChargeCode : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Casts the status to int before calling ToString, so the text is the number itself, for
        /// example "2".
        /// </summary>
        public static string BinderStatus(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? ((int)commandContext.Binder.Status).ToString() : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Convert.ToString of a bool gives "True" or "False". A null binder short-circuits the
        /// &amp;&amp; and gives "False", not empty text, so empty text here means an exception was
        /// thrown.
        /// </summary>
        public static string BinderConsolid(ICommandContext commandContext)
        {

            try
            {
                return Convert.ToString(commandContext.Binder != null
                    && commandContext.Binder.HasConsolidatedTrialBalanceNotInTrashOrConflict());
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Formats CreatedDate with the long date format. A null binder, a missing date or an
        /// exception gives empty text.
        /// </summary>
        public static string BinderCreateDT(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder == null || !(commandContext.Binder.CreatedDate.HasValue)
                    ? string.Empty
                    : commandContext.Binder.CreatedDate.Value.ToString(Localizer.DateFormatLong);
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Works like BinderConsolid but checks for a write-up trial balance: "True", "False" for a
        /// null binder, and empty text only after an exception.
        /// </summary>
        public static string BinderWriteUP(ICommandContext commandContext)
        {

            try
            {
                return Convert.ToString(commandContext.Binder != null
                    && commandContext.Binder.HasWriteUpTrialBalanceNotInTrashOrConflict());
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Returns Binder.Index, the same value as BinderID. A null binder or an exception gives
        /// empty text.
        /// </summary>
        public static string BinderBinderID(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.Index : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Reads the Prepared entry through Binder.GetInfo. BinderLead, BinderType and
        /// BinderFinalizeBy use the same call with other BinderInfoIndex values.
        /// </summary>
        public static string BinderCreateBy(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.GetInfo(BinderInfoIndex.Prepared) : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        public static string BinderLead(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.GetInfo(BinderInfoIndex.Contact) : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Formats ArchivedDate with the long date format. Empty text covers a null binder, a
        /// missing date and an exception.
        /// </summary>
        public static string BinderArcDT(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder == null || !(commandContext.Binder.ArchivedDate.HasValue)
                    ? string.Empty
                    : commandContext.Binder.ArchivedDate.Value.ToString(Localizer.DateFormatLong);
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        public static string BinderType(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.GetInfo(BinderInfoIndex.Type) : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Like BinderDelivDT, there is no handler, and the zero OA date stands in for a missing
        /// binder or a missing date.
        /// </summary>
        public static DateTime BinderReportReleaseDate(ICommandContext commandContext)
        {


            return commandContext.Binder == null || !(commandContext.Binder.ReportReleaseDate.HasValue)
                ? DateTime.FromOADate(0)
                : commandContext.Binder.ReportReleaseDate.Value;

        }

        /// <summary>
        /// Returns DateOfReport unformatted. A null binder or an unset date gives FromOADate(0).
        /// Exceptions reach the caller.
        /// </summary>
        public static DateTime BinderDateOfReport(ICommandContext commandContext)
        {


            return commandContext.Binder == null || !(commandContext.Binder.DateOfReport.HasValue)
                ? DateTime.FromOADate(0)
                : commandContext.Binder.DateOfReport.Value;

        }

        /// <summary>
        /// Formats FinalizedDate with the long date format. Any failure gives empty text.
        /// </summary>
        public static string BinderFinalizeDT(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder == null || !(commandContext.Binder.FinalizedDate.HasValue)
                    ? string.Empty
                    : commandContext.Binder.FinalizedDate.Value.ToString(Localizer.DateFormatLong);
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        public static string BinderFinalizeBy(ICommandContext commandContext)
        {

            try
            {
                return commandContext.Binder != null ? commandContext.Binder.GetInfo(BinderInfoIndex.Finalized) : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        #endregion

        #region Worpaper

        #region helpers

        /// <summary>
        ///     Isolates the period number from a name date function and moves the function on to the next earlier period.
        /// </summary>
        /// <param name="sFunc"> This is the name of the function used to create the name date item eg(PPBDATE or PPEDATE)</param>
        /// <param name="sFuncNo"> This is the full text of the function call holding the period number</param>
        /// <returns> an empty string</returns>
        public static string GetOtherAndValue(ref string sFunc, string sFuncNo)
        {
            int iTemp = 0;
            string result;


            // Cuts the argument out of the call text. For "PPBDATE(3)", which is 10 characters
            // long, IndexOf('(') is 7, so Right keeps the last 10 - 8 = 2 characters, "3)". Text
            // with no '(' has IndexOf of -1, so the whole string is kept. A null sFuncNo throws on
            // Length.
            string sNo = Microsoft.VisualBasic.Strings.Right(sFuncNo, (sFuncNo.Length - (sFuncNo.IndexOf('(') + 1))).Trim();
            // Drops the last character, which in well-formed input is the closing parenthesis,
            // leaving "3". An empty sFuncNo makes the length -1 here, and Strings.Left rejects
            // that with an ArgumentException.
            sNo = Microsoft.VisualBasic.Strings.Left(sNo, sNo.Length - 1);
            // The switch is case-sensitive and only updates sFunc through ref. Names outside the
            // seven cases leave sFunc unchanged. The return value is empty text in every case, so
            // callers must read the new call text from sFunc.
            switch (sFunc) // update the sFunc function so that the correct name is used
            {
                // The current-period names ignore the parsed number and jump to period 1 of the
                // matching prior series. Both year names, CYBDATE and CYEDATE, map to PYEDATE(1).
                case "CYBDATE":
                    {
                        sFunc = "PYEDATE(1)";
                        break;
                    }

                case "CYEDATE":
                    {
                        sFunc = "PYEDATE(1)";
                        break;
                    }

                case "CPBDATE":
                    {
                        sFunc = "PPBDATE(1)";
                        break;
                    }

                case "CPEDATE":
                    {
                        sFunc = "PPEDATE(1)";
                        break;
                    }

                case "PPBDATE":
                    {
                        // GaldalinConvert.ToInt32 parses the number taken from the call text. For
                        // "PPBDATE(3)" this gives 4.
                        iTemp = GaldalinConvert.ToInt32(sNo) + 1;
                        // Conversion.Str keeps a leading sign space for non-negative numbers, so 4
                        // becomes " 4" and sFunc becomes "PPBDATE( 4)".
                        sNo = Microsoft.VisualBasic.Conversion.Str(iTemp);
                        sFunc = string.Format("PPBDATE({0})", sNo);
                        break;
                    }

                case "PYEDATE":
                    {
                        // Same step for the prior year-end series: "PYEDATE(1)" parses to 1, adds
                        // 1, and gives "PYEDATE( 2)" after Str.
                        iTemp = GaldalinConvert.ToInt32(sNo) + 1;
                        sNo = Microsoft.VisualBasic.Conversion.Str(iTemp);
                        sFunc = string.Format("PYEDATE({0})", sNo);
                        break;
                    }

                case "PPEDATE":
                    {
                        // Same step for prior period ends: "PPEDATE(2)" gives "PPEDATE( 3)".
                        iTemp = GaldalinConvert.ToInt32(sNo) + 1;
                        sNo = Microsoft.VisualBasic.Conversion.Str(iTemp);
                        sFunc = string.Format("PPEDATE({0})", sNo);
                        break;
                    }
            }
            // The result is always empty text. The real output is the new value written into
            // sFunc.
            result = string.Empty;
            return result;
        }
        #endregion

        #region Other_General

        // Deprecated - Use 'CYEDATE' instead
        public static string CY(ICommandContext commandContext)
        {

            try
            {
                // Takes the year of CYEDATE's result. A missing binder or year-end date gives the
                // zero OA date, so the text is "1899", never empty.
                DateTime sd = CYEDATE(commandContext);
                return sd.Year.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Casts the binder guid text from the workbook path to BinderGuid and asks AutoAppProxy
        /// for the prior year-end date of period nperiod, returned as text. Failures are traced and
        /// rethrown.
        /// </summary>
        public static string PYEDATE(string workbookFullName, int nperiod)
        {

            try
            {

                return AutoAppProxy.PYEDATE((BinderGuid)GlobalFunctions.GetBinderGuidFromPath(workbookFullName), nperiod);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static DateTime CYEDATE(ICommandContext commandContext)
        {

            try
            {
                // Returns the year-end date as a DateTime, with the zero OA date when the binder
                // or date is missing. Unlike BinderYEDate, exceptions are traced and rethrown.
                return commandContext.Binder == null || !(commandContext.Binder.CyeDate.HasValue)
                    ? DateTime.FromOADate(0)
                    : commandContext.Binder.CyeDate.Value;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        // Deprecated - Use 'PYEDATE' instead
        public static string PYY(string workbookFullName, int period)
        {

            try
            {

                // DateTime.Parse reads the text using the current culture. If PYEDATE gives empty
                // or unreadable text, the resulting FormatException is traced and rethrown.
                DateTime sd = DateTime.Parse(PYEDATE(workbookFullName, period));
                return sd.Year.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CYBDATE(string workbookFullName)
        {

            try
            {

                // Resolves the binder from the path and returns AutoAppProxy's current-year begin
                // date as text. Errors are rethrown after tracing.
                return AutoAppProxy.CYBDATE((BinderGuid)GlobalFunctions.GetBinderGuidFromPath(workbookFullName));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static DateTime CPEDATE(ICommandContext commandContext)
        {

            try
            {
                // Returns CpeDate unformatted, with FromOADate(0) for a null binder or missing
                // date. Exceptions are traced and rethrown.
                return commandContext.Binder == null || !(commandContext.Binder.CpeDate.HasValue)
                    ? DateTime.FromOADate(0)
                    : commandContext.Binder.CpeDate.Value;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string PPEDATE(string workbookFullName, int nperiod)
        {

            string result;
            try
            {

                // Same path-to-binder lookup as PYEDATE, but the catch below turns any failure
                // into empty text instead of rethrowing.
                result = AutoAppProxy.PPEDATE((BinderGuid)GlobalFunctions.GetBinderGuidFromPath(workbookFullName), nperiod);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                result = string.Empty; // This date doesn't always exist for all binders
            }

            return result;

        }

        public static DateTime CPBDATE(ICommandContext commandContext)
        {

            try
            {
                // Same pattern as CPEDATE, applied to the CpbDate value.
                return commandContext.Binder == null || !(commandContext.Binder.CpbDate.HasValue)
                    ? DateTime.FromOADate(0)
                    : commandContext.Binder.CpbDate.Value;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string PPBDATE(string workbookFullName, int nperiod)
        {

            string result;
            try
            {

                // A failure is traced and returned as empty text, matching PPEDATE.
                result = AutoAppProxy.PPBDATE((BinderGuid)GlobalFunctions.GetBinderGuidFromPath(workbookFullName), nperiod);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                result = string.Empty; // This date doesn't always exist for all binders
            }

            return result;

        }

        public static string PERIODSQ(ICommandContext commandContext)
        {

            try
            {
                // Returns PeriodSequenceTypeName, which is not the same property that BinderPDSeq
                // formats.
                return commandContext.Binder != null ? commandContext.Binder.PeriodSequenceTypeName : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        public static string CLIENTNAME(string workbookFullName)
        {

            try
            {

                // The variable holds the binder guid text taken from the workbook path. The
                // explicit cast to BinderGuid turns it into the key for the client lookup.
                var connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                return AutoAppProxy.GetClientInfo((BinderGuid)connectionString, ClientInfoIndex.Name);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTNAME2(string workbookFullName)
        {

            try
            {
                var connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                // Reads CoreClientField1 through the same path lookup as CLIENTNAME. Failures are
                // traced and rethrown.
                return AutoAppProxy.GetClientInfo((BinderGuid)connectionString, ClientInfoIndex.CoreClientField1);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string PRIMARYEMAIL(string workbookFullName)
        {

            try
            {
                string connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                // Reads CoreClientField2 through the same lookup. Failures are traced and
                // rethrown.
                return AutoAppProxy.GetClientInfo((BinderGuid)connectionString, ClientInfoIndex.CoreClientField2);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string SECONDARYEMAIL(string workbookFullName)
        {

            try
            {
                string connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                // Reads CoreClientField3 through the same lookup.
                return AutoAppProxy.GetClientInfo((BinderGuid)connectionString, ClientInfoIndex.CoreClientField3);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        // Template - Binder ID
        public static string BinderID(ICommandContext commandContext)
        {

            try
            {
                // Returns the same value as BinderBinderID. Errors are swallowed into empty text.
                return commandContext.Binder != null ? commandContext.Binder.Index : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        // Template - Worpaper name
        public static string WPNAME(string workbookFullName)
        {

            string result;
            try
            {
                // Both guids come from the same workbook path. Any failure is traced and becomes
                // empty text, and HeaderWorkpaper depends on that.
                var connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                var workpaperGuid = GlobalFunctions.GetWpGuidFromPath(workbookFullName);
                result = WorkpaperEntityQueries.GetName((BinderGuid)connectionString, (WorkpaperGuid)workpaperGuid);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                result = string.Empty;
            }

            return result;

        }

        // Template - Worpaper Index
        public static string WPIndex(string workbookFullName)
        {

            string result;
            try
            {
                // Same lookup as WPNAME, but it asks for the workpaper index. A failure also gives
                // empty text.
                var connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                var workpaperGuid = GlobalFunctions.GetWpGuidFromPath(workbookFullName);
                result = WorkpaperEntityQueries.GetIndex((BinderGuid)connectionString, (WorkpaperGuid)workpaperGuid);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                result = string.Empty;
            }

            return result;

        }

        // Template - Project name
        public static string PJNAME(ICommandContext commandContext)
        {

            try
            {
                // Returns the same value as BinderName, with the same silent empty-text fallback.
                return commandContext.Binder != null ? commandContext.Binder.Name : string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }
        #endregion

        #region Client_All

        /// <summary>
        /// This is the shared client lookup behind the public CLIENT* members. It traces and
        /// rethrows, and each wrapper traces again before rethrowing, so one failure is written to
        /// the trace twice.
        /// </summary>
        private static string CLIENTINFO(ClientInfoIndex infoIndexWanted, string workbookFullName)
        {
            string result;
            try
            {

                var connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                result = AutoAppProxy.GetClientInfo((BinderGuid)connectionString, infoIndexWanted);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return result;

        }

        /// <summary>
        /// Makes the same AutoAppProxy call as CLIENTINFO, but a failure is traced and turned into
        /// empty text instead of being rethrown.
        /// </summary>
        private static string INDUSTRYINFO(ClientInfoIndex info_wanted, string workbookFullName)
        {

            string result;
            try
            {

                var connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                result = AutoAppProxy.GetClientInfo((BinderGuid)connectionString, info_wanted);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // This value may not be found in v5.0 clients it is close and it's not that important
                result = string.Empty;
            }

            return result;

        }

        /// <summary>
        /// Every CLIENT* wrapper below passes one ClientInfoIndex to CLIENTINFO, so they share its
        /// path lookup and its rethrow behaviour.
        /// </summary>
        public static string CLIENTADDRESS1(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Line1, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTADDRESS2(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Line2, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTCITY(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.City, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTSTATE(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.State, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTZIP(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.ZipCode, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTCOUNTRY(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Country, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTPHONE(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Phone, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTFAX(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Fax, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTID(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Index, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        // Deprecated - CLIENTURL
        public static string CLIENTURL(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Web, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTTYPE(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Ledger, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTINDUSTRY(string workbookFullName)
        {

            try
            {
                // Goes through INDUSTRYINFO, so a failed SIC lookup gives empty text rather than
                // an exception, unlike the other client wrappers.
                return INDUSTRYINFO(ClientInfoIndex.SIC, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTFEIN(string workbookFullName)
        {

            try
            {
                // Like the other CLIENT* wrappers, passes one index to CLIENTINFO and rethrows
                // after tracing.
                return CLIENTINFO(ClientInfoIndex.FederalId, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTSTATEID(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.StateId, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string CLIENTABN(string workbookFullName)
        {

            try
            {
                return CLIENTINFO(ClientInfoIndex.Abn, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }
        #endregion

        #region Firm_All
        /// <summary>
        /// This is the shared firm lookup used by every FIRM* wrapper. It keys
        /// AutoAppProxy.GetFirmInfo by the binder resolved from the workbook path.
        /// </summary>
        public static string GetFirmInfo(FirmInfoIndex firmInfoIndex, string workbookFullName)
        {

            string result;
            string connectionString;

            try
            {
                result = string.Empty;
                connectionString = GlobalFunctions.GetBinderGuidFromPath(workbookFullName);
                // Empty guid text skips the lookup and returns empty text. If the path helper
                // returned null, reading Length would throw, and the catch would trace and
                // rethrow.
                if (connectionString.Length > 0)
                {
                    result = AutoAppProxy.GetFirmInfo((BinderGuid)connectionString, firmInfoIndex);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return result;
        }

        public static string FIRMNAME(string workbookFullName)
        {

            try
            {
                // The FIRM* wrappers each pass one FirmInfoIndex to GetFirmInfo. A failure is
                // traced there and again here before it is rethrown.
                return GetFirmInfo(FirmInfoIndex.Name, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string FIRMADDRESS1(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.Line1, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string FIRMADDRESS2(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.Line2, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string FIRMCITY(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.City, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string FIRMSTATE(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.State, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Same wrapper pattern, for the country entry.
        /// </summary>
        public static string FIRMCountry(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.Country, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string FIRMZIP(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.ZipCode, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string FIRMPHONE(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.Phone, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string FIRMFAX(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.Fax, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string FIRMURL(string workbookFullName)
        {

            try
            {
                return GetFirmInfo(FirmInfoIndex.Web, workbookFullName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }
        #endregion

        #region Trial Balance

        // Template - Trial balance name
        public static string TBName(ICommandContext commandContext, Func<object> getExcelApp)
        {

            try
            {
                // Outside a workpaper there is no trial balance to name, so empty text is returned
                // before the binder is touched.
                if (!(commandContext.IsWorkpaper))
                {
                    return string.Empty;
                }


                // A workpaper that is itself a trial balance answers with its own name, with no
                // Excel lookup.
                if (commandContext.Workpaper.IsTrialBalance)
                {
                    return commandContext.Workpaper.Name;
                }


                // In every other case the trial balance is found through the workbook that is
                // active in Excel. If getExcelApp returns anything other than an Interop
                // Application, application is null and a null workbook is passed to the property
                // helper.
                var application = getExcelApp() as Application;

                var activeWorkbook = application != null ? application.ActiveWorkbook : null;

                // Reads the custom document property TBGUID, with empty text as the default, and
                // casts it to AlternateWorkpaperGuid for the binder lookup.
                var trialBalanceGuid = (AlternateWorkpaperGuid)InteropCDPHelper.GetCdpAsString(activeWorkbook, "TBGUID", "");

                var tb = commandContext.Binder.GetTrialBalance(trialBalanceGuid);

                // A guid that matches no trial balance gives empty text. The name is read through
                // the IHostWorkpaperEntity interface.
                return tb != null ? ((IHostWorkpaperEntity)tb).Name : string.Empty;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        public static string TBIndex(ICommandContext commandContext, Func<object> getExcelApp)
        {

            try
            {
                if (!(commandContext.IsWorkpaper))
                {
                    return string.Empty;
                }


                if (commandContext.Workpaper.IsTrialBalance)
                {
                    return commandContext.Workpaper.Index;
                }

                // Follows the same three steps as TBName: not a workpaper, the workpaper itself,
                // then the TBGUID property of the active workbook.
                var application = getExcelApp() as Application;

                var activeWorkbook = application != null ? application.ActiveWorkbook : null;

                var trialBalanceGuid = (AlternateWorkpaperGuid)InteropCDPHelper.GetCdpAsString(activeWorkbook, "TBGUID", "");

                // Binder is not null-checked here, so a context without a binder throws, and the
                // catch traces the exception and rethrows it.
                var tb = commandContext.Binder.GetTrialBalance(trialBalanceGuid);

                return tb != null ? ((IHostWorkpaperEntity)tb).Index : string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        #endregion

        #region Header

        // Add company ID before
        // Render it just plain like: (###### - Name of Client)
        public static string HeaderClient(string workbookFullName)
        {

            try
            {
                // Makes two separate client lookups. With id "1001" and name "ClientA" the result
                // is "1001 - ClientA". An empty or null id gives only the name.
                string client_id = CLIENTID(workbookFullName);
                string client_name = CLIENTNAME(workbookFullName);
                return string.IsNullOrEmpty(client_id) ? client_name : client_id + " - " + client_name;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        // Add project ID before
        // Render it just plain like: (###### - Name of Binder)
        public static string HeaderEngagement(ICommandContext commandContext)
        {

            try
            {
                // A null binder gives empty text. An empty Index gives just the name. Otherwise
                // the index and name are joined, so index "77" and name "Audit" give "77 - Audit".
                string data = commandContext.Binder != null ? string.IsNullOrEmpty(commandContext.Binder.Index)
                    ? commandContext.Binder.Name : commandContext.Binder.Index + " - " + commandContext.Binder.Name
                    : string.Empty;

                return data;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        // Add Tb ID before
        // Render it just plain like: (###### - Name of TB)
        public static string HeaderTB(ICommandContext commandContext, Func<object> getExcelApp)
        {

            try
            {
                // TBIndex and TBName each repeat the whole trial balance lookup, including reading
                // TBGUID from the active workbook. An empty index leaves only the name.
                string tb_id = TBIndex(commandContext, getExcelApp);
                string tb_name = TBName(commandContext, getExcelApp);
                return string.IsNullOrEmpty(tb_id) ? tb_name : tb_id + " - " + tb_name;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        // Add TemplateWPID before
        // Render it just plain like: (##### - Name of Workpaper)
        // Add a dash before the name of the workpaper
        public static string HeaderWorkpaper(string workbookFullName)
        {

            try
            {
                // Both helpers turn their own failures into empty text. If the index lookup fails,
                // only the name is shown, and if both fail the header is empty.
                var wp_id = WPIndex(workbookFullName);
                var wp_name = WPNAME(workbookFullName);
                return string.IsNullOrEmpty(wp_id) ? wp_name : wp_id + " - " + wp_name;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }
        #endregion

        #endregion
    }
}
