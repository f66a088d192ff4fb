// Stands in for more of Infragistics.Windows.Editors (InfragisticsWPF4.Editors.v11.2), as the common WPF controls
// (068) call it: the text, format and value type of a value editor, the mask of the masked editor and the date editor.
using System;
using System.Windows;

namespace Infragistics.Windows.Editors
{
    public partial class ValueEditor
    {
        /// <summary>
        /// Text and Value are separate here, and setting one never changes the other. The library
        /// converts between them using ValueType and Format.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(ValueEditor),
            new FrameworkPropertyMetadata(null, (d, e) => ((ValueEditor)d).OnTextChanged((string)e.OldValue, (string)e.NewValue)));

        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format", typeof(string), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty FormatProviderProperty = DependencyProperty.Register(
            "FormatProvider", typeof(IFormatProvider), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ValueTypeProperty = DependencyProperty.Register(
            "ValueType", typeof(Type), typeof(ValueEditor), new FrameworkPropertyMetadata(typeof(string)));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        public IFormatProvider FormatProvider
        {
            get { return (IFormatProvider)GetValue(FormatProviderProperty); }
            set { SetValue(FormatProviderProperty, value); }
        }

        public Type ValueType
        {
            get { return (Type)GetValue(ValueTypeProperty); }
            set { SetValue(ValueTypeProperty, value); }
        }
    }

    public partial class XamMaskedEditor
    {
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(
            "Mask", typeof(string), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(null));

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }
    }

    public partial class XamDateTimeEditor : XamMaskedEditor
    {
    }
}
