namespace Hotfix.R75.Dll
{
    using System;
    using Infrastructure.Scenarios;

    /// <summary>
    /// Identification of a particular ProSystem fx Engagement / Trial Balance deployment
    /// </summary>
    public interface ICustomDeploymentSignature : IDeploymentSignature
    {
        /// <summary>
        /// Version of the common library file. Expected to be equal across all machines.
        /// </summary>
        Version Galdalin_CommonLibrary_FileVersion { get; }

        /// <summary>
        /// Version number of the Trial Balance business layer file. Expected to be equal across all machines.
        /// </summary>
        Version Galdalin_TrialBalance_BL_FileVersion { get; }

        /// <summary>
        /// Version of the EpAdmin.exe file. Expected to be equal across all machines.
        /// </summary>
        Version EpAdmin_FileVersion { get; }
    }
}
