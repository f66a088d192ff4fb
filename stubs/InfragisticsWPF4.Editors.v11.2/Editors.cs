// Stands in for Infragistics.Windows.Editors (InfragisticsWPF4.Editors.v11.2): the value editors.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Editors", "Infragistics.Windows.Editors")]

namespace Infragistics.Windows.Editors
{
    public partial class ValueEditor : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(ValueEditor),
            new FrameworkPropertyMetadata(null, (d, e) => ((ValueEditor)d).OnValueChanged(e.OldValue, e.NewValue)));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>Whether the editor can show a value of this type.</summary>
        public virtual bool CanRenderType(System.Type type)
        {
            return true;
        }

        /// <summary>Whether the editor can edit a value of this type.</summary>
        public virtual bool CanEditType(System.Type type)
        {
            return true;
        }
    }

    public partial class TextEditorBase : ValueEditor
    {
    }

    public partial class XamTextEditor : TextEditorBase
    {
    }

    public partial class XamMaskedEditor : TextEditorBase
    {
    }

    public partial class XamCheckEditor : ValueEditor
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked", typeof(bool?), typeof(XamCheckEditor), new FrameworkPropertyMetadata(false));

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }
}
