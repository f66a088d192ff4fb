// Interfaces that 041's classes implement and its callers (012, 013, 025, 073, 120, 150) type against, declared
// nowhere in the tree. Only the members those callers use through the interface.
namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Marker for the information that locates the content of an external resource (BaseSourceData).
    /// </summary>
    public interface ISourceData
    {
    }

    /// <summary>
    /// Marker for a workpaper table row handed through the binder commands (DataObjects.RowData).
    /// </summary>
    public interface IRowData
    {
    }

    /// <summary>
    /// Context handed to the diagnostic pane.
    /// </summary>
    public interface IInfoToDiagnosticPane : IInfoToPane
    {
    }

    /// <summary>
    /// Context handed to the custom program step library pane.
    /// </summary>
    public interface IInfoToCustomPSLPane : IInfoToPane
    {
    }
}
