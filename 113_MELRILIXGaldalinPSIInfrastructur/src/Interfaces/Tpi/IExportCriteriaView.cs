/*
 * Export-criteria view for clients; adds the selected client type, a tree view of available
 * columns, and BindTree.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IExportCriteriaView : IExportCriteriaViewCommon, IView
    {
        string SelectedClientType { get; }

        IBaseTreeView AvailableColumnsTreeView { get; }

        void BindTree();
    }
}
