using System;
using System.Windows;
using System.Windows.Documents;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Hyperlink with a bindable HyperlinkText property that sets its text as the link's
    /// inlines.
    /// </summary>
    public class GALDALINHyperlink : Hyperlink, IDisposable
    {
        public static readonly DependencyProperty HyperlinkTextProperty;

        static GALDALINHyperlink()
        {
            HyperlinkTextProperty = DependencyProperty.Register(
                "HyperlinkText",
                typeof(string),
                typeof(GALDALINHyperlink),
                new PropertyMetadata(OnHyperLinkTextChanged));
        }
        public GALDALINHyperlink()
        {
        }

        /// <summary>
        /// Each change removes the previous runs and adds a run for a non-null value, so only the
        /// latest text is shown; null adds nothing.
        /// </summary>
        private static void OnHyperLinkTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var link = d as GALDALINHyperlink;
            if (link != null)
                link.Inlines.Clear();
            if (d != null && e.NewValue != null)
                link.Inlines.Add(e.NewValue.ToString());
        }

        public string HyperlinkText
        {
            get { return (string)GetValue(HyperlinkTextProperty); }
            set { SetValue(HyperlinkTextProperty, value); }
        }
        #region | Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposal clears command bindings, resources and style as the other controls do; the
        /// Inlines are kept.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.CommandBindings.Clear();

                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();

                this.Style = null;
            }
        }
        #endregion
    }
}
