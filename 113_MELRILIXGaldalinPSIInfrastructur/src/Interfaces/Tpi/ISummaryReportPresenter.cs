using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for the Summary report Presenter
    /// </summary>
    public interface ISummaryReportPresenter : IPresenter
    {
        /// <summary>
        /// Finds all the information in the sheet based on the string to search.  All matching information will be highlighted
        /// </summary>
        /// <param name="dataGrid">Data Grid to search</param>
        void Find(IBaseDataGrid dataGrid);

        /// <summary>
        /// Find cells in the worksheet based on specified findstring
        /// </summary>
        /// <param name="dataGrid">Data Grid to search</param>
        /// <param name="findString">String for which the search has to be done.</param>
        bool Find(IBaseDataGrid dataGrid, string findString);
    }
}
