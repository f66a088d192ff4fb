using System;
using MELRILIX.Galdalin.PSI.TaxNotebookToolkit.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tax
{
    /// <summary>
    /// Returns a Boolean result for the launch under the given permissions.
    /// </summary>
    public interface ITNTLaunchServiceContract
    {
        /// <summary>
        /// Method will Launch the Tax NoteBook Toolkit
        /// </summary>
        Boolean LaunchTaxNotebookToolkit(TNTLaunchPermissions tntLaunchPermissions);
    }
}
