// Stands in for Microsoft.Office.Tools.CustomTaskPane (VSTO, Microsoft.Office.Tools.Common.dll): the members of an
// add-in's task pane that the knowledge-coach back end (012) sets (title, dock position, width, visibility) and the
// collection's Add. The host implements them.
using System;

namespace Microsoft.Office.Tools
{
    public partial interface CustomTaskPane
    {
        System.Windows.Forms.UserControl Control { get; }
        string Title { get; }
        bool Visible { get; set; }
        int Width { get; set; }
        Microsoft.Office.Core.MsoCTPDockPosition DockPosition { get; set; }
        event EventHandler VisibleChanged;
    }

    public partial interface CustomTaskPaneCollection
    {
        CustomTaskPane Add(System.Windows.Forms.UserControl control, string title);
        CustomTaskPane Add(System.Windows.Forms.UserControl control, string title, object window);
    }

    public partial interface ActionsPane
    {
        bool Visible { get; set; }
    }
}
