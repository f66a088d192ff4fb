using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The colour palette of GALDALINCustomColorPicker: a list of the named colours, each shown as a swatch; the
    /// picked one is CustomColor.
    /// </summary>
    public class GALDALINColorPicker : ListBox, IDisposable
    {
        public static readonly DependencyProperty CustomColorProperty = DependencyProperty.Register(
            "CustomColor", typeof(Color), typeof(GALDALINColorPicker), new FrameworkPropertyMetadata(Colors.Black));

        public GALDALINColorPicker()
        {
            foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Color color = (Color)property.GetValue(null, null);
                Items.Add(new Rectangle { Width = 16, Height = 16, Fill = new SolidColorBrush(color), ToolTip = property.Name, Tag = color });
            }
        }

        public Color CustomColor
        {
            get { return (Color)GetValue(CustomColorProperty); }
            set { SetValue(CustomColorProperty, value); }
        }

        public void Dispose()
        {
            Items.Clear();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            Rectangle swatch = SelectedItem as Rectangle;
            if (swatch != null)
            {
                CustomColor = (Color)swatch.Tag;
            }
        }
    }
}
