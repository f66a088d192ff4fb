using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// A text box for an amount of money: Value is shown in the current culture's currency format, and text that
    /// reads as an amount (with or without the currency symbol) sets Value.
    /// </summary>
    public class GALDALINCurrency : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal), typeof(GALDALINCurrency),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        private bool _updatingText;

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_updatingText)
                return;
            decimal amount;
            if (decimal.TryParse(Text, NumberStyles.Currency, CultureInfo.CurrentCulture, out amount))
            {
                _updatingText = true;
                try
                {
                    Value = amount;
                }
                finally
                {
                    _updatingText = false;
                }
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ShowValue();
        }

        private void ShowValue()
        {
            _updatingText = true;
            try
            {
                Text = Value.ToString("C", CultureInfo.CurrentCulture);
            }
            finally
            {
                _updatingText = false;
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINCurrency currency = (GALDALINCurrency)d;
            if (!currency._updatingText)
                currency.ShowValue();
        }
    }
}
