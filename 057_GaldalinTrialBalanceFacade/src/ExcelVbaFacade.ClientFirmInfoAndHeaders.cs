/*
 * Exposes client details, firm details and trial balance header values for a workbook, identified
 * by its full name, as public methods on the partial ExcelVbaFacade class. Each method wraps one
 * call to the WmFacade alias in a lambda and hands it to ApplicationEntryPoint.Invoke along with a
 * second value: string.Empty for the string getters and null for the header getters. The methods
 * keep no state and need no call order. Only HeaderEngagement builds a command context, from
 * CommandId.GetHeaderEngagement and the workbook name, instead of passing the name straight
 * through.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.BL.OrchestrationHelpers;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.WinForms.WorkProgram;
using Galdalin.TrialBalance.UI.WinForms.BaseForms;
using Galdalin.TrialBalance.UI.WinForms.OrchestrationHelpers;
using Galdalin.TrialBalance.Import;
using Metadata = Galdalin.TrialBalance.UI.WinForms.WorkProgram.Commands;
using WmFacade = Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED;

namespace Galdalin.TrialBalance.Facade
{
    public partial class ExcelVbaFacade
    {
        #region General Client and Firm Information

        /// <summary>
        /// Passes the workbook name unchanged into the lambda, so a null or empty name reaches
        /// WmFacade.CLIENTINDUSTRY untouched whenever Invoke runs the delegate.
        /// </summary>
        public string CLIENTINDUSTRY(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.CLIENTINDUSTRY(workbookFullName),
                string.Empty);
        }

        /// <summary>
        /// Follows the CLIENTINDUSTRY pattern; only the WmFacade member called differs.
        /// </summary>
        public string CLIENTFEIN(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.CLIENTFEIN(workbookFullName),
                string.Empty);
        }

        public string CLIENTSTATEID(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.CLIENTSTATEID(workbookFullName),
                string.Empty);
        }

        public string CLIENTABN(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.CLIENTABN(workbookFullName),
                string.Empty);
        }

        /// <summary>
        /// Begins the firm getters, which share the client getters' shape: one WmFacade call of the
        /// same name, with string.Empty as Invoke's second argument.
        /// </summary>
        public string FIRMNAME(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMNAME(workbookFullName),
                string.Empty);
        }

        public string FIRMADDRESS1(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMADDRESS1(workbookFullName),
                string.Empty);
        }

        public string FIRMADDRESS2(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMADDRESS2(workbookFullName),
                string.Empty);
        }

        public string FIRMCITY(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMCITY(workbookFullName),
                string.Empty);
        }

        public string FIRMSTATE(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMSTATE(workbookFullName),
                string.Empty);
        }

        /// <summary>
        /// The mixed-case name matches the WmFacade member it calls, so renaming one side alone
        /// breaks the call.
        /// </summary>
        public string FIRMCountry(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMCountry(workbookFullName),
                string.Empty);
        }

        public string FIRMZIP(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMZIP(workbookFullName),
                string.Empty);
        }

        public string FIRMPHONE(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMPHONE(workbookFullName),
                string.Empty);
        }

        public string FIRMFAX(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMFAX(workbookFullName),
                string.Empty);
        }

        public string FIRMURL(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.FIRMURL(workbookFullName),
                string.Empty);
        }

        #endregion

        #region Header - Trial Balance

        /// <summary>
        /// Returns object rather than string, and passes null instead of string.Empty as Invoke's
        /// second argument, as the other header getters do.
        /// </summary>
        public object HeaderClient(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.HeaderClient(workbookFullName),
                            null);
        }

        /// <summary>
        /// Builds the command context inside the lambda, so CreateCommandContext runs only when
        /// Invoke executes the delegate, not when this method is entered.
        /// </summary>
        public object HeaderEngagement(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.HeaderEngagement(CreateCommandContext(CommandId.GetHeaderEngagement, workbookFullName)),
                            null);
        }

        /// <summary>
        /// Passes the workbook name straight to WmFacade, as HeaderClient does, rather than
        /// building a command context.
        /// </summary>
        public object HeaderWorkpaper(string workbookFullName)
        {
            return ApplicationEntryPoint.Invoke(() => WmFacade.HeaderWorkpaper(workbookFullName),
                            null);
        }

        #endregion

    }
}
