/*
 * Renames the worksheets of an Excel workbook to suit a trial balance report sheet type. A switch
 * picks a display name for the requested type. Then either worksheets 2 to 5 get a fixed set of
 * names, or only worksheet 4 gets the chosen name. Any exception goes to the PostSharp exception
 * hook and is then rethrown.
 */
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using Microsoft.Office.Interop.Excel;
using System;
using System.Text.RegularExpressions;
using VB = Microsoft.VisualBasic;
using Microsoft.Win32;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.BL;
using Galdalin.Common.UpgradeHelpers.VB;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.LegacyReports.StaticFunctions;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.TrialBalance.Infrastructure.DataContracts;
using Galdalin.TrialBalance.DAL.TrialBalance;
using System.Data.SqlClient;
using Galdalin.TrialBalance.Infrastructure.CrossCutting.Web;
using Galdalin.TrialBalance.Infrastructure.CrossCutting.ADInfo;
using PostSharp.Patterns;
using PostSharp.Patterns.Model;
namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {

        /// <summary>
        /// Excel interop indexes Worksheets from 1, so the workbook needs at least five sheets for
        /// the range branch and four for the other; a missing index throws and is rethrown after
        /// the hook.
        /// </summary>
        internal static void SetTBSheetsName(SheetType sheetType, _Workbook workbook)
        {
            try
            {

                // Stays empty for All, CommittedCost, AmountDue, AdvancedBilling and unlisted
                // types; only the else branch reads it.
                string tempName = string.Empty;

                switch (sheetType)
                {
                    case SheetType.All:
                        break;
                    case SheetType.AccountGroupSummary:
                        tempName = "Account Group Summary";
                        break;
                    case SheetType.AccountGroupDetail:
                        tempName = "Account Group Details";
                        break;
                    case SheetType.AccountSubGroupSummary:
                        tempName = "Account Sub-Group Summary";
                        break;
                    case SheetType.ClassifiedGroup:
                        tempName = "Classified Group Summary";
                        break;
                    case SheetType.ClassifiedSubGroup:
                        tempName = "Classified Sub-Group Summary";
                        break;
                    case SheetType.ClassifiedDetailed:
                        tempName = "Classified Detailed Summary";
                        break;
                    case SheetType.CommittedCost:
                        break;
                    case SheetType.AmountDue:
                        break;
                    case SheetType.AdvancedBilling:
                        break;
                    default:
                        break;
                }
                // The test compares the enum's underlying values, so which types take this branch
                // depends on their order in SheetType. Sheets 1 to 5 first get the names "1" to
                // "5" because Excel rejects a name another sheet already holds. For example, if
                // sheet 5 were already called "Account Group Summary", renaming sheet 3 straight
                // to that name would fail.
                if (sheetType >= SheetType.All && sheetType <= SheetType.AdvancedBilling)
                {
                    ((Worksheet)workbook.Worksheets[1]).Name = "1";
                    ((Worksheet)workbook.Worksheets[2]).Name = "2";
                    ((Worksheet)workbook.Worksheets[3]).Name = "3";
                    ((Worksheet)workbook.Worksheets[4]).Name = "4";
                    ((Worksheet)workbook.Worksheets[5]).Name = "5";
                    ((Worksheet)workbook.Worksheets[2]).Name = "Account Detail";
                    ((Worksheet)workbook.Worksheets[3]).Name = "Account Group Summary";
                    ((Worksheet)workbook.Worksheets[4]).Name = "Account Sub-Group Summary";
                    ((Worksheet)workbook.Worksheets[5]).Name = "Account Group Detail";
                }
                else
                {
                    // The check skips the assignment when worksheet 4 already has this name.
                    if (((Worksheet)workbook.Worksheets[4]).Name != tempName)
                        ((Worksheet)workbook.Worksheets[4]).Name = tempName;
                }
            }
            catch (Exception exc)
            {
                // The hook gets no instance or arguments, only the caught exception; the bare
                // throw then keeps the original stack trace.
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                args.Exception = exc;
                PostSharp.ImplementationDetails_c1efbdb9.ExceptionHooks.ExceptionAspect.OnException(args);
                throw;
            }
        }
    } // end class
} // end namespace
