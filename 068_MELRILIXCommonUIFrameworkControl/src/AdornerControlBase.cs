using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Base of the editors shown in the adorner layer over a grid cell (see RequestAdorningEditorRoutedEventArgs):
    /// the editor sets IsClosed when it is done, and tracks whether its text was changed.
    /// </summary>
    public class AdornerControlBase : UserControl
    {
        public static readonly DependencyProperty IsClosedProperty = DependencyProperty.Register(
            "IsClosed", typeof(bool), typeof(AdornerControlBase), new FrameworkPropertyMetadata(false));

        /// <summary>True once the user changed the text in the editor.</summary>
        protected bool isTextChanged;

        public bool IsClosed
        {
            get { return (bool)GetValue(IsClosedProperty); }
            set { SetValue(IsClosedProperty, value); }
        }
    }
}
