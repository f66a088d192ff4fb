/*
 * A text box holding a range as "start,end", with a button that opens an editor for that range.
 * The click splits the text, then opens an amount dialog or a date/keyword picker depending on
 * SelectedRangeType. When the editor is accepted, StartValue, EndValue, Value and the text box all
 * get the new pair. Value reaches the text box only once, on Loaded, so set it before the control
 * loads.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GALDALINRangeControl.xaml
    /// </summary>
    public partial class GALDALINRangeControl : UserControl, IDisposable
    {


        // Using a DependencyProperty as the backing store for Value.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(GALDALINRangeControl));

        // Using a DependencyProperty as the backing store for SelectedRangeType.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedRangeTypeProperty =
            DependencyProperty.Register("SelectedRangeType", typeof(RangeType), typeof(GALDALINRangeControl));



        public GALDALINRangeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(GALDALINAmountRangeControl_Loaded);
        }
        
        void GALDALINAmountRangeControl_Loaded(object sender, RoutedEventArgs e)
        {
            txtamountrange.Text = this.Value;
        }

        /// <summary>
        /// Holds the pair as one comma-joined string, for example "10,20"; it is rewritten only
        /// when an editor is accepted.
        /// </summary>
        public string Value
        {
            get { return (string)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Handed to the date picker as its keyword list, so set it before the button is clicked.
        /// </summary>
        public ObservableCollection<KeywordData> KeyWordsListdata { get; set; }

        public RangeType SelectedRangeType
        {
            get { return (RangeType)this.GetValue(SelectedRangeTypeProperty); }
            set { this.SetValue(SelectedRangeTypeProperty, value); }
        }

        /// <summary>
        /// Filled only after an editor is accepted; this control never reads them back.
        /// </summary>
        public string StartValue { set; get; }
        public string EndValue { set; get; }


        private void More_Click(object sender, RoutedEventArgs e)
        {
            string textvalue = this.txtamountrange.Text;

            char[] seperators = new char[] { ',' };
            // Only exactly two parts are used: "10,20" gives "10" and "20", while "10", "1,2,3" or
            // empty text leave both empty, so the editor opens without preset values.
            string[] values = txtamountrange.Text.Split(seperators);

            string startvalue = string.Empty;
            string endvalue = string.Empty;
            if (values.Length == 2)
            {
                startvalue = values[0];
                endvalue = values[1];

            }

            // Any range type other than Amount opens the date picker.
            if (SelectedRangeType == RangeType.Amount)
            {
                this.ShowAmountRange(startvalue, endvalue);
            }
            else
            {
                this.ShowDaterRange(startvalue, endvalue);
            }

        }

        private void ShowAmountRange(string startvalue, string endvalue)
        {
            GALDALINAmountRangeDialog dialog = new GALDALINAmountRangeDialog();

            if (!string.IsNullOrEmpty(startvalue) && !string.IsNullOrEmpty(endvalue))
            {
                // Text that is not a number, for example a keyword left over from a date range,
                // leaves the dialog with its defaults.
                decimal beginningAmount;
                decimal endAmount;
                // Both numbers must parse or neither is applied: "5,abc" fails on the second part,
                // and the dialog keeps its unregistered default of 0 for both amounts.
                if (decimal.TryParse(startvalue, out beginningAmount) && decimal.TryParse(endvalue, out endAmount))
                {
                    dialog.BeginningAmount = beginningAmount;
                    dialog.EndAmount = endAmount;
                }
            }

            // Blocks until the dialog closes; the dialog only closes itself from OK when start is
            // not greater than end.
            dialog.ShowDialog();

            // The dialog's OK handler sets ISCancel to false and Cancel sets it to true.
            if (dialog.ISCancel == false)
            {
                this.StartValue = dialog.BeginningAmount.ToString();
                this.EndValue = dialog.EndAmount.ToString();

                // Both the text box and Value get the same joined string, e.g. amounts 10 and 20
                // give "10,20".
                this.Value = this.txtamountrange.Text = dialog.BeginningAmount + "," + dialog.EndAmount;
            }

        }

        private void ShowDaterRange(string startvalue, string endvalue)
        {
            MultiDatePickerKeywordControl datePicker = new MultiDatePickerKeywordControl();


            // Preset values and the selection type are passed on only when both parts are present;
            // otherwise the picker keeps its own defaults.
            if (!string.IsNullOrEmpty(startvalue) && !string.IsNullOrEmpty(endvalue))
            {
                datePicker.StartValue = startvalue;
                datePicker.EndValue = endvalue;

                this.SetDataRangeSelectionType(startvalue, endvalue, datePicker);
            }
            datePicker.KeyWordsList = this.KeyWordsListdata;
            datePicker.ShowDialog();

            // None means nothing was chosen, and the previous values stay.
            if (datePicker.SelectionType != MultiSelectionType.None)
            {
                this.StartValue = datePicker.StartValue;
                this.EndValue = datePicker.EndValue;
                this.Value = this.txtamountrange.Text = datePicker.StartValue + "," + datePicker.EndValue;
            }

        }

        /// <summary>
        /// Each side is classed as a date if DateTime.TryParse accepts it, otherwise as a keyword,
        /// giving one of four combinations; for example a start that parses and an end that does
        /// not yields DateAndKeyword.
        /// </summary>
        private void SetDataRangeSelectionType(string startvalue, string endvalue, MultiDatePickerKeywordControl multidatpicketControl)
        {
            DateTime dVal;

            if (DateTime.TryParse(startvalue, out dVal) == false)
            {
                if (DateTime.TryParse(endvalue, out dVal) == false)
                {
                    multidatpicketControl.SelectionType = MultiSelectionType.KeywordAndKeyword;
                }
                else
                {
                    multidatpicketControl.SelectionType = MultiSelectionType.KeywordAndDate;
                }
            }
            else
            {
                if (DateTime.TryParse(endvalue, out dVal) == false)
                {
                    multidatpicketControl.SelectionType = MultiSelectionType.DateAndKeyword;
                }
                else
                {
                    multidatpicketControl.SelectionType = MultiSelectionType.DateAndDate;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released. Each field is nulled after cleanup, so a
        /// repeated call skips work already done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.grdmain != null)
                {
                    // Removes all of the grid's children before the reference is dropped.
                    this.grdmain.Children.RemoveRange(0, this.grdmain.Children.Count);
                    this.grdmain = null;
                }

                if (this.txtamountrange != null)
                {
                    this.txtamountrange.Dispose();
                    this.txtamountrange = null;
                }

                if (this.imgsource != null)
                {
                    this.imgsource.Source = null;
                    this.imgsource = null;
                }

                if (this.btnrange != null)
                {
                    this.btnrange.Content = null;
                    this.btnrange = null;
                }
            }
        }

        #endregion
    }
}
