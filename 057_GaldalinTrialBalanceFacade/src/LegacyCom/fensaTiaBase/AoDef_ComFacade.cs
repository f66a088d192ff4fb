/*
 * Exposes a COM-creatable object under ProgId fensaTiaBase.AoDef. Its only behaviour is starting
 * the facade assembly when it is constructed, because it declares no other members.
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
    /// Represents the AoDef
    /// </summary>
    [ComVisible(true)]
    [ProgId("fensaTiaBase.AoDef")]
    [Guid("719542C8-4820-4DF2-809C-6A2597198D0A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AoDef_ComFacade
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AoDef_ComFacade"/> class.
        /// </summary>
        public AoDef_ComFacade()
        {
            // Startup runs before the constructor returns, so a startup failure makes COM creation
            // of this object fail.
            try
            {
                ((IStartup2)FacadeAssemblyStartup.Instance).Start();
            }
            catch (Exception ex)
            {
                // Rethrows the same exception with its stack trace, so the COM caller receives the
                // error.
                throw;
            }
        }
    }
}
