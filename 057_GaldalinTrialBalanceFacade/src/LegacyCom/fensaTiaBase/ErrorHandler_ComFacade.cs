/*
 * Lets COM clients show the application's standard or custom message boxes by error code.
 * Construction starts the facade assembly. Each method then casts the integer code to MessageId
 * and passes it, with the extra text and caption, to the Infrastructure ErrorHandler through
 * ApplicationEntryPoint.Invoke, returning its int result.
 */
namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
    using System;
    using System.Runtime.InteropServices;

    using Microsoft.VisualBasic;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.Facade.Config;
    using Galdalin.TrialBalance.Infrastructure;

    using Galdalin.TrialBalance.Infrastructure.Configuration;

    using ErrorHandler = Galdalin.TrialBalance.Infrastructure.ErrorHandler;

    /// <summary>
    /// Facade class for COM Interop (each of these operations calls the appropriate Galdalin code)
    /// </summary>
    [ComVisible(true)]
    [ProgId("fensaTiaBase.ErrorHandler")]
    [Guid("7B415530-02DC-4448-A849-DF5E92BECD09")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ErrorHandler_ComFacade
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorHandler_ComFacade"/> class.
        /// </summary>
        public ErrorHandler_ComFacade()
        {
            // Startup must run before any message box can be shown, so a failure here stops the
            // object from being created.
            try
            {
                ((IStartup2)FacadeAssemblyStartup.Instance).Start();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Optional parameters let COM callers pass only the code; for example,
        /// ErrorHandler_ErrorHandler(12) shows an OkOnly box with empty extra info and an empty
        /// caption.
        /// </summary>
        public int ErrorHandler_ErrorHandler(int iErrCode, MsgBoxStyle msgBoxStyle = MsgBoxStyle.OkOnly, string sAddiInfo = "", string caption = "")
        {
            // The enum cast does not check that iErrCode names a defined MessageId member. Invoke
            // also receives the extra arguments 1 and Show.No here.
            return ApplicationEntryPoint.Invoke(() => ErrorHandler.DisplayMessageBox((MessageId)iErrCode, msgBoxStyle, sAddiInfo, caption), 1, ConfigurableExceptionHandler.Show.No);
         }

        /// <summary>
        /// iMessageBox defaults to 3 and, like the other arguments, is passed through unchanged.
        /// </summary>
        public int CustomErrorHandler(int iErrCode, string sAddiInfo = "", string caption = "", int iMessageBox = 3)
        {
            return ApplicationEntryPoint.Invoke(() => ErrorHandler.DisplayCustomMessageBox((MessageId)iErrCode, sAddiInfo, caption, iMessageBox), 1, ConfigurableExceptionHandler.Show.No);
        }
    }
}
