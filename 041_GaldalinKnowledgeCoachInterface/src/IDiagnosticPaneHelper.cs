/*
 * Extends the pane helper with diagnostic actions. It sets binder and workpaper parameters or a
 * context object, refreshes, locates an item by element, row and cell IDs, deletes selected items,
 * inserts a missing workpaper by definition ID, and raises a grid double-click event.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDiagnosticPaneHelper: IPaneHelper
    {
        bool HasAnySelectedDiagnostics { get; }
        void SetParameter(string binderID, string titleID, string workPaperInstanceID, string workPaperPath, string workPaperName);        
        string WorkPaperName { set; get; }

        void SetContext(IInfoToDiagnosticPane infoToPane);

        void RefreshDiagnostics();

        void LocateDiagnostic(string elementID, string rowID, string cellID);

        void DeleteDiagnosticSelected();

        void InsertMissingWP(string missingWPDefID);

        event DiagnosticGridMouseDoubleClickEventHandler OnDiagnosticGridMouseDoubleClick;

    }
}
