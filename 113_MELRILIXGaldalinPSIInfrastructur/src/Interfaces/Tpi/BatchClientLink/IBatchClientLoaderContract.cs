using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi.BatchClientLink;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Interface for loading BatchClientLinkClientSetup
    /// </summary>
    public interface IBatchClientLoaderContract
    {
        /// <summary>
        /// Adds the BatchClientSetup page for Modal Dialog.
        /// </summary>
        void AddSetupPage();

        /// <summary>
        /// Adds the BatchClientSetup page for Modal Dialog.
        /// </summary>
        void AddSetupPage(int sourceProcessorSystemID, int entityType, string importFilePath, int matchOption);

        /// <summary>
        /// Loads the model adapter cxml files to memory.
        /// </summary>
        void LoadModelAdapter();
    }
}
