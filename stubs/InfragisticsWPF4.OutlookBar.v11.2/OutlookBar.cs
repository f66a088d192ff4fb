// Stands in for Infragistics.Windows.OutlookBar (InfragisticsWPF4.OutlookBar.v11.2): the outlook bar and its groups.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.OutlookBar
{
    public partial class XamOutlookBar : Control
    {
    }

    public partial class OutlookBarGroup : HeaderedContentControl
    {
    }

    public partial class OutlookBarGroupCollection : ObservableCollection<OutlookBarGroup>
    {
    }
}
