namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
    using System;
    using System.Runtime.InteropServices;

    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.Facade.Config;
    using Galdalin.TrialBalance.Infrastructure;

    using Galdalin.TrialBalance.Infrastructure.Configuration;

    /// <summary>
    /// Represents the AoDB
    /// </summary>
    /// <remarks>Derived from AoDB.cls.</remarks>
    [ComVisible(true)]
    [ProgId("fensaTiaBase.AoDB")]
    [Guid("62B3ABBA-7456-494C-8318-F88BB52AA778")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AoDB_ComFacade
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AoDB_ComFacade"/> class.
        /// </summary>
        public AoDB_ComFacade()
        {
            // This class has no members of its own, so constructing it only runs the shared
            // startup for the COM client.
            try
            {
                ((IStartup2)FacadeAssemblyStartup.Instance).Start();
            }
            catch (Exception ex)
            {
                // Rethrowing lets the COM client see that creation failed.
                throw;
            }
        }
    }
}
