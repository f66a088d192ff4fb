/*
 * Lets the user enter a date range either by typing "start,end" into a masked text box or by
 * picking both ends in two date pickers inside a popup. btnDown_Click toggles the popup and, when
 * opening, seeds the pickers from the typed text through Setdates. Picker changes and drop-down
 * closes run validatedate, which writes an accepted pair back as "start,end" into the text box and
 * Text and then closes the popup. Leaving the text box re-parses it through validatedateformat,
 * and failed parses or a reversed range show an error message box. The startdate and enddate
 * fields cache the last parse results and decide whether some of these paths run.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melrilix.Galdalin.ResourceLibrary;

using Infragistics.Windows.DataPresenter;

#pragma warning disable 1591

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for DateRangeControl.xaml
    /// </summary>
    public partial class DateRangeControl
    {
        /// <summary>
        /// Grey italic marks the placeholder mask, and txtDesc_GotKeyboardFocus switches to black
        /// normal text.
        /// </summary>
        Brush greyBrush = (Brush)new BrushConverter().ConvertFromString("#FFB9B9B9");
        Brush blackBrush = (Brush)new BrushConverter().ConvertFromString("#FF000000");
        FontStyle italicFontStyle = (FontStyle)new FontStyleConverter().ConvertFromString("Italic");
        FontStyle normalFontStyle = (FontStyle)new FontStyleConverter().ConvertFromString("Normal");
        /// <summary>
        /// The last range accepted by validatedate. dtpstart_InvalidEntry revalidates only when
        /// both picker values differ from these.
        /// </summary>
        DateTime? previousstartdate = null;
        DateTime? previousenddate = null;
        /// <summary>
        /// Boxed results of the last DoParse calls in Setdates or validatedateformat, each a
        /// DateTime or null. They stay null until the text has been parsed once, and
        /// txtDesc_LostFocus re-parses only after both are non-null.
        /// </summary>
        object startdate;
        object enddate;

        

        /// <summary>
        /// When only one side of a typed range parses, the other of StartDate and EndDate keeps its
        /// earlier value, and validatedateformat compares against that value.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime), typeof(DateRangeControl));

        public static readonly DependencyProperty EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime), typeof(DateRangeControl));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(DateRangeControl));


        public DateRangeControl()
        {
            InitializeComponent();
            txtDesc.LostKeyboardFocus += txtDesc_LostKeyboardFocus;
            txtDesc.LostFocus += txtDesc_LostFocus;
            txtDesc.TextChanged += txtDesc_TextChanged;
            Loaded += DateRangeControl_Loaded;
            StringBuilder invalidCharacters = new StringBuilder();
            invalidCharacters.Append("^?@!#%&*()+=<>:;");
            invalidCharacters.Append("$~`");
            invalidCharacters.Append('"');
            invalidCharacters.Append("\\");
            // The letters are joined with '|', so '|' itself is also in the list given to
            // InvalidCharacters.
            invalidCharacters.Append("a|b|c|d|e|f|g|h|i|j|k|l|m|n|o|p|q|r|s|t|u|v|w|x|y|z|A|B|C|D|E|F|G|H|I|J|K|L|M|N|O|P|Q|R|S|T|U|V|W|X|Y|Z");
            txtDesc.InvalidCharacters = invalidCharacters.ToString();
            // The mask doubles as placeholder text that txtDesc_GotKeyboardFocus compares against.
            // MaxLength 21 fits two ten-character dates plus the comma.
            txtDesc.MaskText = "MM/DD/YYYY,MM/DD/YYYY";
            txtDesc.Foreground = greyBrush;
            txtDesc.FontStyle = italicFontStyle;
            txtDesc.MaxLength = 21;
            txtDesc.GotKeyboardFocus += txtDesc_GotKeyboardFocus;
            // Both pickers share one InvalidEntry handler, which inspects both of them.
            dtpstart.InvalidEntry += dtpstart_InvalidEntry;
            dtpend.InvalidEntry += dtpstart_InvalidEntry;
            dtpend.GotFocus += dtpend_GotFocus;
            dtpstart.GotFocus += dtpstart_GotFocus;
        }

        void dtpstart_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing one picker clears the other picker's error, but only if that other picker
            // is valid.
            if (dtpend.IsValid)
            {
                dtpend.ShowInplaceError = false;
            }
        }

        void dtpend_GotFocus(object sender, RoutedEventArgs e)
        {
            if (dtpstart.IsValid)
            {
                dtpstart.ShowInplaceError = false;
            }
        }

        /// <summary>
        /// When both boxes have text and both pickers are valid, validatedate reruns only if both
        /// values changed since the last accepted range. Otherwise each invalid, non-empty side
        /// gets the in-place error. The start picker is flagged last, so it ends up with focus.
        /// </summary>
        private void dtpstart_InvalidEntry(object sender, InvalidEntryEventArgs e)
        {
            if (!string.IsNullOrEmpty(dtpstart.EditableTextBoxSite.Text) && !string.IsNullOrEmpty(dtpend.EditableTextBoxSite.Text))
            {
                if (dtpend.IsValid && dtpstart.IsValid)
                {
                    if (dtpstart.Value != previousstartdate && dtpend.Value != previousenddate)
                    {
                        validatedate();
                    }
                }
                else
                {
                    if (!dtpend.IsValid)
                    {
                        ShowInplaceError(dtpend);
                    }

                    if (!dtpstart.IsValid)
                    {
                        ShowInplaceError(dtpstart);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(dtpstart.EditableTextBoxSite.Text))
            {
                if (!dtpstart.IsValid)
                {
                    ShowInplaceError(dtpstart);
                }
            }
            else if (!string.IsNullOrEmpty(dtpend.EditableTextBoxSite.Text))
            {
                if (!dtpend.IsValid)
                {
                    ShowInplaceError(dtpend);
                }
            }
        }

        /// <summary>
        /// Flags the picker and focuses it, then makes the popup open and keeps it open (StaysOpen)
        /// so the error stays visible.
        /// </summary>
        void ShowInplaceError(GALDALINDatePicker datepicker)
        {
            datepicker.ShowInplaceError = true;
            datepicker.InplaceErrorMessage = CommonMessages.GaldalinCustom200;
            datepicker.Focus();
            popupData.StaysOpen = true;
            if (!popupData.IsOpen)
            {
                popupData.IsOpen = true;
            }
        }

        void MonthCalendar_VisibleMonthChanged(object sender, RoutedPropertyChangedEventArgs<DateTime> e)
        {
            
        }
        void DateRangeControl_Loaded(object sender, RoutedEventArgs e)
        {
            txtDesc.Text = Text;
        }

        /// <summary>
        /// Clears the text only if it still equals the mask. It then removes the mask for good, so
        /// later focus changes never bring back the placeholder.
        /// </summary>
        void txtDesc_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (txtDesc.Text == txtDesc.MaskText)
                // ReSharper disable once AssignNullToNotNullAttribute
                txtDesc.Text = null;
            txtDesc.MaskText = null;
            txtDesc.Foreground = blackBrush;
            txtDesc.FontStyle = normalFontStyle;
        }

        void txtDesc_TextChanged(object sender, TextChangedEventArgs e)
        {
            

        }

        /// <summary>
        /// Closes the popup unless keyboard focus has moved into one of the pickers.
        /// </summary>
        void txtDesc_LostFocus(object sender, RoutedEventArgs e)
        {
            if (startdate != null && enddate != null)
            {
                validatedateformat();
            }
            if (!dtpstart.IsKeyboardFocusWithin && !dtpend.IsKeyboardFocusWithin)
            {
                if (popupData.IsOpen)
                {
                    popupData.IsOpen = false;
                }
            }
        }

        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        void txtDesc_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        /// <summary>
        /// Ignores changes while the picker reports IsVisibleMonthChangedFired. A real new value is
        /// reassigned, the popup is opened and the range is validated.
        /// </summary>
        void dtpend_ValueChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e)
        {
            GALDALINDatePicker datepicker = sender as GALDALINDatePicker;
            if (datepicker != null && !datepicker.IsVisibleMonthChangedFired)
            {
                if (e.OldValue != e.NewValue && e.NewValue.HasValue)
                {
                    datepicker.Value = e.NewValue;
                    popupData.IsOpen = true;
                    validatedate();
                }
            }
        }

        /// <summary>
        /// Toggles the popup. On opening, text that is not the mask and has at least 11 characters
        /// (more than one ten-character date) is parsed by Setdates, and both pickers are cleared
        /// before being reloaded. The end picker is loaded only if the start date also parsed, and
        /// a null startdate empties the text box instead.
        /// </summary>
        void btnDown_Click(object sender, RoutedEventArgs e)
        {
            if (!popupData.IsOpen)
            {
                if (txtDesc.Text != null && txtDesc.Text != txtDesc.MaskText && txtDesc.Text.Length >= 11)
                {
                    Setdates();
                    dtpstart.Value = null;
                    dtpend.Value = null;
                }
                if (startdate != null)
                {
                    dtpstart.Value = (DateTime)startdate;
                    if (enddate != null)
                    {
                        dtpend.Value = (DateTime)enddate;
                    }
                }
                else
                {
                    txtDesc.Text = null;
                    dtpstart.Focus();
                }
                
                dtpstart.Focus();
                popupData.IsOpen = true;
            }
            else
            {
                popupData.IsOpen = false;
            }
        }

        /// <summary>
        /// A closed drop-down with a value triggers validation and resets the month-change flag;
        /// with no value, the popup is kept open.
        /// </summary>
        void Start_DropDownClosed(object sender, RoutedEventArgs e)
        {
            GALDALINDatePicker datepicker = sender as GALDALINDatePicker;

            if (datepicker.Value.HasValue)
            {
                validatedate();
                datepicker.IsVisibleMonthChangedFired = false;
            }
            else
            {
                popupData.IsOpen = true;
            }
        }

        void dtpstart_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
           
        }

        void dtpstart_DropDownOpened(object sender, RoutedEventArgs e)
        {
            var pfxdatepicker = sender as GALDALINDatePicker;
            // ReSharper disable once PossibleNullReferenceException
            pfxdatepicker.Focus();
        }

        /// <summary>
        /// Accepts a start equal to the end. On success it records the pair, clears both errors and
        /// writes "start,end" from each picker's Text, then closes the popup unless the end picker
        /// reports IsVisibleMonthChangedFired. A reversed range shows a message box and makes the
        /// popup stay open (StaysOpen), and a missing side only sets StaysOpen.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303")]
#pragma warning disable 1591
        void validatedate()
        {
            if (dtpend.Value != null && dtpstart.Value != null)
            {
                if (dtpstart.Value <= dtpend.Value)
                {
                    previousenddate = dtpend.Value;
                    previousstartdate = dtpstart.Value;
                    dtpend.ShowInplaceError = false;
                    dtpstart.ShowInplaceError = false;
                    Text = txtDesc.Text = dtpstart.Text + "," + dtpend.Text;
                    if (!dtpend.IsVisibleMonthChangedFired)
                    {
                        popupData.StaysOpen = false;
                        popupData.IsOpen = false;
                    }
                }
                else
                {
                    GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom200, CommonUIStrings.ErrorCaption, GALDALINMessageBoxButtons.Close, GALDALINMessageBoxImage.Error);
                    popupData.StaysOpen = true;
                }
            }
            else
            {
                popupData.StaysOpen = true;
            }
        }

        /// <summary>
        /// Splits on space, comma or tab and needs exactly two pieces. For example, "x, y" splits
        /// into "x", "" and "y", which is three pieces, so it is rejected. Each piece that fails to
        /// parse also triggers a message box from DoParse.
        /// </summary>
        void validatedateformat()
        {   
            var separasor = new[] { ' ', ',', '\t' };
            string[] strdates = txtDesc.Text.Split(separasor);
            if (strdates.Length == 2)
            {
                startdate = DoParse(strdates[0]);
                if (startdate != null && startdate is DateTime)
                {
                    StartDate = (DateTime)startdate;
                }
                enddate = DoParse(strdates[1]);
                if (enddate != null && enddate is DateTime)
                {
                    EndDate = (DateTime)enddate;
                }

                if (StartDate > EndDate)
                {
                    GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom200, CommonUIStrings.ErrorCaption, GALDALINMessageBoxButtons.Close, GALDALINMessageBoxImage.Error);
                }
            }
            else
            {
                GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom200, CommonUIStrings.ErrorCaption, GALDALINMessageBoxButtons.Close, GALDALINMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Uses the same parsing as validatedateformat but without the order check or the
        /// piece-count message.
        /// </summary>
        void Setdates()
        {
            var separasor = new[] { ' ', ',', '\t' };
            string[] strdates = txtDesc.Text.Split(separasor);
            if (strdates.Length == 2)
            {
                startdate = DoParse(strdates[0]);
                if (startdate != null && startdate is DateTime)
                {
                    StartDate = (DateTime)startdate;
                }
                enddate = DoParse(strdates[1]);
                if (enddate != null && enddate is DateTime)
                {
                    EndDate = (DateTime)enddate;
                }
            }
        }

#pragma warning restore 1591

        /// <summary>
        /// Unlike the keyword control's parser, this one shows an error message box on every
        /// failure, so a two-piece parse can show up to two boxes.
        /// </summary>
        object DoParse(string date)
        {
            try
            {
                return DateTime.ParseExact(date,
                    CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                    CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom200, CommonUIStrings.ErrorCaption, GALDALINMessageBoxButtons.Close, GALDALINMessageBoxImage.Error);
                return null;
            }
        }
    }
}
#pragma warning restore 1591
