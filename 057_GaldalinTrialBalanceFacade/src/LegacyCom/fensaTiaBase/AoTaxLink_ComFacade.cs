/*
 * Lets COM clients read and set the dynamic-link status and set the quick-link status for a binder
 * and workpaper pair. Construction first starts the facade assembly. Each method then passes its
 * GUID strings, plus the bool for setters, unchanged to a static TBTaxLinkStatusCommand method.
 * That call runs inside ApplicationEntryPoint.Invoke, and the method returns the command's result.
 */
namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
    using System;
    using System.Runtime.InteropServices;

    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.Facade.Config;
    using Galdalin.TrialBalance.Infrastructure;

    using Galdalin.TrialBalance.Infrastructure.Configuration;

    /// <summary>
    /// Represents the combined dTagUI and TB_TAX_LINK
    /// </summary>
    /// <remarks>Derived from CombinedTaxLinkDTagUi.cls.</remarks>
    [ComVisible(true)]
    [ProgId("fensaTiaBase.AoTaxLink")]
    [Guid("64A4AF5D-A1C0-4F16-967A-954CE4883037")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AoTaxLink_ComFacade
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AoTaxLink_ComFacade"/> class.
        /// </summary>
        public AoTaxLink_ComFacade()
        {
            // Startup must succeed before any status method can run, because a failure rethrows
            // and no object is created.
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
        /// The GUIDs are passed on as plain strings, and this facade neither converts nor validates
        /// them.
        /// </summary>
        public bool GetDynaLinkStatus(string binderGuid, string workpaperGuid)
        {
            return ApplicationEntryPoint.Invoke(() => Galdalin.TrialBalance.Commands.TB.TBTaxLinkStatusCommand.GetDynaLinkStatus(binderGuid, workpaperGuid));
        }

        /// <summary>
        /// Returns the command's int result unchanged, so its meaning is defined by
        /// TBTaxLinkStatusCommand.
        /// </summary>
        public int SetDynaLinkStatus(string binderGuid, string workpaperGuid, bool bStatus)
        {
            return ApplicationEntryPoint.Invoke(() => Galdalin.TrialBalance.Commands.TB.TBTaxLinkStatusCommand.SetDynaLinkStatus(binderGuid, workpaperGuid, bStatus));
        }

        /// <summary>
        /// Has the same shape as SetDynaLinkStatus but changes the quick-link status instead.
        /// </summary>
        public int SetQuickLinkStatus(string binderGuid, string workpaperGuid, bool bStatus)
        {
            return ApplicationEntryPoint.Invoke(() => Galdalin.TrialBalance.Commands.TB.TBTaxLinkStatusCommand.SetQuickLinkStatus(binderGuid, workpaperGuid, bStatus));
        }
    }
}
