using System.Windows;
using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Provides common methods for BatchClientLinkingPageView
    /// </summary>
    public interface IBatchClientLinkingPageView : IView
    {
        /// <summary>
        /// Gets the Left Client Attributes Grid
        /// </summary>
        IBaseDataGrid LeftClientAttributesGrid { get; }

        /// <summary>
        /// Gets the Right Client Attributes Grid
        /// </summary>
        IBaseDataGrid RightClientAttributesGrid { get; }

        /// <summary>
        /// Gets the Mapped Client Attributes Grid
        /// </summary>
        IBaseDataGrid MappedClientAttributesGrid { get; }

        /// <summary>
        /// Bind grids with Data
        /// </summary>
        /// <param name="clientSearchArgs">For matching clients</param>
        void InitializeAndDisplay(IBatchClientSearchArgs clientSearchArgs);

        /// <summary>
        /// Gets the main window
        /// </summary>
        /// <returns>BatchClientLinking Window</returns>
        Window GetWindow();
    }
}
