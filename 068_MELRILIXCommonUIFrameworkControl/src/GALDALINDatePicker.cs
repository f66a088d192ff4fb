/*
 * Implements a WPF date picker that pairs an editable text box and a drop-down MonthCalendar from
 * its template with a nullable Value dependency property and a read-only Text property. Typed text
 * goes through DoParse, which converts it with DateConverter or a DateTimeValueConverter, checks
 * it against MinDate and MaxDate, and then either commits it to Value or raises InvalidEntry and
 * shows a balloon popup. Value changes flow back out through OnValueChanged, DoFormat and
 * UpdateEditableTextBox into Text, the text box and the calendar's SelectedDate. Opening the
 * drop-down captures the mouse and syncs the calendar, and calendar clicks and keys write back to
 * Value. A private Flags bit set is shared by these paths to block re-entrant parsing, calendar
 * echo events and text box rewrites while one of them is running. Template parts are wired in
 * OnApplyTemplate and unwired in DetachFromVisualTree, which Dispose also calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MELRILIX.CommonUIFramework.Controls;
using ResourceLib = Melrilix.Galdalin.ResourceLibrary;



namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Represents a control that allows the user to select a date.
    /// </summary>  
    [TemplatePart(Name = "PART_EditableTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_DatePickerCalendar", Type = typeof(MonthCalendar))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    public class GALDALINDatePicker : Control, IDisposable
    {
        #region constructor
        /// <summary>
        /// Optional hook that receives the current Text and NullValueText. When it is set, both
        /// Validate and the IsValid getter use its result, so with a null callback only the outcome
        /// of DoParse decides validity.
        /// </summary>
        public DatePickerValidateCallBack ValidateCallBack;

        /// <summary>
        /// Each class handler is registered with handledEventsToo set to true, so it still runs
        /// when the template text box or a calendar item has already marked the key, mouse, focus
        /// or context menu event handled.
        /// </summary>
        static GALDALINDatePicker()
        {
            // Points the default style lookup at this type, so the control takes its template from
            // the theme style keyed by GALDALINDatePicker.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINDatePicker), new FrameworkPropertyMetadata(typeof(GALDALINDatePicker)));
            EventManager.RegisterClassHandler(typeof(GALDALINDatePicker), Keyboard.KeyDownEvent, new KeyEventHandler(KeyDownHandler), true);
            EventManager.RegisterClassHandler(typeof(GALDALINDatePicker), Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseButtonDown), true);
            EventManager.RegisterClassHandler(typeof(GALDALINDatePicker), UIElement.LostFocusEvent, new RoutedEventHandler(DatePicker_LostKeyboardFocus), true);
            EventManager.RegisterClassHandler(typeof(GALDALINDatePicker), UIElement.GotFocusEvent, new RoutedEventHandler(DatePicker_GotFocus), true);
            EventManager.RegisterClassHandler(typeof(GALDALINDatePicker), Keyboard.PreviewKeyDownEvent, new KeyEventHandler(PreviewKeyDownHandler), true);
            EventManager.RegisterClassHandler(typeof(GALDALINDatePicker), ContextMenuService.ContextMenuOpeningEvent, new ContextMenuEventHandler(OnContextMenuOpen), true);
            EventManager.RegisterClassHandler(typeof(GALDALINDatePicker), ContextMenuService.ContextMenuClosingEvent, new ContextMenuEventHandler(OnContextMenuClose), true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINDatePicker"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public GALDALINDatePicker()
        {
            // The balloon popup comes from GALDALINBalloonPopup.GetInstance rather than being
            // created here. ShowBallon and the focus handlers reposition it and open or close it.
            _popUp = GALDALINBalloonPopup.GetInstance();
            // The registered default for CanEdit is false, so every instance turns editing on
            // here. At this point EditableTextBoxSite is still the detached TextBox from the field
            // initializer, and both Text and its content are empty, so OnCanEditChanged writes
            // nothing.
            SetValue(CanEditProperty, BooleanBoxes.TrueBox);
            // These are the control's FontStyle and Foreground as read at construction time.
            // SetFontStyleAndForeground and SetForeGround use these saved objects to restore the
            // normal look after placeholder styling, so later changes to the control's own
            // FontStyle or Foreground are not picked up.
            defaultFontStyle = FontStyle;
            defaultBrush = Foreground;
            this.Loaded += new RoutedEventHandler(DatePicker_Loaded);
            this.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.GALDALINDatePicker_GotKeyboardFocus);
            this.LostFocus += new RoutedEventHandler(this.GALDALINDatePicker_LostFocus);
            // NullValueTextBrush has no default in its metadata, so it is given one here. The font
            // style comes from a resource string parsed by FontStyleConverter.
            NullValueTextBrush = (Brush)new BrushConverter().ConvertFromString("#FFB9B9B9");
            NullValueTextFontStyle = (FontStyle)new FontStyleConverter().ConvertFromString(ResourceLib.CommonMessages.ItalicStyle);
            // greyBrush is a separate brush built from the same colour string. Only
            // GALDALINDatePicker_LostFocus uses it, to colour the whole control while the
            // placeholder shows.
            this.greyBrush = (Brush)new BrushConverter().ConvertFromString("#FFB9B9B9");
            // Only the CanExecute handler is supplied, and it always refuses, so paste is
            // unavailable wherever this binding is consulted.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, null, OnPasteCommand));
            // Keeps Background in line with IsEnabled. See GALDALINDatePicker_IsEnabledChanged.
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(this.GALDALINDatePicker_IsEnabledChanged);
        }

        /// <summary>
        /// Runs when focus leaves the picker or any child, because LostFocus bubbles. It shows a
        /// placeholder only when there is no Value and both Text and the text box are empty.
        /// Assigning NullValueText triggers OnNullValueTextChanged, which writes the placeholder
        /// into Text and the text box through DoFormat(null).
        /// </summary>
        void GALDALINDatePicker_LostFocus(object sender, RoutedEventArgs e)
        {
            // The two empty-text checks stop a half-typed or invalid entry from being replaced by
            // the placeholder.
            if (this.Value == null && (this.Text.Equals(string.Empty) && this.EditableTextBoxSite.Text.Equals(string.Empty)))
            {
                if (this.IsEmptyTextValid || this.IsEmptyOrWhiteSpaceTextValid)
                {
                    // A year-end picker that allows empty text shows YearEndValue, for example a
                    // day/month mask. Every other case shows the culture's ShortDatePattern, which
                    // DoParse accepts as empty when IsEmptyTextValid or
                    // IsEmptyOrWhiteSpaceTextValid is set.
                    NullValueText = IsYearEnd ? YearEndValue : Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
                }
                else
                {
                    NullValueText = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
                }
                // This styles the control itself, not only the text box, with the brush and font
                // style that mark placeholder text.
                Foreground = greyBrush;
                FontStyle = NullValueTextFontStyle;
            }
        }

        /// <summary>
        /// Undoes the placeholder from GALDALINDatePicker_LostFocus when keyboard focus arrives.
        /// Both the Text property and the text box must still show NullValueText, so a user entry
        /// that happens to differ is left alone.
        /// </summary>
        void GALDALINDatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if(Value == null && this.Text.Equals(NullValueText) && this.EditableTextBoxSite.Text.Equals(NullValueText))
            {
                // Clearing NullValueText runs OnNullValueTextChanged, which calls DoFormat(null).
                // That sets Text to empty and, while CanEdit is on, empties the text box, ready
                // for typing.
                NullValueText = string.Empty;
                Value = null;
                // The control keeps the placeholder brush and font style. The text box's own look
                // is reset separately by SetFontStyleAndForeground once its text changes.
                Foreground = NullValueTextBrush;
                FontStyle = NullValueTextFontStyle;
            }
        }

        /// <summary>
        /// Assigns a null Background while the control is enabled. While it is disabled, it assigns
        /// a brush parsed from a fixed colour string, so a disabled picker has a solid fill.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        void GALDALINDatePicker_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEnabled == true)
            {
                this.Background = null;
            }
            else
            {
                Brush disabledControlBackgroundColor = (Brush)new BrushConverter().ConvertFromString("#F0F0F0");
                this.Background = disabledControlBackgroundColor;

            }
        }

        #endregion constructor 

        #region public method

        /// <summary>
        /// Runs only ValidateCallBack on Text and NullValueText. It does not parse the text box or
        /// consult IsValid, and without a callback it always reports success. It then updates
        /// ValidationHelper's error flag and the in-place error properties so the template can show
        /// them.
        /// </summary>
        public bool Validate()
        {
            bool IsDateValid;
            if (this.ValidateCallBack != null)
            {
                IsDateValid = this.ValidateCallBack(this.Text, NullValueText);
            }
            else
            {
                IsDateValid = true;
            }
            // The error flag is set before GetValidationErrorMessage is read, so the message is
            // fetched for the state just recorded.
            ValidationHelper.SetHasError(this, !IsDateValid);

            if (!IsDateValid)
            {
                // ShowInplaceError and InplaceErrorMessage are the dependency properties below.
                // Validate is the only shown code that writes them.
                this.ShowInplaceError = true;
                this.InplaceErrorMessage = ValidationHelper.GetValidationErrorMessage(this);
            }
            else
            {
                this.ShowInplaceError = false;
            }
            return IsDateValid;
        }

        /// <summary>
        /// Parses the trimmed text box content through DoParse, which can change Value, refocus the
        /// text box and raise InvalidEntry. It then returns IsValid, which also applies
        /// ValidateCallBack. If the template has no text box, it only reads the current IsValid.
        /// </summary>
        public bool ValidateEditableTextBoxSite()
        {
            if (this.EditableTextBoxSite != null)
                this.DoParse(EditableTextBoxSite.Text.ToString().Trim());
            return this.IsValid;
        }

        /// <summary>
        /// Raises InvalidEntry again for whatever the text box holds while IsValid is false. It
        /// goes through OnInvalidEntry, so the balloon is shown first, subject to
        /// ShowBallonOnInvalidDateEntry and non-empty text.
        /// </summary>
        public void ShowBallonMessage()
        {
            if (!IsValid)
            {
                InvalidEntryEventArgs args = new InvalidEntryEventArgs(InvalidEntryEvent, _editableTextBoxSite.Text);
                this.OnInvalidEntry(args);
            }
        }
     
        /// <summary>
        /// A picker whose Value was set before loading is marked valid once it loads. _isValid
        /// otherwise starts false.
        /// </summary>
        void DatePicker_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Value != null)
            {
                this.IsValid = true;
            }
        }

        /// <summary>
        /// Returns a string representation of the DatePicker.
        /// </summary>
        public override string ToString()
        {
            // Appends the value as a short date in the current culture, for example ", Value:"
            // followed by the date. A null Value leaves the base text unchanged.
            string text = base.ToString();
            if (Value != null)
            {
                text = text + ", Value:" + ((DateTime)Value).ToShortDateString();
            }
            return text;
        }

        #endregion

        # region protected method
        /// <summary>
        /// Sends access-key activation into the editable text box, so a label's access key lands
        /// where the user can type.
        /// </summary>
        protected override void OnAccessKey(AccessKeyEventArgs e)
        {
            base.OnAccessKey(e);
            if (EditableTextBoxSite != null)
            {
                EditableTextBoxSite.Focus();
            }
        }

        /// <summary>
        /// Disables the paste command.
        /// </summary>
        static void OnPasteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Marking the query handled stops it routing further, so no outer binding can enable
            // paste for this picker.
            e.CanExecute = false;
            e.Handled = true;
        }


        /// <summary>
        /// GotFocus bubbles, so this runs when any part of the picker gains focus.
        /// IsDatePickerFocused is read by UpdateEditableTextBox to decide whether to refocus the
        /// text box after a rewrite.
        /// </summary>
        private static void DatePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            GALDALINDatePicker d = (GALDALINDatePicker)sender;
            d.IsDatePickerFocused = true;
            d.ClearNullValue();
        }

        /// <summary>
        /// Paired with DatePicker_GotFocus. Moving focus between children fires lost and got focus
        /// in turn, so the flag ends up true again.
        /// </summary>
        private static void DatePicker_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {

            GALDALINDatePicker d = (GALDALINDatePicker)sender;
            d.IsDatePickerFocused = false;
        }

        /// <summary>
        /// Clears the currently set null to empty string
        /// </summary>
        private void ClearNullValue()
        {
            // Empties the text box only when ClearNullValueTextOnFocus is on and the box shows
            // exactly NullValueText. The write raises TextChanged, which sets IsTextChanged, but
            // Value is not touched.
            if (_editableTextBoxSite != null && this.clearNullValueTextOnFocus && (_editableTextBoxSite.Text != null && _editableTextBoxSite.Text.Equals(NullValueText)))
            {
                _editableTextBoxSite.Text = string.Empty;
            }
        }

        /// <summary>
        /// Runs each time a template is applied. AttachToVisualTree first detaches the previous
        /// parts, so re-templating does not leave duplicate handlers.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            AttachToVisualTree();
        }
        #endregion

        #region combobox

        /// <summary>
        /// Sets the clearNullValue property
        /// </summary>
        public bool ClearNullValueTextOnFocus
        {
            // A plain field, not a dependency property, so it cannot be bound or styled. It is
            // false unless set, and while false the placeholder text stays in the box on focus.
            get
            {
                return this.clearNullValueTextOnFocus;
            }
            set
            {
                this.clearNullValueTextOnFocus = value;
            }
        }

        /// <summary>
        /// Sets the default Font Style and Brush 
        /// </summary>
        public void SetForeGround(bool isDefault)
        {
            // Changes only the text box Foreground, choosing the saved default brush or
            // NullValueTextBrush. Font style is left as is, and before a template is applied the
            // call does nothing.
            if (EditableTextBoxSite != null)
            {
                if (isDefault)
                {
                    this.EditableTextBoxSite.Foreground = this.defaultBrush;
                }
                else
                {
                    this.EditableTextBoxSite.Foreground = this.NullValueTextBrush;
                }
            }
        }

        /// <summary>
        /// Focuses the editable text box when the drop down is closed.
        /// </summary>
        public void Focus()
        {
            // Does nothing while the drop-down is open, so focus can stay on the calendar.
            // OnIsDropDownOpenChanged and OnMouseButtonDown call it; by the time the closing
            // callback runs, IsDropDownOpen already reads false, so the text box gets focus.
            if (_editableTextBoxSite != null && !(this.IsDropDownOpen))
            {
                _editableTextBoxSite.Focus();
            }
        }

        #region IsDropDownOpen
        /// <summary>
        /// Identifies the <see cref="IsDropDownOpen"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            "IsDropDownOpen",
            typeof(bool),
            typeof(GALDALINDatePicker),
            new FrameworkPropertyMetadata(BooleanBoxes.FalseBox, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsDropDownOpenChanged, CoerceIsDropDownOpen));

        /// <summary>
        /// Gets or sets a value indicating whether the date picker drop down is currently visible.
        /// </summary>
        public bool IsDropDownOpen
        {
            get
            {
                return (bool)GetValue(IsDropDownOpenProperty);
            }
            set
            {
                SetValue(IsDropDownOpenProperty, BooleanBoxes.Box(value));
            }
        }

        /// <summary>
        /// IsDropDownOpen coerce callback
        /// </summary>
        private static object CoerceIsDropDownOpen(DependencyObject d, object value)
        {
            // We can't allow the drop down to open unless we're attached
            if ((bool)value)
            {
                // A request to open before the control has loaded is refused for now. OpenOnLoad
                // is subscribed to Loaded, so the stored request can be applied once the visual
                // tree exists.
                GALDALINDatePicker dp = (GALDALINDatePicker)d;
                if (!dp.IsLoaded)
                {
                    dp.Loaded += dp.OpenOnLoad;
                    return BooleanBoxes.FalseBox;
                }
            }
            // A false value, or a true value on a loaded control, passes through unchanged.
            return value;
        }

        /// <summary>
        /// Open DropDown on Load.
        /// </summary>
        private void OpenOnLoad(object sender, RoutedEventArgs e)
        {
            // CoerceValue re-evaluates from the stored base value, which is still true. Now that
            // IsLoaded is true, the coercion lets the drop-down open.
            CoerceValue(IsDropDownOpenProperty);
            // The handler unsubscribes itself, so it acts only on the first Loaded after the
            // deferred request.
            this.Loaded -= OpenOnLoad;
        }


        /// <summary>
        /// Handles both directions. Opening records _previousValue, syncs the calendar to Value,
        /// captures the mouse and moves focus; closing restores focus to the text box, releases the
        /// capture and raises DropDownClosed.
        /// </summary>
        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINDatePicker dp = (GALDALINDatePicker)d;

            // On opening, Value is saved as _previousValue, so Escape, which calls
            // KeyboardToggleDropDown with commitSelection false, can restore it.
            if ((bool)e.NewValue)
            {
                // opening
                dp._previousValue = dp.Value;
                // Pending typed text is committed before the calendar is synced, so the calendar
                // opens on the date the user typed rather than an older Value.
                if (dp.GetFlag(Flags.IsTextChanged) && dp.CanEdit && dp.EditableTextBoxSite != null)
                {
                    // force an update from text, since the text property changed after
                    // the textbox lost focus
                    dp.DoParse(dp.EditableTextBoxSite.Text);
                }

                if (dp.MonthCalendar != null)
                {
                    // The sync runs with IgnoreDateSelectionChanged set, so OnDateSelectionChanged
                    // does not write the same date back into Value and SaveValue or close the
                    // drop-down. The finally block clears the flag even if the setter throws.
                    if (dp.Value != dp.MonthCalendar.SelectedDate)
                    {
                        dp.SetFlag(Flags.IgnoreDateSelectionChanged, true);
                        try
                        {
                            dp.MonthCalendar.SelectedDate = dp.Value;
                        }
                        finally
                        {
                            dp.SetFlag(Flags.IgnoreDateSelectionChanged, false);
                        }
                    }
                }

                // SubTree capture sends mouse input anywhere on screen to the picker's subtree. A
                // click outside then arrives with the picker as OriginalSource, and
                // OnMouseButtonDown closes the drop-down.
                Mouse.Capture(dp, CaptureMode.SubTree);
                if (dp.MonthCalendar != null && dp.Value != null)
                {
                    // Queued at Send priority, so it runs after this change callback returns and
                    // the popup content exists. It then moves keyboard focus to the calendar item
                    // for the current Value, but only if focus is still inside the picker.
                    dp.Dispatcher.BeginInvoke(DispatcherPriority.Send,
                        new DispatcherOperationCallback(delegate(object arg)
                        {
                            GALDALINDatePicker d = (GALDALINDatePicker)arg;
                            if (d.IsKeyboardFocusWithin)
                            {
                                MonthCalendarItem calendarItem = d.MonthCalendar.GetContainerFromDate((DateTime)d.Value);
                                if (calendarItem != null)
                                {
                                    calendarItem.Focus();
                                }
                            }
                            return null;
                        }), dp);
                }
                // The text box is focused first, so IsKeyboardFocusWithin is already true when the
                // queued callback checks it.
                dp._editableTextBoxSite.Focus();
                // DropDownOpened is raised only after capture and focus are in place, so handlers
                // see the open state fully set up.
                dp.OnDropDownOpened(new RoutedEventArgs(GALDALINDatePicker.DropDownOpenedEvent));
            }
            else
            {
                // closing
                if (dp.IsKeyboardFocusWithin)
                {
                    // need to delay the action until after the pending visual work is done, so that checking
                    // .IsOpen properties actually matches the value we're completing on.
                    dp.Dispatcher.BeginInvoke(DispatcherPriority.Loaded,
                        new DispatcherOperationCallback(delegate(object arg)
                        {
                            // Runs at Loaded priority, after the pending layout and render work.
                            // By then the popup's open state matches the close being handled, and
                            // the picker's Focus can move focus to the text box.
                            GALDALINDatePicker d = (GALDALINDatePicker)arg;
                            if (d.IsKeyboardFocusWithin)
                            {
                                d.Focus();
                            }
                            return null;
                        }), dp);

                    // While the picker still holds the mouse capture, focus also returns to the
                    // text box straight away, before the queued callback.
                    if (dp.HasCapture)
                    {
                        dp.Focus();
                    }
                }

                // The capture is released only when the picker owns it, so a capture that another
                // element has taken is left alone.
                if (dp.HasCapture)
                {
                    Mouse.Capture(null);
                }
                // DropDownClosed is raised after the capture is released and focus is restored or
                // queued.
                dp.OnDropDownClosed(new RoutedEventArgs(GALDALINDatePicker.DropDownClosedEvent));
            }
        }
        #endregion

        #region CanEdit
        /// <summary>
        /// Identifies the <see cref="CanEdit"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CanEditProperty = DependencyProperty.Register("CanEdit", typeof(bool), typeof(GALDALINDatePicker), new FrameworkPropertyMetadata(BooleanBoxes.FalseBox, OnCanEditChanged));
        /// <summary>
        /// Gets or sets a value indicating whether editing within the editable text element is currently allowed.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                return (bool)GetValue(CanEditProperty);
            }
            set
            {
                SetValue(CanEditProperty, BooleanBoxes.Box(value));
            }
        }

        /// <summary>
        /// Turning editing on copies the current Text into the text box. Turning it off leaves
        /// whatever the box already shows.
        /// </summary>
        private static void OnCanEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINDatePicker dp = (GALDALINDatePicker)d;
            if ((bool)e.NewValue)
            {
                dp.UpdateEditableTextBox(dp.Text);
            }
        }
        #endregion

        #region IsReadonly
        /// <summary>
        /// IsReadOnly Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = TextBoxBase.IsReadOnlyProperty.AddOwner(typeof(GALDALINDatePicker));

        /// <summary>
        /// Indicates whether the date text can be modified.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                SetValue(IsReadOnlyProperty, BooleanBoxes.Box(value));
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Gets a value that indicates whether the Text or Date property is valid.
        /// </summary>
        private static readonly DependencyPropertyKey IsValidPropertyKey = DependencyProperty.RegisterReadOnly("IsValid", typeof(bool), typeof(GALDALINDatePicker), new FrameworkPropertyMetadata(BooleanBoxes.FalseBox));

        /// <summary>
        /// Public identifier for the read-only IsValid dependency property. OnValueChanged writes
        /// it, setting it true exactly when Value is non-null. The CLR IsValid property below reads
        /// the _isValid field instead, so bindings to this identifier do not see parse failures
        /// recorded through IsValid.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty = IsValidPropertyKey.DependencyProperty;

        /// <summary>
        /// Combines the last stored validity with ValidateCallBack. The callback runs again on
        /// every read, so its result can change between reads without any parse happening.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (this.ValidateCallBack == null)
                {
                    return _isValid;
                }
                else
                {
                    // For example, after a successful parse _isValid is true, but the getter still
                    // returns false if the callback rejects the current Text.
                    return _isValid && this.ValidateCallBack(this.Text, NullValueText);
                }
            }
            set
            {
                _isValid = value;
            }
        }
        /// <summary>
        /// Starts false, so a picker with no Value reads as invalid until DoParse succeeds, a
        /// non-null Value is set, or the Loaded handlers mark it valid.
        /// </summary>
        bool _isValid;

        #region Text
        /// <summary>
        /// Read-only registration: code outside the class cannot set Text through SetValue.
        /// DoFormat writes it with the key, and the CLR setter below also uses the key.
        /// </summary>
        private static readonly DependencyPropertyKey TextPropertyKey =
            DependencyProperty.RegisterReadOnly("Text", typeof(string), typeof(GALDALINDatePicker), new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Identifies the Text dependency property key.
        /// </summary>
        public static readonly DependencyProperty TextProperty = TextPropertyKey.DependencyProperty;


        /// <summary>
        /// Gets or sets the text representation of the editable text area.
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextPropertyKey, value);
            }
        }
        /// <summary>
        /// Applied once in AttachToVisualTree, and only while CanEdit is on. It replaces the text
        /// box content after Text is written, but it is not parsed into Value until something calls
        /// DoParse.
        /// </summary>
        public String DefaultText { get; set; }

        #endregion

        #region DateTimeFormat
        /// <summary>
        /// Identifies the DateTimeFormat dependency property.
        /// </summary>
        public static readonly DependencyProperty DateTimeFormatProperty =
                DependencyProperty.Register(
                      "DateTimeFormat",
                         typeof(string),
                         typeof(GALDALINDatePicker),
                         new FrameworkPropertyMetadata(string.Empty,
                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                      new PropertyChangedCallback(OnDateTimeFormatChanged)));

        /// <summary>
        /// A .NET format string used by ChangeFormat to redisplay Value in the text box. The
        /// default, an empty string, leaves the converter's output in place.
        /// </summary>
        public string DateTimeFormat
        {
            get
            {
                return (string)GetValue(DateTimeFormatProperty);
            }
            set
            {
                SetValue(DateTimeFormatProperty, value);
            }
        }

        /// <summary>
        /// Reformats the current Value in the new format as soon as the format changes.
        /// </summary>
        private static void OnDateTimeFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINDatePicker datePickerControl = d as GALDALINDatePicker;
            if (datePickerControl != null)
            {
                datePickerControl.ChangeFormat(e.NewValue.ToString());
            }
        }

        /// <summary>
        /// Writes Value's date, formatted with the given string, directly into the text box; Text
        /// keeps the converter's output. The TryParse round trip through the current culture gives
        /// back the same date without its time. Nothing happens while Value is null or before the
        /// template provides a text box.
        /// </summary>
        private void ChangeFormat(string format)
        {
            DateTime formattedDateTime;
            if (this.Value != null)
            {
                if (DateTime.TryParse(this.Value.Value.Date.ToString(), out formattedDateTime))
                {
                    if (_editableTextBoxSite != null)
                    {
                        // The write raises TextChanged, which sets IsTextChanged.
                        // UpdateEditableTextBox clears that flag after calling ChangeFormat, but
                        // callers that reach here another way leave it set.
                        _editableTextBoxSite.Text = formattedDateTime.Date.ToString(format);
                    }
                }
            }
        }

        /// <summary>
        /// Overload used after formatting. It applies DateTimeFormat only when one is set, so the
        /// default empty format keeps the converter's text.
        /// </summary>
        private void ChangeFormat()
        {
            if (this.DateTimeFormat != string.Empty)
            {
                this.ChangeFormat(this.DateTimeFormat);
            }
        }
        #endregion
        #region Value
        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
               DependencyProperty.Register(
                   "Value",
                   typeof(DateTime?),
                   typeof(GALDALINDatePicker),
                   new FrameworkPropertyMetadata(null,
                                                 FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                   new PropertyChangedCallback(OnValueChanged), new CoerceValueCallback(CoerceValue)
                   )
               );


        /// <summary>
        /// Reading through this property, unlike GetValue, first commits pending typed text. Any
        /// such read can therefore run DoParse, change Value, move focus and raise InvalidEntry.
        /// </summary>
        public DateTime? Value
        {
            // To ensure binding updates (for attributes)
            get
            {
                // IsTextChanged is set by every text box TextChanged and cleared by DoParse and
                // UpdateEditableTextBox, so the parse runs only when the user has edited since the
                // last commit.
                if (GetFlag(Flags.IsTextChanged) && CanEdit && EditableTextBoxSite != null)
                {
                    DoParse(EditableTextBoxSite.Text);
                }
                return (DateTime?)GetValue(ValueProperty);
            }

            set
            {
                SetValue(ValueProperty, value);
            }
        }
        #endregion

        #region YearEndValue

        /// <summary>
        /// Identifies the YearEndValue dependency property.
        /// </summary>
        public static readonly DependencyProperty YearEndValueProperty =
                DependencyProperty.Register(
                "YearEndValue",
                typeof(string),
                typeof(GALDALINDatePicker),
                new FrameworkPropertyMetadata(SetYearEndValue(),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// The mask shown as the placeholder when IsYearEnd is set and empty text is allowed. Its
        /// default comes from SetYearEndValue, and YearEndMaxLength measures it.
        /// </summary>
        public string YearEndValue
        {
            get
            {
                return (string)GetValue(YearEndValueProperty);
            }

            set
            {
                SetValue(YearEndValueProperty, value);
            }
        }
       
        /// <summary>
        /// Called once, when the dependency property is registered, so the default reflects the
        /// thread culture at that moment, not at each use. It removes the year from the short date
        /// pattern. For example, "M/d/yyyy" with separator "/" splits into M, d and yyyy; the year
        /// part is dropped, and the result is "M/d".
        /// </summary>
        private static string SetYearEndValue()
        {
            // Convert.ToChar on a string requires exactly one character, so this assumes the
            // culture's date separator is a single character.
            char[] ch = new char[] { Convert.ToChar(Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator) };
            string[] dateFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern.Split(ch);
            string yearEndFormat = string.Empty;
            foreach (var item in dateFormat)
            {
                // The check ignores case, so yy, yyyy, YY and YYYY segments are all dropped. A
                // segment such as "yyy" is kept.
                if (!item.ToUpperInvariant().Equals("YY".ToUpperInvariant()) && !item.ToUpperInvariant().Equals("YYYY".ToUpperInvariant()))
                {
                    yearEndFormat = yearEndFormat + item + Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator;
                }
            }
            // Each kept segment was followed by a separator, so the last character is always a
            // trailing separator, and it is removed here.
            yearEndFormat = yearEndFormat.Remove(yearEndFormat.Length - 1);
            return yearEndFormat;
        }
        #endregion

        #region SaveValue

        /// <summary>
        /// Identifies the SaveValue dependency property.
        /// </summary>
        public static readonly DependencyProperty SaveValueProperty =
               DependencyProperty.Register(
                   "SaveValue",
                   typeof(DateTime?),
                   typeof(GALDALINDatePicker),
                   new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                       null, new CoerceValueCallback(CoerceValue)
                       )
               );


        /// <summary>
        /// SaveValue is written only by OnDateSelectionChanged, from the calendar's selected date,
        /// and it uses the same CoerceValue as Value for range handling.
        /// </summary>
        public DateTime? SaveValue
        {
            // To ensure binding updates (for attributes)
            get
            {
                CultureInfo _culture = CultureInfo.InvariantCulture;
                DateTime? dt = (DateTime?)GetValue(SaveValueProperty);
                // Convert.ToDateTime maps a null object to DateTime.MinValue, so this getter never
                // returns null. An unset SaveValue reads as DateTime.MinValue, and a stored date
                // is returned as is.
                dt = Convert.ToDateTime(dt, _culture);
                return dt;
            }

            set
            {
                SetValue(SaveValueProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Used by DoParse, DoParseForSave and DoFormat whenever DateConverter is null. In year-end
        /// mode those callers pass "IsYearEnd" as the converter parameter.
        /// </summary>
        private readonly IValueConverter _defaultDateConverter = new DateTimeValueConverter();

        /// <summary>
        /// Value coerce method.
        /// </summary>
        private static object CoerceValue(DependencyObject d, object value)
        {
            // Shared coercion for Value and SaveValue. A date before MinDate becomes null, so the
            // value is cleared, while a date after MaxDate is clamped down to MaxDate. A null
            // value passes through unchanged.
            GALDALINDatePicker dp = (GALDALINDatePicker)d;

            if (value != null)
            {
                //Gets the date part without time part
                DateTime dateTimeValue = (DateTime)value;
                // The stripped date is used only for the range comparisons below. An in-range
                // value is returned exactly as passed in, time part included.
                dateTimeValue = DateTime.SpecifyKind(dateTimeValue, DateTimeKind.Unspecified).Date;

                DateTime min = dp.MinDate;
                if (dateTimeValue < min)
                {
                    // An entry below the range clears the date rather than being clamped to
                    // MinDate, unlike the upper bound.
                    return null;
                }
                DateTime max = dp.MaxDate;
                if (dateTimeValue > max)
                {
                    return max;
                }
            }

            return value;
        }

        /// <summary>
        /// Handle Value property chagned.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Keeps every view in step with a new Value: it sets the IsValid dependency property,
            // reformats Text and the text box, applies DateTimeFormat, syncs the calendar without
            // echoing back, and raises ValueChanged with the old and new values.
            GALDALINDatePicker dp = (GALDALINDatePicker)d;
            DateTime? oldValue = (DateTime?)e.OldValue;
            DateTime? newValue = (DateTime?)e.NewValue;
            // This writes the dependency property behind IsValidProperty, which is true for any
            // non-null date. The IsValid CLR property is set separately below.
            dp.SetValue(GALDALINDatePicker.IsValidPropertyKey, (newValue != null));

            if (newValue != null && newValue != null)
            {

                dp.IsValid = true;
            }

            // DoFormat writes the converter's text into Text and the box, and ChangeFormat then
            // overwrites the box with DateTimeFormat output if a format is set. The order matters:
            // the custom format must come last to stay visible.
            dp.DoFormat(newValue);
            dp.ChangeFormat();
            if (dp.MonthCalendar != null)
            {
                dp.SetFlag(Flags.IgnoreDateSelectionChanged, true);
                try
                {
                    dp.MonthCalendar.SelectedDate = newValue;
                    // Because this runs on every Value change while a calendar exists,
                    // _previousValue follows the latest committed Value, including selections made
                    // in the open drop-down, not only the value captured on opening.
                    dp._previousValue = newValue;
                    dp.IsValid = true;
                }
                finally
                {
                    dp.SetFlag(Flags.IgnoreDateSelectionChanged, false);
                }
            }
            // Raised after the text and calendar are updated, so ValueChanged handlers read a
            // consistent control.
            RoutedPropertyChangedEventArgs<DateTime?> routedPropertyChangedArgs = new RoutedPropertyChangedEventArgs<DateTime?>(oldValue, newValue, GALDALINDatePicker.ValueChangedEvent);
            dp.OnValueChanged(routedPropertyChangedArgs);
            // Cleared after each Value change, so the flag reports only visible-month changes made
            // since the last value was committed.
            dp.IsVisibleMonthChangedFired = false;
        }
        #region DateConverter
        /// <summary>
        /// Optional converter that takes priority over the built-in DateTimeValueConverter in both
        /// parsing and formatting. Parsing uses ConvertBack and formatting uses Convert.
        /// </summary>
        public static readonly DependencyProperty DateConverterProperty =
               DependencyProperty.Register(
                      "DateConverter",
                         typeof(IValueConverter),
                         typeof(GALDALINDatePicker),
                         new FrameworkPropertyMetadata(null, OnDateConverterChanged)
                         );

        public IValueConverter DateConverter
        {
            get
            {
                return (IValueConverter)GetValue(DateConverterProperty);
            }
            set
            {
                SetValue(DateConverterProperty, value);
            }
        }

        /// <summary>
        /// A new converter reformats the current Value straight away, so the displayed text always
        /// comes from the converter now in effect.
        /// </summary>
        private static void OnDateConverterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GALDALINDatePicker)d).DoFormat();
        }

        #endregion

        #region NullValueText
        /// <summary>
        /// Identifies the NullValueText dependency property.
        /// </summary>
        public static readonly DependencyProperty NullValueTextProperty = DependencyProperty.Register(
         "NullValueText",
         typeof(string),
         typeof(GALDALINDatePicker),
         new FrameworkPropertyMetadata("",
             OnNullValueTextChanged));

        /// <summary>
        /// When true, OnEditableTextBoxLostFocus skips parsing and OnGotKeyboardFocus marks the
        /// focus event handled.
        /// </summary>
        internal bool MultiDatekeyword;
        /// <summary>
        /// Set by OnMonthCalendarVisibleMonthChanged and cleared at the end of OnValueChanged.
        /// </summary>
        public bool IsVisibleMonthChangedFired = false;

        public string NullValueText
        {
            get
            {
                return (string)GetValue(NullValueTextProperty);
            }
            set
            {
                SetValue(NullValueTextProperty, value);
            }
        }

        /// <summary>
        /// A new placeholder is shown at once, but only while Value is null; a picker holding a
        /// date keeps its formatted text.
        /// </summary>
        private static void OnNullValueTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINDatePicker dp = (GALDALINDatePicker)d;
            if (dp.Value == null)
            {
                dp.DoFormat(null);
            }
        }

        #endregion
        #region ShowBallonOnInvalidDateEntry
        /// <summary>
        /// Backed by a plain field that defaults to false, so ShowBallon does nothing unless this
        /// is turned on.
        /// </summary>
        public bool ShowBallonOnInvalidDateEntry
        {
            get
            {
                return showBallonOnInvalidDateEntry;
            }
            set
            {
                showBallonOnInvalidDateEntry = value;
            }
        }

        /// <summary>
        /// Balloon title text for invalid entries, taken from the resource library by default and
        /// replaceable through the property below.
        /// </summary>
        private string ballonMessageOnInvalidDateEntry = ResourceLib.CommonMessages.GaldalinCustom198;

        public string BallonMessageOnInvalidDateEntry
        {
            get
            {
                return ballonMessageOnInvalidDateEntry;
            }
            set
            {
                ballonMessageOnInvalidDateEntry = value;
            }
        }

        #endregion

        #region MinDate
        /// <summary>
        /// Lower bound used by CoerceValue, CoerceMaxDate and the range check in DoParse. Its
        /// identifier shares MonthCalendar.MinDateProperty through AddOwner.
        /// </summary>
        public DateTime MinDate
        {
            get
            {
                return (DateTime)GetValue(MinDateProperty);
            }
            set
            {
                SetValue(MinDateProperty, value);
            }
        }

        /// <summary>
        /// Identifies the MinDate dependency property.
        /// </summary>
        public static readonly DependencyProperty MinDateProperty =
        MonthCalendar.MinDateProperty.AddOwner(typeof(GALDALINDatePicker), new FrameworkPropertyMetadata(new DateTime(1900, 1, 1), OnMinDateChanged));

        /// <summary>
        /// MaxDate is coerced before Value because Value's coercion reads MaxDate. Raising MinDate
        /// above MaxDate therefore first lifts MaxDate, and only then clamps or clears Value
        /// against the new range.
        /// </summary>
        private static void OnMinDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GALDALINDatePicker dp = (GALDALINDatePicker)d;
            dp.CoerceValue(GALDALINDatePicker.MaxDateProperty);
            dp.CoerceValue(GALDALINDatePicker.ValueProperty);
        }
        #endregion


        #region MaxDate
        public DateTime MaxDate
        {
            get
            {
                return (DateTime)GetValue(MaxDateProperty);
            }
            set
            {
                SetValue(MaxDateProperty, value);
            }
        }

        /// <summary>
        /// Shares MonthCalendar's MaxDate property through AddOwner, with this type's own default,
        /// change callback and coercion.
        /// </summary>
        public static readonly DependencyProperty MaxDateProperty =
        MonthCalendar.MaxDateProperty.AddOwner(
            typeof(GALDALINDatePicker),
            new FrameworkPropertyMetadata(new DateTime(9998, 12, 31), OnMaxDateChanged, CoerceMaxDate));

        /// <summary>
        /// A new upper bound re-coerces Value, so a date past it is pulled down to MaxDate.
        /// </summary>
        private static void OnMaxDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GALDALINDatePicker)d).CoerceValue(GALDALINDatePicker.ValueProperty);
        }

        /// <summary>
        /// Keeps the range non-empty. If MaxDate is set below MinDate, MaxDate becomes MinDate, so
        /// exactly one date remains valid.
        /// </summary>
        private static object CoerceMaxDate(DependencyObject d, object value)
        {
            GALDALINDatePicker dp = (GALDALINDatePicker)d;

            DateTime maxValue = (DateTime)value;
            DateTime min = dp.MinDate;
            if (maxValue < min)
            {
                return min;
            }
            return value;
        }
        #endregion
        #region MonthCalendarStyle
        public static readonly DependencyProperty MonthCalendarStyleProperty =
               DependencyProperty.Register(
                      "MonthCalendarStyle",
                         typeof(Style),
                         typeof(GALDALINDatePicker),
                         new FrameworkPropertyMetadata((Style)null, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public Style MonthCalendarStyle
        {
            get
            {
                return (Style)GetValue(MonthCalendarStyleProperty);
            }
            set
            {
                SetValue(MonthCalendarStyleProperty, value);
            }
        }

        #endregion

        #region DropDownButtonStyle
        /// <summary>
        /// Style applied to the template's PART_DropDownButton. When it is null,
        /// RefreshDropDownButtonStyle falls back to a theme style looked up by component resource
        /// key.
        /// </summary>
        public static readonly DependencyProperty DropDownButtonStyleProperty =
               DependencyProperty.Register("DropDownButtonStyle", typeof(Style), typeof(GALDALINDatePicker), new FrameworkPropertyMetadata(null, OnDropDownButtonStyleChanged));

        public Style DropDownButtonStyle
        {
            get
            {
                return (Style)GetValue(DropDownButtonStyleProperty);
            }
            set
            {
                SetValue(DropDownButtonStyleProperty, value);
            }
        }

        /// <summary>
        /// Applies the new style right away if the template is already applied. Otherwise
        /// AttachToVisualTree applies it later.
        /// </summary>
        private static void OnDropDownButtonStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GALDALINDatePicker)d).RefreshDropDownButtonStyle();
        }
        #endregion
        #region NullValueTextBrush
        /// <summary>
        /// Registered without default metadata. The constructor gives it a fixed brush, which
        /// SetFontStyleAndForeground and SetForeGround apply to placeholder text.
        /// </summary>
        public static readonly DependencyProperty NullValueTextBrushProperty =
           DependencyProperty.Register("NullValueTextBrush", typeof(Brush), typeof(GALDALINDatePicker));

        public Brush NullValueTextBrush
        {
            get
            {
                return (Brush)GetValue(NullValueTextBrushProperty);
            }
            set
            {
                SetValue(NullValueTextBrushProperty, value);
            }
        }
        #endregion

        #region NullValueTextFontStyle
        public static readonly DependencyProperty NullValueTextFontStyleProperty =
           DependencyProperty.Register("NullValueTextFontStyle", typeof(FontStyle), typeof(GALDALINDatePicker));

        /// <summary>
        /// Font style applied to the text box and the control while the placeholder shows. The
        /// constructor sets it from a resource string.
        /// </summary>
        public FontStyle NullValueTextFontStyle
        {
            get
            {
                return (FontStyle)GetValue(NullValueTextFontStyleProperty);
            }
            set
            {
                SetValue(NullValueTextFontStyleProperty, value);
            }
        }

        //To set the YearEnd exact Length for display
        public int YearEndMaxLength
        {
            // Computes the widest display of the year-end mask. It starts from the mask's own
            // length and adds one for each one-character segment. A one-character segment can
            // never contain both M and D, so each such segment always counts. For example, "M/d"
            // has length 3 and two one-character segments, giving 5, the length of "MM/dd".
            get
            {
                int length = this.YearEndValue.Length;
                foreach (var item in YearEndValue.Split(Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator.ToCharArray()))
                {
                    if (!item.ToUpperInvariant().Contains("M".ToUpperInvariant()) || !item.ToUpperInvariant().Contains("D".ToUpperInvariant()))
                    {
                        if (item.Length == 1)
                        {
                            length++;
                        }
                    }
                }
                return length;
            }
        }
        #endregion

        #region Placement
        /// <summary>
        /// Identifies the Placement dependency property.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
               Popup.PlacementProperty.AddOwner(
                    typeof(GALDALINDatePicker),
                    new FrameworkPropertyMetadata(PlacementMode.Bottom, OnPlacementChanged, CoercePlacement)
               );

        /// <summary>
        /// Changing Placement re-runs Value coercion against the current MinDate and MaxDate.
        /// </summary>
        private static void OnPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GALDALINDatePicker)d).CoerceValue(GALDALINDatePicker.ValueProperty);
        }

        private static object CoercePlacement(DependencyObject d, object value)
        {
            PlacementMode newVal = (PlacementMode)value;
            return value;
        }

        /// <summary>
        /// Shares Popup.PlacementProperty through AddOwner, with Bottom as this type's default.
        /// </summary>
        public PlacementMode Placement
        {
            get
            {
                return (PlacementMode)GetValue(PlacementProperty);
            }
            set
            {
                SetValue(PlacementProperty, value);
            }
        }

        #endregion

        #region IsYearEnd
        /// <summary>
        /// IsYearEnd Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsYearEndProperty =
            DependencyProperty.Register(
            "IsYearEnd",
            typeof(bool),
            typeof(GALDALINDatePicker),
            new UIPropertyMetadata(false));

        /// <summary>
        /// In year-end mode the placeholder is YearEndValue, and parsing and formatting pass
        /// "IsYearEnd" to the built-in converter. A custom DateConverter receives no parameter
        /// either way.
        /// </summary>
        public bool IsYearEnd
        {
            get { return (bool)GetValue(IsYearEndProperty); }
            set { SetValue(IsYearEndProperty, value); }
        }

        #endregion

        #region IsEmptyTextValid
        /// <summary>
        /// IsEmptyTextValid Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsEmptyTextValidProperty =
            DependencyProperty.Register(
            "IsEmptyTextValid",
            typeof(bool),
            typeof(GALDALINDatePicker),
            new UIPropertyMetadata(false));

        /// <summary>
        /// When true, DoParse treats empty text, or text equal to the culture's short date pattern,
        /// as a valid empty entry and sets Value to null.
        /// </summary>
        public bool IsEmptyTextValid
        {
            get { return (bool)GetValue(IsEmptyTextValidProperty); }
            set { SetValue(IsEmptyTextValidProperty, value); }
        }

        #endregion

        #region IsEmptyOrWhiteSpaceTextValid

        /// <summary>
        /// IsEmptyOrWhiteSpaceTextValid Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsEmptyOrWhiteSpaceTextValidProperty =
            DependencyProperty.Register(
            "IsEmptyOrWhiteSpaceTextValid",
            typeof(bool),
            typeof(GALDALINDatePicker),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Like IsEmptyTextValid, but whitespace-only text also counts as an empty entry.
        /// </summary>
        public bool IsEmptyOrWhiteSpaceTextValid
        {
            get { return (bool)GetValue(IsEmptyOrWhiteSpaceTextValidProperty); }
            set { SetValue(IsEmptyOrWhiteSpaceTextValidProperty, value); }
        }

        #endregion


        #region events

        /// <summary>
        /// Identifies the <see cref="DropDownOpened"/> routed event.
        /// </summary>
        public static readonly RoutedEvent DropDownOpenedEvent = EventManager.RegisterRoutedEvent("DropDownOpened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINDatePicker));

        /// <summary>
        /// Identifies the <see cref="DropDownClosed"/> routed event.
        /// </summary>
        public static readonly RoutedEvent DropDownClosedEvent = EventManager.RegisterRoutedEvent("DropDownClosed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINDatePicker));



        /// <summary>
        /// Identifies the <see cref="InvalidEntry"/> routed event.
        /// </summary>
        public static readonly RoutedEvent InvalidEntryEvent = EventManager.RegisterRoutedEvent("InvalidEntry", RoutingStrategy.Bubble, typeof(InvalidEntryEventHandler), typeof(GALDALINDatePicker));

        /// <summary>
        /// Identifies the <see cref="ValueChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<DateTime?>), typeof(GALDALINDatePicker));

        /// <summary>
        /// Occurs when the drop down has been opened. See <see cref="UIElement.AddHandler"/> for adding an attached event handler.
        /// </summary>
        public event RoutedEventHandler DropDownOpened
        {
            add
            {
                AddHandler(DropDownOpenedEvent, value);
            }
            remove
            {
                RemoveHandler(DropDownOpenedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when the drop down has been closed. See <see cref="UIElement.AddHandler"/> for adding an attached event handler.
        /// </summary>
        public event RoutedEventHandler DropDownClosed
        {
            add
            {
                AddHandler(DropDownClosedEvent, value);
            }
            remove
            {
                RemoveHandler(DropDownClosedEvent, value);
            }
        }

        /// <summary>
        /// Raised by OnInvalidEntry when parsing fails or ShowBallonMessage finds the entry
        /// invalid. Its arguments carry the rejected text.
        /// </summary>
        public event InvalidEntryEventHandler InvalidEntry
        {
            add
            {
                AddHandler(InvalidEntryEvent, value);
            }
            remove
            {
                RemoveHandler(InvalidEntryEvent, value);
            }
        }

        public event RoutedPropertyChangedEventHandler<DateTime?> ValueChanged
        {
            add
            {
                AddHandler(ValueChangedEvent, value);
            }
            remove
            {
                RemoveHandler(ValueChangedEvent, value);
            }
        }

        protected virtual void OnDropDownOpened(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }

        protected virtual void OnDropDownClosed(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }

        /// <summary>
        /// The balloon is shown before the event is raised, so handlers run while it is open. An
        /// override that skips the base call loses both the balloon and the event.
        /// </summary>
        protected virtual void OnInvalidEntry(InvalidEntryEventArgs e)
        {
            ShowBallon(e.Entry);            
            RaiseEvent(e);
        }

        protected virtual void OnValueChanged(RoutedPropertyChangedEventArgs<DateTime?> e)
        {
            RaiseEvent(e);
        }

        #endregion

        #region EventHandler
        /// <summary>
        /// Do on GotKeyboardFocus event.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Focus that lands on the picker itself, rather than a child, is passed on to the text
            // box and the text box style is refreshed. Marking the event handled stops it from
            // being processed further.
            base.OnGotKeyboardFocus(e);
            //Ensure that the focus is one of "this" or the "EditableTextBoxSite"
            if (!e.Handled && e.NewFocus == this && CanEdit && EditableTextBoxSite != null)
            {


                SetEditableTextBoxSiteFocus();
                this.SetFontStyleAndForeground();

                e.Handled = true;
            }

            // Non-empty text is always fully selected on focus, so the next keystroke replaces the
            // whole date instead of inserting into it.
            if (EditableTextBoxSite != null && !string.IsNullOrEmpty(EditableTextBoxSite.Text))
                EditableTextBoxSite.SelectAll();

            // While MultiDatekeyword is set, every keyboard-focus event reaching the picker is
            // marked handled.
            if (MultiDatekeyword == true)
                e.Handled = true;
        }


        /// <summary>
        /// Do on LostMouseCapture event.
        /// </summary>
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            //// Needed so that clicking on a button/scrollbar in the drop-down
            //// doesn't cause the drop-down to get closed.
            if (Mouse.Captured != this)
            {
                //// If we lost mouse capture to something other than the popup, then close the
                //// popup. If we lost mouse capture to the popup, then the user pressed the mouse
                //// down outside the window, and we need to keep focus so that the popup stays open.
                if (e.OriginalSource == this)
                {
                    // We might get this after the source has been set to null during unloading.
                    if (Mouse.Captured == null || !DatePickerHelper.IsDescendant(this, Mouse.Captured as Visual))
                    {
                        // Capture lost from the picker itself to something outside its subtree, or
                        // to nothing, closes the drop-down.
                        IsDropDownOpen = false;
                    }
                }
                else if (DatePickerHelper.IsDescendant(this, e.OriginalSource as Visual))
                {
                    if (IsDropDownOpen)
                    {
                        // Some popups trigger OnLostMouseCapture - force capture back to the DatePicker.
                        // This is particularly needed for PreviewMouseLeftButtonDown to fire.
                        // PreviewMouseLeftButtonDown is needed to close the dropdown when the MonthCalendar is clicked.
                        if (Mouse.Captured == null)
                        {
                            Mouse.Capture(this, CaptureMode.SubTree);
                            e.Handled = true;
                        }
                    }
                }
                else
                {
                    // Capture lost from an element outside the picker's subtree also closes the
                    // drop-down.
                    IsDropDownOpen = false;
                }
            }

        }

        /// <summary>
        /// Do on PreviewMouseLeftButtonDown event.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A left click inside the text box while the drop-down is open closes the drop-down
            // during the tunnelling phase. The event is not marked handled, so the text box still
            // receives the click and places the caret.
            if (CanEdit && IsDropDownOpen && EditableTextBoxSite != null)
            {
                Visual visual = e.OriginalSource as Visual;
                if (visual != null && EditableTextBoxSite.IsAncestorOf(visual))
                {
                    IsDropDownOpen = false;
                }
            }
        }
        #endregion

        #region internal method

        /// <summary>
        /// Focuses the text box and, when there is no Value and ClearNullValueTextOnFocus is on,
        /// empties it. The clearing write raises TextChanged, which marks the text as changed.
        /// </summary>
        private void SetEditableTextBoxSiteFocus()
        {
            EditableTextBoxSite.Focus();
            if (this.Value == null && this.clearNullValueTextOnFocus)
            {
                this._editableTextBoxSite.Text = string.Empty;
            }
        }

        // This method is called when the control template has been applied.
        /// <summary>
        /// Sets up local fields related to the controls in the style.
        /// </summary>
        private void AttachToVisualTree()
        {
            // Detaching first removes handlers from the previous template's parts, so re-applying
            // a template never doubles them and the old calendar is disposed.
            DetachFromVisualTree();
            // Get the new TextBox.
            EditableTextBoxSite = GetTemplateChild(c_EditableTextBoxTemplateName) as TextBox;
            if (EditableTextBoxSite != null)
            {
                // TextBox.MaxLength limits only what the user types. Text written by DoFormat or
                // ChangeFormat is not cut to this length.
                EditableTextBoxSite.MaxLength = c_MaxCharactersAllowed;
                EditableTextBoxSite.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(OnEditableTextBoxLostFocus);
                EditableTextBoxSite.KeyDown += new KeyEventHandler(OnEditableTextBoxKeyDown);
                EditableTextBoxSite.TextChanged += new TextChangedEventHandler(OnEditableTextBoxTextChanged);
                EditableTextBoxSite.Loaded += EditableTextBoxSite_Loaded;

                // Text is written first and DefaultText, if any, then replaces it, so a non-empty
                // DefaultText is what the box shows after templating.
                if (CanEdit)
                {
                    UpdateEditableTextBox(Text);
                    if (!string.IsNullOrEmpty(DefaultText))
                    {
                        UpdateEditableTextBox(DefaultText);
                    }
                }
            }

            // Get the new MonthCalendar.
            MonthCalendar = GetTemplateChild(c_DatePickerCalendarTemplateName) as MonthCalendar;
            if (MonthCalendar != null)
            {
                // Calendar selections reach Value through OnDateSelectionChanged. Month navigation
                // is watched both as a preview command, which sets a flag, and as a visible-month
                // change, which reads it.
                MonthCalendar.DateSelectionChanged += new DateSelectionChangedEventHandler(OnDateSelectionChanged);
                MonthCalendar.VisibleMonthChanged += new RoutedPropertyChangedEventHandler<DateTime>(OnMonthCalendarVisibleMonthChanged);
                // Registered as a preview handler so the flag is set before the Previous, Next or
                // Goto command changes the visible month.
                CommandManager.AddPreviewExecutedHandler(MonthCalendar, new ExecutedRoutedEventHandler(OnMonthCalendarCommandPreviewExecuted));
            }

            // Refresh the button style, if it is not set.
            RefreshDropDownButtonStyle();
        }



        /// <summary>
        /// Like DatePicker_Loaded, this marks a picker valid when it already holds a date once its
        /// text box loads.
        /// </summary>
        private void EditableTextBoxSite_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Value != null)
                this.IsValid = true;
        }

        void parentWindow_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this._popUp.IsOpen)
                _popUp.IsOpen = false;
        }

        void EditableTextBoxSite_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this._popUp.IsOpen)
                _popUp.IsOpen = false;
        }
        /// <summary>
        /// Detaches existing handlers.
        /// </summary>
        private void DetachFromVisualTree()
        {
            // The handlers are removed through new delegate instances, which works because
            // delegates compare equal by target and method.
            if (EditableTextBoxSite != null)
            {
                EditableTextBoxSite.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(OnEditableTextBoxLostFocus);
                EditableTextBoxSite.KeyDown -= new KeyEventHandler(OnEditableTextBoxKeyDown);
                EditableTextBoxSite.TextChanged -= new TextChangedEventHandler(OnEditableTextBoxTextChanged);
                EditableTextBoxSite.GotFocus += EditableTextBoxSite_GotFocus;
                EditableTextBoxSite = null;
            }
            if (MonthCalendar != null)
            {
                MonthCalendar.DateSelectionChanged -= new DateSelectionChangedEventHandler(OnDateSelectionChanged);
                MonthCalendar.VisibleMonthChanged -= new RoutedPropertyChangedEventHandler<DateTime>(OnMonthCalendarVisibleMonthChanged);
                CommandManager.RemovePreviewExecutedHandler(MonthCalendar, new ExecutedRoutedEventHandler(OnMonthCalendarCommandPreviewExecuted));
                // The calendar from the old template is disposed and dropped. Any later use goes
                // through the calendar that AttachToVisualTree finds next.
                MonthCalendar.Dispose();
                MonthCalendar = null;
            }
        }

        /// <summary>
        /// Applies the same test as ClearNullValue: the box is emptied only when
        /// ClearNullValueTextOnFocus is on and it shows exactly NullValueText.
        /// </summary>
        void EditableTextBoxSite_GotFocus(object sender, RoutedEventArgs e)
        {
            if (_editableTextBoxSite != null && this.clearNullValueTextOnFocus && _editableTextBoxSite.Text != null && _editableTextBoxSite.Text.Equals(NullValueText))
            {
                _editableTextBoxSite.Text = string.Empty;
            }
        }

        /// <summary>
        /// Refreshes the drop-down button style.
        /// </summary>
        private void RefreshDropDownButtonStyle()
        {
            // PART_DropDownButton is optional; with no such part this does nothing. When
            // DropDownButtonStyle is null, the fallback style is looked up once and cached in
            // _defaultDropDownButtonStyle. FindResource throws if the key cannot be resolved.
            ButtonBase dropDownButton = GetTemplateChild(c_DropDownButtonName) as ButtonBase;
            if (dropDownButton != null)
            {
                if (DropDownButtonStyle == null)
                {
                    if (_defaultDropDownButtonStyle == null)
                    {
                        _defaultDropDownButtonStyle = FindResource(new ComponentResourceKey(typeof(GALDALINDatePicker), "DropDownButtonStyleKey")) as Style;
                    }
                    dropDownButton.Style = _defaultDropDownButtonStyle;
                }
                else
                {
                    dropDownButton.Style = DropDownButtonStyle;
                }
            }
        }

        /// <summary>
        ///  Event Handler for PART_EditableTextBox's lost focus 
        /// </summary>
        private void OnEditableTextBoxLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Text box focus changes are ignored while the drop-down is open, because focus moves
            // into the calendar and the entry should not be committed mid-selection.
            if (EditableTextBoxSite != null && !IsDropDownOpen)
            {
                // A null new focus means focus left for another window or nothing. Then only the
                // balloon is closed and the text is not parsed.
                if (e.NewFocus == null)
                {
                    //Close popup if it is open
                    if (_popUp != null)
                        _popUp.IsOpen = false;
                }
                else if (!MultiDatekeyword)
                {
                    // Leaving the text box for another element commits the typed text and
                    // refreshes the placeholder or normal style.
                    DoParse(EditableTextBoxSite.Text);
                    this.SetFontStyleAndForeground();
                }
            }
            base.OnLostKeyboardFocus(e);
        }

        /// <summary>
        /// Chooses the text box look from its content. Text equal to NullValueText gets the
        /// placeholder brush and font style, which also applies when both are empty. Other text
        /// gets the placeholder brush only while disabled, and otherwise the defaults saved in the
        /// constructor.
        /// </summary>
        private void SetFontStyleAndForeground()
        {
            if (EditableTextBoxSite != null)
            {
                if (this.EditableTextBoxSite.Text.Equals(this.NullValueText))
                {
                    EditableTextBoxSite.FontStyle = this.NullValueTextFontStyle;
                    EditableTextBoxSite.Foreground = this.NullValueTextBrush;
                }
                else
                {
                    // While disabled, only the brush changes and the font style is left as it was.
                    if (this.IsEnabled == false)
                    {
                        EditableTextBoxSite.Foreground = this.NullValueTextBrush;
                    }
                    else
                    {
                        EditableTextBoxSite.FontStyle = this.defaultFontStyle;
                        EditableTextBoxSite.Foreground = this.defaultBrush;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the warning balloon under the text box. Nothing is shown when the option is off or
        /// the rejected text is empty.
        /// </summary>
        private void ShowBallon(string datePickerText)
        {
            if (this.showBallonOnInvalidDateEntry && !datePickerText.Equals(String.Empty))
            {
                if (_popUp != null)
                {
                    // Closing before reopening makes the popup apply the new placement target and
                    // rectangle, rather than staying where it last opened.
                    if (_popUp.IsOpen)
                    {
                        _popUp.IsOpen = false;
                    }
                    _popUp.PlacementTarget = EditableTextBoxSite;
                    // A zero-size rectangle five pixels above the bottom edge of the text box, so
                    // the balloon's pointer overlaps the box slightly.
                    Rect balloonArea = new Rect(0, EditableTextBoxSite.RenderSize.Height - 5, 0, 0);
                    _popUp.PlacementRectangle = balloonArea;
                    _popUp.BalloonIcon = BalloonIcons.Warning;
                    _popUp.TitleText = this.ballonMessageOnInvalidDateEntry;
                    _popUp.IsOpen = true;                   
                }
            }
        }

        /// <summary>
        /// Event handler for PART_EditableTextBox's keydown event.
        /// </summary>
        private void OnEditableTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // parse on enter
            if ((e.Key == Key.Return || e.Key == Key.Return) && EditableTextBoxSite != null)
            {
                // Enter commits the typed text immediately. Marking it handled does not stop the
                // picker's class KeyDown handler, which is registered for handled events and still
                // processes Enter coming from the text box.
                DoParse(EditableTextBoxSite.Text);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Event handler for PART_EditableTextBox's TextChanged event.
        /// </summary>
        void OnEditableTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // if the TextBox content changes then we need to re-parse
            // when the drop-down is closed or Enter is pressed.
            SetFlag(Flags.IsTextChanged, true);
            // Only the flag is set here, so parsing is deferred until Enter, loss of focus,
            // opening the drop-down, or a read of Value.
            this.SetFontStyleAndForeground();
        }



        /// <summary>
        /// Handles MouseLeftButtonDown events for the DatePicker.
        /// </summary>
        /// <param name="sender">DatePicker that sent the notification.</param>
        /// <param name="e">Event arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Event sending routine")]
        private static void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Every mouse-down in the picker's subtree, including clicks outside while the mouse
            // is captured, arrives here. The picker first takes focus if neither it nor the text
            // box has it.
            GALDALINDatePicker dp = (GALDALINDatePicker)sender;
            if (!dp.IsKeyboardFocusWithin && dp.EditableTextBoxSite != null && !dp.EditableTextBoxSite.IsFocused)
            {
                dp.Focus();
            }
            //Don't want the PART_EditableTextBoxbox to try process this event
            e.Handled = true;

            // A click on the control itself while it holds the mouse capture
            // closes the drop-down.
            if (Mouse.Captured == dp && e.OriginalSource == dp)
            {
                // While the picker holds the capture, a click whose source is the picker itself
                // comes from outside the drop-down, and it closes the popup.
                dp.IsDropDownOpen = false;
            }
            else
            {
                FrameworkElement fe = e.OriginalSource as FrameworkElement;

                //if the datacontext of the clicked element is part of the Month Calendar Item
                //close the dropdown and commit the selection
                if (fe != null && fe.DataContext is CalendarDate)
                {
                    // Clicking the day that already equals Value closes the drop-down here. Days
                    // that change the selection reach Value through OnDateSelectionChanged.
                    if (dp.Value.HasValue && dp.Value.Value == ((CalendarDate)fe.DataContext).Date)
                    {
                        dp.IsDropDownOpen = false;
                        // If the box still holds rejected text, it is replaced with Value as a
                        // culture short date string. This bypasses DateConverter and
                        // DateTimeFormat.
                        if (!dp.IsValid && !string.IsNullOrEmpty(dp.EditableTextBoxSite.Text))
                        {
                            dp.EditableTextBoxSite.Text = dp.Value.Value.ToShortDateString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles ContextMenuOpening event.
        /// </summary>
        private static void OnContextMenuOpen(object sender, ContextMenuEventArgs e)
        {
            ((GALDALINDatePicker)sender).SetFlag(Flags.IsContextMenuOpen, true);
            ((GALDALINDatePicker)sender).ClearNullValue();
        }

        /// <summary>
        /// Handles ContextMenuClosed event.
        /// </summary>
        private static void OnContextMenuClose(object sender, ContextMenuEventArgs e)
        {
            ((GALDALINDatePicker)sender).SetFlag(Flags.IsContextMenuOpen, false);
        }

        /// <summary>
        /// Handle the PreviewExecuted event of the MonthCalendar Previous/Next/Goto command.
        /// </summary>
        void OnMonthCalendarCommandPreviewExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            // The flag records that the month is being moved by navigation while a date is
            // selected and the drop-down is open. OnMonthCalendarVisibleMonthChanged then moves
            // the selection, and OnDateSelectionChanged keeps the drop-down open.
            if (args.Command == MonthCalendar.PreviousCommand || args.Command == MonthCalendar.NextCommand
                || args.Command == MonthCalendar.GotoCommand)
            {
                // when the visible month is changed by calendar command
                // remember it in a flag, so that the visible month changed
                // handler doesn't change the text.
                SetFlag(Flags.IsNormalVisibleMonthChanged, Value != null && IsDropDownOpen);
            }
        }

        private void OnMonthCalendarVisibleMonthChanged(object sender, RoutedPropertyChangedEventArgs<DateTime> e)
        {
            // Shifts the selected date by as many months as the calendar moved. Without a Value,
            // or when the month changed for another reason, only IsVisibleMonthChangedFired is
            // set.
            this.IsVisibleMonthChangedFired = true;
            if (IsDropDownOpen)
            {
                if (Value != null && GetFlag(Flags.IsNormalVisibleMonthChanged))
                {
                    // For example, going from month 11 of one year to month 2 of the next gives 1
                    // × 12 + (2 − 11) = 3 months.
                    int monthsToAdd = (e.NewValue.Year - e.OldValue.Year) * 12 + (e.NewValue.Month - e.OldValue.Month);
                    // AddMonths caps the day at the target month's last day, so day 31 moved one
                    // month into a 30-day month becomes day 30. Setting SelectedDate raises
                    // DateSelectionChanged, which writes the shifted date into Value.
                    MonthCalendar.SelectedDate = Value.Value.AddMonths(monthsToAdd);
                }
            }
        }

        /// <summary>
        /// Writes a user selection into Value and SaveValue, but only while the drop-down is open
        /// and not while the picker is syncing the calendar itself.
        /// </summary>
        private void OnDateSelectionChanged(object sender, DateSelectionChangedEventArgs e)
        {
            if (IsDropDownOpen && !GetFlag(Flags.IgnoreDateSelectionChanged))
            {
                // Setting Value runs OnValueChanged, which syncs the calendar again with
                // IgnoreDateSelectionChanged set, so this handler does not recurse.
                Value = MonthCalendar.SelectedDate;
                SaveValue = MonthCalendar.SelectedDate;
                // A selection made with the mouse closes the drop-down, but not one caused by
                // month navigation. Keyboard selections keep it open until Enter, Escape or Tab.
                if ((InputManager.Current.MostRecentInputDevice is MouseDevice) &&
                        !GetFlag(Flags.IsNormalVisibleMonthChanged))
                {
                    // close the drop down on mouse
                    IsDropDownOpen = false;
                }
            }
            // Cleared on every selection change, so the navigation flag applies to at most one
            // selection.
            SetFlag(Flags.IsNormalVisibleMonthChanged, false);
        }

        /// <summary>
        /// Handles PreviewKeyDown events for the <see cref="GALDALINDatePicker"/>class.
        /// </summary>
        /// <param name="sender">DatePicker that sent the notification.</param>
        /// <param name="e">Event arguments.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not fully implemented")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        private static void PreviewKeyDownHandler(object sender, KeyEventArgs e)
        {
            ((GALDALINDatePicker)sender).PreviewKeyDownHandler(e);
        }

        /// <summary>
        /// Enter closes an open drop-down during the tunnelling phase when EnterKeyTraversal is
        /// enabled on the picker. Value is not set from the calendar here.
        /// </summary>
        private void PreviewKeyDownHandler(KeyEventArgs e)
        {
            Key key = e.Key;
            if ((key == Key.Return || key == Key.Return) &&
                EnterKeyTraversal.GetIsEnabled(this) && IsDropDownOpen)
            {
                IsDropDownOpen = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles KeyDown events for the <see cref="GALDALINDatePicker"/> class.
        /// </summary>
        /// <param name="sender">DatePicker that sent the notification.</param>
        /// <param name="e">Event arguments.</param>
        private static void KeyDownHandler(object sender, KeyEventArgs e)
        {
            ((GALDALINDatePicker)sender).KeyDownHandler(e);

            // After the shared keyboard handling, this handles arrow keys pressed on a calendar
            // item. It moves the selection across week rows and writes both SelectedDate and
            // Value, so the text updates immediately.
            GALDALINDatePicker dp = (GALDALINDatePicker)sender;
            Key key = e.Key;

            // Only events whose original source is a MonthCalendarItem are handled here, and only
            // when a Value exists.
            if (typeof(MonthCalendarItem).IsAssignableFrom(e.OriginalSource.GetType()))
            {
                //MonthCalendarItem has fired the event
                if (dp.Value != null)
                {
                    //The Date
                    DateTime actualDate = ((CalendarDate)((MonthCalendarItem)e.OriginalSource).Content).Date;
                    //If the key is Left and the Sunday is selected than set  SelectedDate to Last Saturday
                    if (key == Key.Left && actualDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        // Left on the first day of a week row moves to the previous day, which is
                        // at the end of the row above.
                        dp.MonthCalendar.SelectedDate = actualDate.AddDays(-1);
                        dp.Value = actualDate.AddDays(-1);
                    }
                    //If the key is Right and the Saturday is selected than set  SelectedDate to Next Sunday
                    if (key == Key.Right && actualDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        dp.MonthCalendar.SelectedDate = actualDate.AddDays(1);
                        dp.Value = actualDate.AddDays(1);
                    }
                    //If the key is Up and the selected date is focused than - 7 days
                    if (key == Key.Up)
                    {
                        // Up and Down act only on the item for the current Value, moving the
                        // selection seven days back or forward, to the same weekday in the row
                        // above or below.
                        if (dp.Value != null && actualDate.Date.Equals(dp.Value.Value))
                        {
                            dp.MonthCalendar.SelectedDate = actualDate.AddDays(-7);
                            dp.Value = actualDate.AddDays(-7);
                        }
                    }
                    //If the key is Down and the selected date is focused than + 7 days
                    if (key == Key.Down)
                    {
                        if (dp.Value != null && actualDate.Date.Equals(dp.Value.Value))
                        {
                            dp.MonthCalendar.SelectedDate = actualDate.AddDays(7);
                            dp.Value = actualDate.AddDays(7);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles KeyDown events for the <see cref="GALDALINDatePicker"/> class.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        private void KeyDownHandler(KeyEventArgs e)
        {
            // Holds the drop-down shortcuts. Alt+Up and Alt+Down toggle the drop-down, F4 without
            // Alt toggles it, Down focuses a date while it is open, Escape closes and reverts,
            // Enter closes and commits, and Tab closes.
            bool handled = false;
            Key key = e.Key;

            // Events already handled elsewhere are skipped, except those that come from the text
            // box. This lets Enter, handled by OnEditableTextBoxKeyDown, still close an open
            // drop-down.
            if (e.Handled && e.OriginalSource != EditableTextBoxSite)
            {
                return;
            }

            // With Alt held, WPF reports Key.System and puts the real key in SystemKey, so the Alt
            // shortcuts need this translation.
            if (key == Key.System)
            {
                key = e.SystemKey;
            }

            switch (key)
            {
                case Key.Up:
                    if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                    {
                        KeyboardToggleDropDown(!IsDropDownOpen, true);
                        handled = true;
                    }
                    break;
                case Key.Down:
                    if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                    {
                        KeyboardToggleDropDown(!IsDropDownOpen, true);
                        handled = true;
                    }
                    else if (IsDropDownOpen)
                    {
                        SelectFocusableDate();
                        handled = true;
                    }
                    break;
                case Key.F4:
                    // F4 toggles only when Alt is not held.
                    if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) == 0)
                    {
                        KeyboardToggleDropDown(!IsDropDownOpen, true);
                        handled = true;
                    }
                    break;
                case Key.Escape:
                    if (IsDropDownOpen)
                    {
                        KeyboardToggleDropDown(false, false);
                        handled = true;
                    }
                    break;
                case Key.Return:
                    if (IsDropDownOpen)
                    {
                        KeyboardToggleDropDown(false, true);
                        handled = true;
                    }
                    break;
                // Tab closes the drop-down but is not marked handled, so normal focus traversal
                // still moves to the next control.
                case Key.Tab:
                    if (IsDropDownOpen)
                    {
                        IsDropDownOpen = false;
                    }
                    break;
                default:
                    handled = false;
                    break;
            }

            if (handled)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opening or closing goes through IsDropDownOpen, and its change callback does the capture
        /// and focus work. On closing, a commit copies the calendar's selection into Value, while a
        /// cancel restores _previousValue.
        /// </summary>
        private void KeyboardToggleDropDown(bool openDropDown, bool commitSelection)
        {
            IsDropDownOpen = openDropDown;

            if (!openDropDown)
            {
                if (commitSelection)
                {
                    if (MonthCalendar != null)
                    {
                        // Value is assigned after the drop-down has closed, so OnValueChanged
                        // reformats the text and syncs the calendar to the committed date.
                        Value = MonthCalendar.SelectedDate;
                    }
                }
                else
                {
                    Value = _previousValue;
                }
            }
        }

        /// <summary>
        /// Select a focusable day.
        /// </summary>
        private void SelectFocusableDate()
        {
            // Moves keyboard focus into the calendar. With a Value, its day container is selected
            // and focused. Without one, Value is set to today and today's container is selected
            // and focused if the calendar provides one.
            try
            {
                if (MonthCalendar == null)
                {
                    return;
                }

                MonthCalendarItem fe = null;
                // GetContainerFromDate can return null, for example for a date outside the
                // displayed month. In that case nothing is selected or focused.
                if (Value != null)
                {
                    fe = MonthCalendar.GetContainerFromDate((DateTime)Value);
                }
                else
                {
                    // there is no "selected" day, so just look in the present display
                    // Start at the first day of the visible month *or* today if it
                    // falls within the visible month.
                    DateTime date = new DateTime(MonthCalendar.VisibleMonth.Year, MonthCalendar.VisibleMonth.Month, 1);
                    for (int i = 0; i < DateTime.DaysInMonth(date.Year, date.Month); date = date.AddDays(1), i++)
                    {
                        fe = MonthCalendar.GetContainerFromDate(date);
                        if (IsFocusable(fe))
                        {
                            break;
                        }
                    }

                    fe = MonthCalendar.GetContainerFromDate(DateTime.Now.Date);
                    // Value is set to today even when no container for today exists.
                    Value = DateTime.Now.Date;
                }
                if (fe != null)
                {
                    fe.IsSelected = true;
                    fe.Focus();
                }
            }
            catch (System.Exception x)
            {
                // The exception text is written to the console, and the bare throw rethrows the
                // original exception with its stack trace.
                Console.WriteLine(x.ToString());
                throw;
            }
        }
        /// <summary>
        /// Indicates whether a FrameworkElement is focusable.
        /// </summary>
        private bool IsFocusable(FrameworkElement fe)
        {
            // A calendar item counts as focusable only if it is non-null, focusable, a tab stop,
            // enabled and visible; every condition must hold.
            return fe != null && fe.Focusable && (bool)fe.GetValue(Control.IsTabStopProperty) && fe.IsEnabled && fe.Visibility == Visibility.Visible;
        }

        /// <summary>
        /// See if the date string can be parsed into a date and is within
        /// the allowed range. Raise InvalidEntry if it cannot.
        /// </summary>
        private void DoParse(string text)
        {
            // Guard against re-entry. Reading Value can call DoParse, and assigning Value runs
            // callbacks that read it again.
            if (GetFlag(Flags.IsParsing))
            {
                return;
            }
            // newValue stays null unless conversion yields a date. That null means "no date" for
            // the empty-entry branch and "keep Value" for the NullValueText branch.
            DateTime? newValue = null;
            var result = true;
            // since we are parsing, we can clear this flag
            SetFlag(Flags.IsTextChanged, false);
            // IsParsing is cleared on every branch, the conversion branch through finally, before
            // Value is assigned below. Value's callbacks can then run normally.
            SetFlag(Flags.IsParsing, true);
            // Empty text counts as a valid "no date" when IsEmptyTextValid is set. With
            // IsEmptyOrWhiteSpaceTextValid, whitespace-only text also counts. Text equal to the
            // culture's short date pattern counts too, because GALDALINDatePicker_LostFocus shows that
            // pattern as the grey placeholder. In en-US that pattern is M/d/yyyy.
            if (this.IsEmptyTextValid && (string.IsNullOrEmpty(text) || text == Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern) || (this.IsEmptyOrWhiteSpaceTextValid && (string.IsNullOrWhiteSpace(text) || text == Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern)))
            {
                newValue = null;
                SetFlag(Flags.IsParsing, false);
            }
            else if (text==this.NullValueText)
            {
                // Text equal to the placeholder is valid and converts nothing. While NullValueText
                // is empty and IsEmptyTextValid is off, clearing the box lands here, leaves Value
                // unchanged, and the DoFormat call below writes the old date text back.
                SetFlag(Flags.IsParsing, false);
            }
            else
            {
                // Conversion uses the thread's current culture. Only FormatException counts as
                // invalid text; any other exception propagates, though finally still clears
                // IsParsing.
                object objValue = null;
                try
                {
                    CultureInfo culture = Thread.CurrentThread.CurrentCulture;

                    if (DateConverter != null)
                    {
                        objValue = DateConverter.ConvertBack(text, typeof(DateTime), null, culture);
                    }
                    else
                    {
                        // The built-in converter receives "IsYearEnd" as its parameter in year-end
                        // mode, so it can read mask-style entries.
                        objValue = _defaultDateConverter.ConvertBack(text, typeof(DateTime), IsYearEnd ? "IsYearEnd" : null, culture);
                    }
                }
                catch (System.FormatException)
                {
                    result = false;
                }
                finally
                {
                    SetFlag(Flags.IsParsing, false);
                }

                // A converter result that is not a DateTime, such as null, is rejected like
                // unparseable text.
                if (objValue is DateTime)
                {
                    //now the date seems valid - check it is in the valid range
                    newValue = (DateTime)objValue;
                    // Only the date parts are compared, so the range check ignores time of day.
                    // Out-of-range text is rejected here, whereas CoerceValue clamps an
                    // out-of-range Value set directly.
                    if (newValue.Value.Date.CompareTo(this.MinDate.Date) < 0 || newValue.Value.Date.CompareTo(this.MaxDate.Date) > 0)
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }

            // Stores the parse result in _isValid. Reads of IsValid still also apply
            // ValidateCallBack.
            IsValid = result;
            if (result)
            {
                // The old value is kept to detect whether Value actually changed, because
                // OnValueChanged, which reformats, runs only on a real change.
                var oldValue = Value;
                // The empty-entry condition is tested again because only that case may write a
                // null into Value. A null from the NullValueText branch must leave Value alone.
                if ((this.IsEmptyTextValid && (string.IsNullOrEmpty(text) || text == Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern)) ||
                    (this.IsEmptyOrWhiteSpaceTextValid && (string.IsNullOrWhiteSpace(text) || text == Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern)))
                {
                    if (Value != newValue)
                    {
                            Value = newValue;
                    }                
                }
                else
                {
                    // A successful parse assigns the date. A null, which here can come only from
                    // the NullValueText branch, keeps the current Value.
                    if (newValue != null)
                    {
                       if (Value != newValue)
                       {
                            Value = newValue;
                       }
                    }
                }
                // If Value did not change, no change callback reformats the text, so DoFormat
                // rewrites Text and the box in canonical form, for example after the same date was
                // typed differently.
                if (oldValue == Value)
                {
                    //Update display in TextBox
                    DoFormat();
                }
            }
            else
            {
                // On rejection, Value keeps its last good date and the rejected text stays in the
                // box, focused and fully selected, so the user can retype it.
                if (!text.Equals(string.Empty) && EditableTextBoxSite != null&&!EditableTextBoxSite.IsFocused)
                    EditableTextBoxSite.Focus();
                SetFlag(Flags.IgnoreUpdateEditableTextBox, true);
                try
                {
                }
                finally
                {
                    SetFlag(Flags.IgnoreUpdateEditableTextBox, false);
                }
                if (EditableTextBoxSite != null)
                {
                    if (!EditableTextBoxSite.IsFocused)
                    {
                        SetEditableTextBoxSiteFocus();
                    }
                    EditableTextBoxSite.SelectAll();
                }
                // Raising InvalidEntry goes through OnInvalidEntry, which shows the balloon when
                // enabled and the text is non-empty.
                InvalidEntryEventArgs args = new InvalidEntryEventArgs(InvalidEntryEvent, text);
                this.OnInvalidEntry(args);
            }
        }

        /// <summary>
        /// Same flow as DoParse with two differences: conversion uses InvariantCulture instead of
        /// the thread culture, and a successful parse always assigns newValue. Text equal to
        /// NullValueText therefore clears Value here instead of keeping it.
        /// </summary>
        private void DoParseForSave(string text)
        {
            if (GetFlag(Flags.IsParsing))
            {
                return;
            }

            DateTime? newValue = null;
            var result = true;

            // since we are parsing, we can clear this flag
            SetFlag(Flags.IsTextChanged, false);
            SetFlag(Flags.IsParsing, true);

            if (this.IsEmptyTextValid && (string.IsNullOrEmpty(text) || text == Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern) || (this.IsEmptyOrWhiteSpaceTextValid && (string.IsNullOrWhiteSpace(text) || text == Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern)))
            {
                newValue = null;
                SetFlag(Flags.IsParsing, false);
            }
            else if (text ==NullValueText)
            {
                SetFlag(Flags.IsParsing, false);
            }
            else
            {
                object objValue = null;

                try
                {
                    // With the invariant culture, numeric dates are read in invariant order
                    // regardless of the user's regional settings.
                    CultureInfo culture = CultureInfo.InvariantCulture;

                    if (DateConverter != null)
                    {
                        objValue = DateConverter.ConvertBack(text, typeof(DateTime), null, culture);
                    }
                    else
                    {
                        objValue = _defaultDateConverter.ConvertBack(text, typeof(DateTime), IsYearEnd ? "IsYearEnd" : null, culture);
                    }
                }
                catch (System.FormatException)
                {
                    result = false;
                }
                finally
                {
                    SetFlag(Flags.IsParsing, false);
                }

                if (objValue is DateTime)
                {
                    //now the date seems valid - check it is in the valid range
                    newValue = (DateTime)objValue;
                    if (newValue.Value.Date.CompareTo(this.MinDate.Date) < 0 || newValue.Value.Date.CompareTo(this.MaxDate.Date) > 0)
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            IsValid = result;
            if (result)
            {
                var oldValue = Value;
                // Assigned unconditionally, so a null from either empty-entry branch sets Value to
                // null.
                Value = newValue;
                if (oldValue == Value)
                {
                    //Update display in TextBox
                    DoFormat();
                }
            }
            else
            {
                if (!text.Equals(string.Empty))
                    EditableTextBoxSite.Focus();
                SetFlag(Flags.IgnoreUpdateEditableTextBox, true);
                try
                {
                }
                finally
                {
                    SetFlag(Flags.IgnoreUpdateEditableTextBox, false);
                }
                if (EditableTextBoxSite != null)
                {
                    if (!EditableTextBoxSite.IsFocused)
                    {
                        SetEditableTextBoxSiteFocus();
                    }
                    EditableTextBoxSite.SelectAll();
                }
                InvalidEntryEventArgs args = new InvalidEntryEventArgs(InvalidEntryEvent, text);
                this.OnInvalidEntry(args);
            }
        }

        /// <summary>
        /// Formats the current Value and updates the text.
        /// </summary>
        private string DoFormat()
        {
            // Reformats the current Value. Reading Value here can first parse pending typed text.
            return DoFormat(Value);
        }

        /// <summary>
        /// Takes a date time and formats it to text.
        /// If date is null, then the NullValueText is used.
        /// </summary>
        private string DoFormat(DateTime? date)
        {
            // Turns a date into display text and publishes it. A date goes through DateConverter
            // or the built-in converter in the current culture; a null shows NullValueText. The
            // result becomes Text and, unless suppressed, the text box content.
            string text;
            if (date != null)
            {
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                object objText = null;
                if (DateConverter != null)
                {
                    objText = DateConverter.Convert(date.Value, typeof(string), null, culture);
                }
                else
                {
                    objText = _defaultDateConverter.Convert(date.Value, typeof(string), IsYearEnd ? "IsYearEnd" : null, culture);
                }
                // Convert.ToString returns an empty string for a null converter result, so Text is
                // never set to null from a date.
                text = Convert.ToString(objText, culture);
            }
            else
            {
                text = NullValueText;
            }
            // The key must be used because Text is registered read-only.
            SetValue(TextPropertyKey, text);

            // The text box is left untouched while CanEdit is off or IgnoreUpdateEditableTextBox
            // is set.
            if (CanEdit && !GetFlag(Flags.IgnoreUpdateEditableTextBox))
            {
                UpdateEditableTextBox(text);
            }

            return text;
        }

        /// <summary>
        /// Sets EditableTextBoxSite.Text to the specified string - directly updating the TextBox bypasses
        /// binding that can cause this to be reset while the text is being changed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UpdateEditableTextBox(string text)
        {
            // Writes text straight into the text box instead of going through a binding. Equal
            // text is skipped by ordinal comparison, which avoids a needless TextChanged and caret
            // reset.
            try
            {
                if (EditableTextBoxSite != null)
                {
                    if (!string.Equals(EditableTextBoxSite.Text, text, StringComparison.Ordinal))
                    {
                        EditableTextBoxSite.Text = text;

                        // After the write, DateTimeFormat may replace the text and the style is
                        // refreshed to match placeholder or normal text.
                        this.ChangeFormat();
                        this.SetFontStyleAndForeground();
                        // Cleared last, because both the assignment and ChangeFormat raise
                        // TextChanged, which sets the flag. Text written by code must not be
                        // re-parsed as user input.
                        SetFlag(Flags.IsTextChanged, false);
                    }

                    // When focus is inside the picker, the text box is refocused while the
                    // drop-down is closed and the picker reported focus. Its text is then selected
                    // so the user can overtype the new value.
                    if (IsKeyboardFocusWithin)
                    {
                        //Set the focus on the Date field
                        if (!IsDropDownOpen && IsDatePickerFocused)
                        {
                            SetEditableTextBoxSiteFocus();
                        }
                        EditableTextBoxSite.SelectAll();
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Set or Clear internal _flags <see cref="Flags"/>
        /// </summary>
        private bool GetFlag(Flags flag)
        {
            // True only when every bit of the given flag is set; for the single-bit members used
            // here, that is a plain bit test.
            return ((_flags & flag) == flag);
        }

        /// <summary>
        /// Sets or clears the given bits and leaves the other flags unchanged.
        /// </summary>
        private void SetFlag(Flags flag, bool set)
        {
            if (set)
            {
                _flags |= flag;
            }
            else
            {
                _flags &= ~flag;
            }
        }
        #endregion

        #region Internal Properties

        /// <summary>
        /// Public and settable, although AttachToVisualTree and DetachFromVisualTree replace it
        /// whenever the template changes. It is null after a template with no PART_EditableTextBox.
        /// </summary>
        public TextBox EditableTextBoxSite
        {
            get
            {
                return _editableTextBoxSite;
            }
            set
            {
                _editableTextBoxSite = value;
            }
        }

        /// <summary>
        /// Starts as a detached TextBox, so property callbacks that run before a template is
        /// applied write to it instead of a null.
        /// </summary>
        TextBox _editableTextBoxSite = new TextBox();

        /// <summary>
        /// Null until a template supplies PART_DatePickerCalendar. Every use in this class checks
        /// it except the arrow-key handling in KeyDownHandler.
        /// </summary>
        internal MonthCalendar MonthCalendar
        {
            get
            {
                return _datepickerCalendar;
            }
            set
            {
                _datepickerCalendar = value;
            }
        }

        /// <summary>
        /// True only while the picker itself, not a child, holds the mouse capture.
        /// </summary>
        private bool HasCapture
        {
            get
            {
                return Mouse.Captured == this;
            }
        }

        /// <summary>
        /// Exposes to balloon popup class.
        /// </summary>
        public GALDALINBalloonPopup BalloonPopUp
        {
            // Exposes the popup instance that ShowBallon positions and opens, so callers can
            // inspect or close it.
            get
            {
                return _popUp;
            }
        }
        #endregion
        #region InPlayEditorControl
        /// <summary>
        /// Gets or sets the current state of the inplace message container.
        /// </summary>
        public string InplaceErrorMessage
        {
            // Message shown in the in-place error area. Validate fills it from ValidationHelper
            // when validation fails.
            get
            {
                return (string)GetValue(InplaceErrorMessageProperty);
            }
            set
            {
                SetValue(InplaceErrorMessageProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for InplaceErrorMessage.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InplaceErrorMessageProperty =
            DependencyProperty.Register("InplaceErrorMessage", typeof(string), typeof(GALDALINDatePicker), new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Gets or sets a value indicating whether an inplace error needs to be shown or not.
        /// </summary>
        public bool ShowInplaceError
        {
            // Validate sets this true on failure and false on success; no other shown code changes
            // it.
            get
            {
                return (bool)GetValue(ShowInplaceErrorProperty);
            }
            set { SetValue(ShowInplaceErrorProperty, value); }
        }

       public static readonly DependencyProperty ShowInplaceErrorProperty =
          DependencyProperty.Register("ShowInplaceError", typeof(bool), typeof(GALDALINDatePicker));
        #endregion

        #region IDisposable

        /// <summary>
        /// Runs the disposing path, which detaches template parts, disposes the calendar and the
        /// balloon popup, and clears bindings, resources and style.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work. It releases objects the picker holds and removes its
        /// own focus handlers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching also disposes the current calendar and sets both part references to
                // null.
                DetachFromVisualTree();

                if (_datepickerCalendar != null)
                {
                    _datepickerCalendar = null;
                }
                if (_defaultDropDownButtonStyle != null)
                {
                    _defaultDropDownButtonStyle = null;
                }
                // After the popup is disposed, the reference is set to null. ShowBallon and
                // OnEditableTextBoxLostFocus check for null and skip the popup afterward.
                if (this._popUp != null)
                {
                    this._popUp.Dispose();
                    this._popUp = null;
                }
                this.LostFocus -= new RoutedEventHandler(this.GALDALINDatePicker_LostFocus);
                this.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(this.GALDALINDatePicker_GotKeyboardFocus);

                // Clearing the command bindings also removes the paste block added in the
                // constructor.
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;
            }
        }



        #endregion

        #region data members
        /// <summary>
        /// Backing field for MonthCalendar, the calendar found in the applied template.
        /// </summary>
        private MonthCalendar _datepickerCalendar;
        /// <summary>
        /// The Value that Escape restores. It is captured on opening and refreshed by every Value
        /// change while a calendar exists.
        /// </summary>
        private DateTime? _previousValue;
        private Style _defaultDropDownButtonStyle;
        /// <summary>
        /// Bit set read and written only through GetFlag and SetFlag.
        /// </summary>
        private Flags _flags;

        private const string c_EditableTextBoxTemplateName = "PART_EditableTextBox";
        private const string c_DatePickerCalendarTemplateName = "PART_DatePickerCalendar";
        private const string c_DropDownButtonName = "PART_DropDownButton";
        /// <summary>
        /// Length limit given to the text box's MaxLength, so only user typing is cut off.
        /// </summary>
        private const int c_MaxCharactersAllowed = 10;

        #endregion
        /// <summary>
        /// True while focus is anywhere inside the picker. It is set and cleared by the class
        /// GotFocus and LostFocus handlers and read by UpdateEditableTextBox.
        /// </summary>
        private bool IsDatePickerFocused;


        private bool showBallonOnInvalidDateEntry;
        /// <summary>
        /// Obtained in the constructor and set to null by Dispose.
        /// </summary>
        private GALDALINBalloonPopup _popUp;
        /// <summary>
        /// Backing field for ClearNullValueTextOnFocus. While false, placeholder text is never
        /// cleared on focus.
        /// </summary>
        private bool clearNullValueTextOnFocus;

        /// <summary>
        /// Normal text look saved in the constructor and restored by SetFontStyleAndForeground and
        /// SetForeGround.
        /// </summary>
        private FontStyle defaultFontStyle;
        private Brush defaultBrush;
        /// <summary>
        /// Colours the control itself while the placeholder shows after focus loss.
        /// </summary>
        private Brush greyBrush;

        /// <summary>
        /// Bit flags combined in _flags. IsTextChanged marks unparsed user edits, IsParsing blocks
        /// re-entrant parsing, IsContextMenuOpen tracks the context menu,
        /// IsNormalVisibleMonthChanged marks navigation while a date is selected, and the two
        /// Ignore flags suppress calendar echoes and text box rewrites.
        /// </summary>
        [Flags]
        private enum Flags
        {
            /// <summary>
            /// Each member uses its own bit, so any combination can be stored at once.
            /// </summary>
            IsTextChanged = 0x1,
            IsParsing = 0x2,
            IsContextMenuOpen = 0x4,
            IsNormalVisibleMonthChanged = 0x8,
            IgnoreDateSelectionChanged = 0x10, // 16
            IgnoreUpdateEditableTextBox = 0x20, // 32
        }
    }
}
