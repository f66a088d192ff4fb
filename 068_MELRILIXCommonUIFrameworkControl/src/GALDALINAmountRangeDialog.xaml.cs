using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Windows;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GALDALINAmountRangeDialog.xaml
    /// </summary>
    public partial class GALDALINAmountRangeDialog : Window
    {


        // Using a DependencyProperty as the backing store for BeginningAmount.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty StartValueProperty =
            DependencyProperty.Register("BeginningAmount", typeof(decimal), typeof(GALDALINAmountRangeDialog));

        // Using a DependencyProperty as the backing store for EndAmount.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty EndValueProperty =
            DependencyProperty.Register("EndAmount", typeof(decimal), typeof(GALDALINAmountRangeDialog));

        // Using a DependencyProperty as the backing store for MinValue.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(decimal), typeof(GALDALINAmountRangeDialog));

        // Using a DependencyProperty as the backing store for MaxValue.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(decimal), typeof(GALDALINAmountRangeDialog));

        public GALDALINAmountRangeDialog()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(GALDALINAmountRangeDialog_Loaded);
        }

        void GALDALINAmountRangeDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // The text fields are seeded on Loaded, so BeginningAmount and EndAmount must be set
            // before ShowDialog.
            this.startvalue.Value = BeginningAmount;
            this.endvalue.Value = EndAmount;
            this.Icon = Utility.GetIcon(@"pack://application:,,,"+BrandingMessages.AlphaSmartClientImagePath);
        }

        public decimal BeginningAmount
        {
            get { return (decimal)this.GetValue(StartValueProperty); }
            set { this.SetValue(StartValueProperty, value); }
        }

        /// <summary>
        /// DefaultValue only affects designers and serialization; the runtime value of ISCancel
        /// still starts as false.
        /// </summary>
        [DefaultValue(false)]
        public bool ISCancel
        {
            get;
            set;
        }

        public decimal EndAmount
        {
            get { return (decimal)this.GetValue(EndValueProperty); }
            set { this.SetValue(EndValueProperty, value); }
        }

        public decimal MinValue
        {
            get { return (decimal)this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        public decimal MaxValue
        {
            get { return (decimal)this.GetValue(MaxValueProperty); }
            set { this.SetValue(MaxValueProperty, value); }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            
            // A reversed range keeps the dialog open with an error; equal bounds are accepted.
            ISCancel = false;
            if (startvalue.Value <= endvalue.Value)
            {
                this.BeginningAmount = this.startvalue.Value;
                this.EndAmount = this.endvalue.Value;
                Close();
            }
            else
            {
                GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom169, CommonUIStrings.ErrorCaption, GALDALINMessageBoxButtons.Close, GALDALINMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// IsCancel on the button closes the dialog, so this handler only records the choice.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ISCancel = true;
        }

    
    }
}
