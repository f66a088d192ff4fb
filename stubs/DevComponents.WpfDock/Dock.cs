// Stands in for DevComponents.WpfDock (DevComponents WPF docking library): dock site, windows, splitters and
// panels, as plain WPF controls that the product's own docking classes derive from.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevComponents.WpfDock
{
    public class DockSite : DockPanel
    {
    }

    public class DockWindow : HeaderedContentControl
    {
    }

    public class DockWindowGroup : ItemsControl
    {
    }

    public class SplitPanel : Panel
    {
    }

    public class DockSplitter : Thumb
    {
    }

    public class AutoHidePanel : StackPanel
    {
    }

    public class FloatingWindow : Window
    {
    }

    public class DockWindowInfo
    {
    }
}
