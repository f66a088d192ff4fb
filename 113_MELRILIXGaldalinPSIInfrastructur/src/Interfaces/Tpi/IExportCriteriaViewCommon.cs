/*
 * Exposes the selected and available column grids, and MakeCellsSelected, which takes row indexes
 * plus active and move-up flags.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IExportCriteriaViewCommon : IView
    {
        IBaseDataGrid SelectedColumnsGrid { get; }

        IBaseDataGrid AvailableColumnsGrid { get; }

        void MakeCellsSelected(int[] index, bool isActive, bool moveUp);
    }
}
