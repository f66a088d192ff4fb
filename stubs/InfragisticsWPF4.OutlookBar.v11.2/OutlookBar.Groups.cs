// Stands in for more of Infragistics.Windows.OutlookBar (InfragisticsWPF4.OutlookBar.v11.2), as GALDALINOutlookBar
// (068) calls it: the bar's groups, those shown in its navigation area and how many may be, a group's selection.
using System.Linq;
using System.Windows;

namespace Infragistics.Windows.OutlookBar
{
    public partial class XamOutlookBar
    {
        public static readonly DependencyProperty NavigationAreaMaxGroupsProperty = DependencyProperty.Register(
            "NavigationAreaMaxGroups", typeof(int), typeof(XamOutlookBar), new FrameworkPropertyMetadata(-1));

        private readonly OutlookBarGroupCollection groups = new OutlookBarGroupCollection();

        public OutlookBarGroupCollection Groups
        {
            get { return groups; }
        }

        public int NavigationAreaMaxGroups
        {
            get { return (int)GetValue(NavigationAreaMaxGroupsProperty); }
            set { SetValue(NavigationAreaMaxGroupsProperty, value); }
        }

        /// <summary>The visible groups, at most NavigationAreaMaxGroups of them (all when it is negative).</summary>
        public OutlookBarGroupCollection NavigationAreaGroups
        {
            get
            {
                OutlookBarGroupCollection shown = new OutlookBarGroupCollection();
                foreach (OutlookBarGroup group in groups.Where(g => g.Visibility == Visibility.Visible))
                {
                    if (NavigationAreaMaxGroups >= 0 && shown.Count >= NavigationAreaMaxGroups)
                        break;
                    shown.Add(group);
                }
                return shown;
            }
        }
    }

    public partial class OutlookBarGroup
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected", typeof(bool), typeof(OutlookBarGroup), new FrameworkPropertyMetadata(false));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
    }
}
