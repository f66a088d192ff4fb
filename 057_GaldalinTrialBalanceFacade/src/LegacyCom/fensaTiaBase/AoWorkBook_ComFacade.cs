/*
 * Exposes a COM-creatable object under ProgId fensaTiaBase.AoWorkBook. It declares no members
 * beyond its constructor, so creating it only starts the facade assembly.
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
    /// Represents the AoWorkBook
    /// </summary>
    [ComVisible(true)]
    [ProgId("fensaTiaBase.AoWorkBook")]
    [Guid("33D4E015-6585-41BE-B502-8BB601E62C1C")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AoWorkBook_ComFacade
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AoWorkBook_ComFacade"/> class.
        /// </summary>
        public AoWorkBook_ComFacade()
        {
            // Startup has to finish inside the constructor, so a COM client holding this object
            // knows startup has run.
            try
            {
                ((IStartup2)FacadeAssemblyStartup.Instance).Start();
            }
            catch (Exception ex)
            {
                // Rethrows the original exception unchanged, so COM creation fails with that
                // error.
                throw;
            }
        }
    }
}
