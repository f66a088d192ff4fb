using System.Runtime.InteropServices;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.Office.Reports;
using Galdalin.TrialBalance.Commands.Reports;
using Galdalin.TrialBalance.Facade.LegacyCom;
using Galdalin.TrialBalance.Facade.WordVbaFacade;

namespace Galdalin.TrialBalance.Facade.Reports
{
    /// <remarks>
    /// Use ClassInterface attribute to tell the CLR to automatically create an Interface that will expose (the AutoDual option is best).
    /// Note: This only exposes the members of the inherited class and any additional members of the derived class. 
    /// Any methods not marked with Public are not visible to COM.
    /// </remarks>
    [ProgId("TrialBalance.Enhanced.Reports")]
    [GuidAttribute("49A2B9A2-E523-4DFF-852E-680ACF529E00")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CreateReportsCom
    {
        #region Public Methods
        /// <summary>
        /// Creates the TB report.
        /// </summary>
        public void CreateTbReport()
        {
            // A new facade is built on every call, so nothing is shared between report requests
            // from COM clients.
            var excelVbaFacade = new ExcelVbaFacade();
            excelVbaFacade.Create_TBReport();
        }

        /// <summary>
        /// Creates the JE report.
        /// </summary>
        public void CreateJeReport()
        {
            // Uses a separate facade instance from CreateTbReport, as each call builds its own.
            var excelVbaFacade = new ExcelVbaFacade();
            excelVbaFacade.Create_JEReport();
        }
        #endregion
    }
}
