// Stands in for ActiproSoftware.Windows.Controls.Navigation (ActiproSoftware.Navigation.Wpf30): the breadcrumb
// control and its items. Draws nothing; selecting an item asks the ConvertItem handlers for its trail and path,
// as the real control does to show them.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.Navigation
{
    public class Breadcrumb : Control
    {
        public static readonly DependencyProperty RootItemProperty = DependencyProperty.Register(
            "RootItem", typeof(object), typeof(Breadcrumb), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(Breadcrumb),
            new FrameworkPropertyMetadata(null, (d, e) => ((Breadcrumb)d).OnSelectedItemChanged(e.NewValue)));

        public event EventHandler<BreadcrumbConvertItemEventArgs> ConvertItem;

        public object RootItem
        {
            get { return GetValue(RootItemProperty); }
            set { SetValue(RootItemProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private IList trail;

        private string path;

        private void OnSelectedItemChanged(object item)
        {
            this.trail = null;
            this.path = null;
            if (item == null || this.ConvertItem == null)
            {
                return;
            }

            var toTrail = new BreadcrumbConvertItemEventArgs(BreadcrumbConvertItemTargetType.Trail, item, this.RootItem);
            this.ConvertItem(this, toTrail);
            this.trail = toTrail.Trail;

            var toPath = new BreadcrumbConvertItemEventArgs(BreadcrumbConvertItemTargetType.Path, item, this.RootItem) { Trail = this.trail };
            this.ConvertItem(this, toPath);
            this.path = toPath.Path;
        }
    }

    public class BreadcrumbItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
            "ImageSource", typeof(ImageSource), typeof(BreadcrumbItem), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty PathEntryProperty = DependencyProperty.Register(
            "PathEntry", typeof(string), typeof(BreadcrumbItem), new FrameworkPropertyMetadata(null));

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public string PathEntry
        {
            get { return (string)GetValue(PathEntryProperty); }
            set { SetValue(PathEntryProperty, value); }
        }
    }

    public class BreadcrumbConvertItemEventArgs : EventArgs
    {
        public BreadcrumbConvertItemEventArgs(BreadcrumbConvertItemTargetType targetType, object item, object rootItem)
        {
            this.TargetType = targetType;
            this.Item = item;
            this.RootItem = rootItem;
        }

        public BreadcrumbConvertItemTargetType TargetType { get; private set; }

        public object Item { get; set; }

        public object RootItem { get; private set; }

        public IList Trail { get; set; }

        public string Path { get; set; }
    }

    public enum BreadcrumbConvertItemTargetType
    {
        Path,
        Trail,

        // 082's batch publish view names the same two conversions PathEntry and TrailPath.
        PathEntry = Path,
        TrailPath = Trail,
    }
}
