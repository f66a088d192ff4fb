/*
 * A modal WinForms dialog where the user picks default write-up options: where the entry date
 * comes from (today, previously used, or a specific date), how the reference number is filled
 * (increment, repeat, blank), and whether the account is blank or repeated. The form is a passive
 * MVP view. AttachPresenter must run before the form loads, because the Load handler calls the
 * presenter. The presenter reads and writes the choices through the DateSetting, SpecificDate,
 * AccountSetting and ReferenceSetting properties, which map enum values onto radio buttons.
 * Radio-button changes and the OK click are forwarded to the presenter, and OK only closes the
 * dialog when the presenter reports MessageId.none.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using PostSharp.Patterns.Diagnostics;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    /// <summary>
    /// The PostSharp Log aspect adds logging around the class's methods.
    /// </summary>
    [Log]
    public class WriteupOptionsView : Form, IWriteupOptionsView
    {
        /// <summary>
        /// Passed as the form key to every Localizer.GetFormText lookup in LoadLocale.
        /// </summary>
        private const int FormId = 3600;
        /// <summary>
        /// Null until AttachPresenter runs; the Load, OK and radio handlers all dereference it, so
        /// a presenter must be attached before the dialog is shown.
        /// </summary>
        private IWriteupOptionsPresenter _presenter;
        private string[] visualControls = new string[]
                                              {
                                                  "components", "toolTipMain", "groupBoxReference",
                                                  "cmdOK", "groupBoxRepeat", "groupBoxDate", "buttonCancel", "buttonOK"
                                              };

        /// <summary>
        /// Container passed to the ToolTip constructor in InitializeComponent, so it holds
        /// toolTipMain.
        /// </summary>
        private IContainer components;
        public ToolTip toolTipMain;
        public GroupBox groupBoxReference;
        public GroupBox groupBoxRepeat;
        public GroupBox groupBoxDate;
        public RadioButton radioButtonBlankAccount;
        public RadioButton radioButtonRepeatAccount;
        public RadioButton radioButtonBlankReference;
        public RadioButton radioButtonRepeatReference;
        public RadioButton radioButtonIncrementReference;
        public RadioButton radioButtonToday;
        public RadioButton radioButtonPreviousDate;
        public RadioButton radioButtonSpecificDate;
        public Label line1;
        public Button buttonCancel;
        public Button buttonOK;
        private DateTimePicker _calendar;

        /// <summary>
        /// Stores the presenter that handles the logic of this view.
        /// </summary>
        public void AttachPresenter(IWriteupOptionsPresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Explicit interface implementation that shows the form modally and discards the
        /// DialogResult, so callers using the interface cannot tell OK from Cancel through this
        /// call.
        /// </summary>
        void IWriteupOptionsView.ShowDialog()
        {
            ShowDialog();
        }

        public WriteupOptionsSettings.Date DateSetting
        {
            get
            {
                // Specific is tested before Previous, and Today is the fallback, so Today is also
                // reported when no date button is checked at all.
                WriteupOptionsSettings.Date dateResult = radioButtonSpecificDate.Checked
                    ? WriteupOptionsSettings.Date.Specific
                    : (radioButtonPreviousDate.Checked
                        ? WriteupOptionsSettings.Date.Repeat
                        : WriteupOptionsSettings.Date.Today);

                return dateResult;
            }
            set
            {
                // Values outside the three cases leave the buttons unchanged. Setting Checked
                // raises CheckedChanged, so writing this property runs the matching handler below
                // and calls back into the presenter.
                switch (value)
                {
                    case WriteupOptionsSettings.Date.Specific:
                        radioButtonSpecificDate.Checked = true;
                        break;
                    case WriteupOptionsSettings.Date.Repeat:
                        radioButtonPreviousDate.Checked = true;
                        break;
                    case WriteupOptionsSettings.Date.Today:
                        radioButtonToday.Checked = true;
                        break;
                }
            }
        }

        public string SpecificDate
        {
            get
            {
                string resultDate;
                DateTime date;
                // The picker text is reparsed with the current culture and re-emitted as a short
                // date, so the result is either short-date text or empty; it is empty whenever
                // Specific is not checked.
                if (radioButtonSpecificDate.Checked)
                {
                    if (DateTime.TryParse(_calendar.Text.ToString().Trim(), out date))
                        resultDate = date.ToShortDateString();
                    else
                        resultDate = string.Empty;
                }
                else
                    resultDate = string.Empty;

                return resultDate;
            }
            set
            {
                // The short-date text of DateTime.MinValue is treated as a no-date marker and
                // replaced by the picker's own MinDate, since that value lies below the range a
                // DateTimePicker accepts. The value must not be null, because Equals is called on
                // it.
                if (value.Equals(DateTime.MinValue.ToShortDateString()))
                {
                    _calendar.Text = _calendar.MinDate.ToShortDateString();
                }
                else
                {
                    // Any other string goes to the picker's Text, which parses it into the
                    // picker's value.
                    _calendar.Text = value;

                }
            }
        }

        public WriteupOptionsSettings.Account AccountSetting
        {
            get
            {
                // Only two states exist: unless Repeat is checked, Blank is reported, even when
                // neither button is checked.
                WriteupOptionsSettings.Account accountResult = radioButtonRepeatAccount.Checked
                    ? WriteupOptionsSettings.Account.Previous : WriteupOptionsSettings.Account.Blank;

                return accountResult;
            }
            set
            {
                // Unknown values leave the selection as it is.
                switch (value)
                {
                    case WriteupOptionsSettings.Account.Previous:
                        radioButtonRepeatAccount.Checked = true;
                        break;
                    case WriteupOptionsSettings.Account.Blank:
                        radioButtonBlankAccount.Checked = true;
                        break;
                }
            }
        }

        public WriteupOptionsSettings.Reference ReferenceSetting
        {
            get
            {
                // Increment takes priority over Repeat, and Blank is the fallback when neither of
                // them is checked.
                return radioButtonIncrementReference.Checked
                                                                       ? WriteupOptionsSettings.Reference.Increment
                                                                       : (radioButtonRepeatReference.Checked ? WriteupOptionsSettings.Reference.Repeat :
                                                                       WriteupOptionsSettings.Reference.Blank);
            }
            set
            {
                switch (value)
                {
                    case WriteupOptionsSettings.Reference.Increment:
                        radioButtonIncrementReference.Checked = true;
                        break;
                    case WriteupOptionsSettings.Reference.Repeat:
                        radioButtonRepeatReference.Checked = true;
                        break;
                    case WriteupOptionsSettings.Reference.Blank:
                        radioButtonBlankReference.Checked = true;
                        break;
                }
            }
        }

        public WriteupOptionsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This method either Sets the specific Calender control to focus is the Calender control
        /// is enabled.
        /// </summary>
        public void SetFocusOnSpecificDate()
        {
            // Does nothing while the picker is disabled, for example after DisableSpecificDate.
            if (_calendar.Enabled)
            {
                _calendar.Focus();
            }
        }

        /// <summary>
        /// This method Enables the specific Calender control
        /// </summary>
        public void EnableSpecificDate()
        {
            _calendar.Enabled = true;
        }

        /// <summary>
        /// This method clears and Disables the specific Calender control
        /// </summary>
        public void DisableSpecificDate()
        {
            _calendar.Text = string.Empty;
            _calendar.Enabled = false;
        }

        /// <summary>
        /// This method enables or disables the specific calendar control.
        /// </summary>
        public void ShowCalendar(bool visible)
        {
            // The flag sets Enabled only; Visible is not touched, so when false the picker stays
            // on screen but greyed.
            _calendar.Enabled = visible;
        }

        /// <summary>
        /// Sets the icon, loads the localized texts and lets the presenter fill the view.
        /// </summary>
        private void WriteupOptionsView_Load(Object sender, EventArgs e)
        {
            // The icon and the localized captions are set first and RefreshView runs last. Any
            // settings the presenter then writes through the properties fire the radio
            // CheckedChanged handlers.
            Icon = Galdalin.CommonLibrary.CommonUI.GlobalResources.MainIcon;
            LoadLocale(FormId);
            _presenter.RefreshView();
        }

        private void LoadLocale(int formId)
        {

            // Each caption is looked up by form id and a text id. If any lookup throws, the
            // exception is swallowed: captions already set stay localized and the rest keep their
            // designer texts.
            try
            {
                this.Text = Localizer.GetFormText(formId, 2215);

                groupBoxDate.Text = Localizer.GetFormText(formId, 2220);
                groupBoxReference.Text = Localizer.GetFormText(formId, 2225);
                groupBoxRepeat.Text = Localizer.GetFormText(formId, 2230);

                radioButtonPreviousDate.Text = Localizer.GetFormText(formId, 2235);
                radioButtonSpecificDate.Text = Localizer.GetFormText(formId, 2240);
                radioButtonToday.Text = Localizer.GetFormText(formId, 2245);

                radioButtonIncrementReference.Text = Localizer.GetFormText(formId, 2250);
                radioButtonRepeatReference.Text = Localizer.GetFormText(formId, 2255);
                radioButtonBlankReference.Text = Localizer.GetFormText(formId, 2260);

                radioButtonBlankAccount.Text = Localizer.GetFormText(formId, 2261);
                radioButtonRepeatAccount.Text = Localizer.GetFormText(formId, 2265);

                buttonOK.Text = Localizer.GetFormText(formId, 2266);
                buttonCancel.Text = Localizer.GetFormText(formId, 2267);
            }
            catch (Exception)
            {
            }
        }

        private void buttonOK_Click(Object eventSender, EventArgs eventArgs)
        {
            // Any id other than MessageId.none is shown as a critical message box and DialogResult
            // stays unset, so the modal dialog remains open for correction.
            MessageId messId = _presenter.HandleOk();
            if (messId != MessageId.none)
            {
                ErrorHandler.DisplayMessageBox(messId, Microsoft.VisualBasic.MsgBoxStyle.Critical);
            }
            else
            {
                // Assigning DialogResult on a modal form closes it and makes ShowDialog return OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void buttonCancel_Click(Object eventSender, EventArgs eventArgs)
        {
            // Closes the dialog without consulting the presenter.
            this.DialogResult = DialogResult.Cancel;
        }

        private void radioButtonSpecificDate_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {
            // CheckedChanged fires both when a button becomes checked and when it is unchecked;
            // only the checked transition acts, and senders that are not RadioButtons are ignored.
            var rb = eventSender as RadioButton;
            if (rb != null)
            {
                if (rb.Checked)
                {
                    _presenter.HandleDateCheckedSpecific();
                    // Runs after the presenter call, so the picker ends up enabled whatever the
                    // presenter did to it.
                    this.ShowCalendar(true);
                }
            }

        }

        private void radioButtonToday_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {
            var rb = eventSender as RadioButton;
            if (rb != null)
            {
                if (rb.Checked)
                {
                    // If the presenter rejects the choice, the message is shown but Today stays
                    // checked.
                    var message = this._presenter.HandleDateCheckedToday();
                    if (message != MessageId.none)
                    {
                        ErrorHandler.DisplayMessageBox(message, Microsoft.VisualBasic.MsgBoxStyle.Critical);
                    }
                }
            }
        }

        private void radioButtonPreviousDate_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {
            var rb = eventSender as RadioButton;
            if (rb != null)
            {
                if (rb.Checked)
                {
                    // The presenter's result is not inspected here and no message is shown.
                    _presenter.HandleDateCheckedPrevious();
                }
            }

        }

        private void Calendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            // The true flag goes with a message box for any error, while the DateChanged path
            // below passes false and ignores the result.
            var result = this._presenter.HandleCalendarDate(e.Start, true);
            if (result != MessageId.none)
            {
                ErrorHandler.DisplayMessageBox(result, Microsoft.VisualBasic.MsgBoxStyle.Critical);
            }
        }

        private void Calendar_DateChanged(object sender, DateRangeEventArgs e)
        {
            this._presenter.HandleCalendarDate(e.Start, false);
        }

        private void textBoxDate_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            // Down selects Today and Up selects Previous, each raising that button's
            // CheckedChanged handler; other keys are ignored.
            switch (eventArgs.KeyCode)
            {
                case Keys.Down:
                    radioButtonToday.Checked = true;
                    break;
                case Keys.Up:
                    radioButtonPreviousDate.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Builds the controls, then suspends layout while it sets their properties and resumes it
        /// at the end. The three radio groups are exclusive because each sits in its own GroupBox.
        /// OK has TabIndex 0, so it receives focus first. The dialog has a fixed border, no
        /// minimize or maximize box and centres on its parent.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTipMain = new ToolTip(this.components);
            this.groupBoxRepeat = new GroupBox();
            this.radioButtonBlankAccount = new RadioButton();
            this.radioButtonRepeatAccount = new RadioButton();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.groupBoxReference = new GroupBox();
            this.radioButtonBlankReference = new RadioButton();
            this.radioButtonRepeatReference = new RadioButton();
            this.radioButtonIncrementReference = new RadioButton();
            this.groupBoxDate = new GroupBox();
            this._calendar = new DateTimePicker();
            this.radioButtonToday = new RadioButton();
            this.radioButtonPreviousDate = new RadioButton();
            this.radioButtonSpecificDate = new RadioButton();
            this.line1 = new Label();
            this.groupBoxRepeat.SuspendLayout();
            this.groupBoxReference.SuspendLayout();
            this.groupBoxDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRepeat
            // 
            this.groupBoxRepeat.BackColor = SystemColors.Control;
            this.groupBoxRepeat.Controls.Add(this.radioButtonBlankAccount);
            this.groupBoxRepeat.Controls.Add(this.radioButtonRepeatAccount);
            this.groupBoxRepeat.ForeColor = SystemColors.ControlText;
            this.groupBoxRepeat.Location = new Point(10, 187);
            this.groupBoxRepeat.Name = "groupBoxRepeat";
            this.groupBoxRepeat.RightToLeft = RightToLeft.No;
            this.groupBoxRepeat.Size = new Size(273, 61);
            this.groupBoxRepeat.TabIndex = 10;
            this.groupBoxRepeat.TabStop = false;
            this.groupBoxRepeat.Text = "Account Number and Description ";
            // 
            // radioButtonBlankAccount
            // 
            this.radioButtonBlankAccount.BackColor = SystemColors.Control;
            this.radioButtonBlankAccount.Cursor = Cursors.Default;
            this.radioButtonBlankAccount.ForeColor = SystemColors.ControlText;
            this.radioButtonBlankAccount.Location = new Point(16, 18);
            this.radioButtonBlankAccount.Name = "radioButtonBlankAccount";
            this.radioButtonBlankAccount.RightToLeft = RightToLeft.No;
            this.radioButtonBlankAccount.Size = new Size(51, 17);
            this.radioButtonBlankAccount.TabIndex = 11;
            this.radioButtonBlankAccount.Text = "B&lank";
            this.radioButtonBlankAccount.UseVisualStyleBackColor = false;
            // 
            // radioButtonRepeatAccount
            // 
            this.radioButtonRepeatAccount.BackColor = SystemColors.Control;
            this.radioButtonRepeatAccount.Cursor = Cursors.Default;
            this.radioButtonRepeatAccount.ForeColor = SystemColors.ControlText;
            this.radioButtonRepeatAccount.Location = new Point(16, 39);
            this.radioButtonRepeatAccount.Name = "radioButtonRepeatAccount";
            this.radioButtonRepeatAccount.RightToLeft = RightToLeft.No;
            this.radioButtonRepeatAccount.Size = new Size(120, 17);
            this.radioButtonRepeatAccount.TabIndex = 12;
            this.radioButtonRepeatAccount.TabStop = true;
            this.radioButtonRepeatAccount.Text = "R&epeat previous";
            this.radioButtonRepeatAccount.UseVisualStyleBackColor = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = SystemColors.Control;
            this.buttonCancel.Cursor = Cursors.Default;
            this.buttonCancel.ForeColor = SystemColors.ControlText;
            this.buttonCancel.Location = new Point(202, 256);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.RightToLeft = RightToLeft.No;
            this.buttonCancel.Size = new Size(81, 25);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.TextImageRelation = TextImageRelation.ImageAboveText;
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = SystemColors.Control;
            this.buttonOK.Cursor = Cursors.Default;
            this.buttonOK.ForeColor = SystemColors.ControlText;
            this.buttonOK.Location = new Point(106, 256);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.RightToLeft = RightToLeft.No;
            this.buttonOK.Size = new Size(73, 25);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.TextImageRelation = TextImageRelation.ImageAboveText;
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // groupBoxReference
            // 
            this.groupBoxReference.BackColor = SystemColors.Control;
            this.groupBoxReference.Controls.Add(this.radioButtonBlankReference);
            this.groupBoxReference.Controls.Add(this.radioButtonRepeatReference);
            this.groupBoxReference.Controls.Add(this.radioButtonIncrementReference);
            this.groupBoxReference.ForeColor = SystemColors.ControlText;
            this.groupBoxReference.Location = new Point(9, 96);
            this.groupBoxReference.Name = "groupBoxReference";
            this.groupBoxReference.RightToLeft = RightToLeft.No;
            this.groupBoxReference.Size = new Size(273, 89);
            this.groupBoxReference.TabIndex = 6;
            this.groupBoxReference.TabStop = false;
            this.groupBoxReference.Text = " Reference number ";
            // 
            // radioButtonBlankReference
            // 
            this.radioButtonBlankReference.BackColor = SystemColors.Control;
            this.radioButtonBlankReference.Cursor = Cursors.Default;
            this.radioButtonBlankReference.ForeColor = SystemColors.ControlText;
            this.radioButtonBlankReference.Location = new Point(16, 64);
            this.radioButtonBlankReference.Name = "radioButtonBlankReference";
            this.radioButtonBlankReference.RightToLeft = RightToLeft.No;
            this.radioButtonBlankReference.Size = new Size(161, 17);
            this.radioButtonBlankReference.TabIndex = 9;
            this.radioButtonBlankReference.TabStop = true;
            this.radioButtonBlankReference.Text = "&Blank";
            this.radioButtonBlankReference.UseVisualStyleBackColor = false;
            // 
            // radioButtonRepeatReference
            // 
            this.radioButtonRepeatReference.BackColor = SystemColors.Control;
            this.radioButtonRepeatReference.Cursor = Cursors.Default;
            this.radioButtonRepeatReference.ForeColor = SystemColors.ControlText;
            this.radioButtonRepeatReference.Location = new Point(16, 40);
            this.radioButtonRepeatReference.Name = "radioButtonRepeatReference";
            this.radioButtonRepeatReference.RightToLeft = RightToLeft.No;
            this.radioButtonRepeatReference.Size = new Size(121, 17);
            this.radioButtonRepeatReference.TabIndex = 8;
            this.radioButtonRepeatReference.TabStop = true;
            this.radioButtonRepeatReference.Text = "&Repeat previous";
            this.radioButtonRepeatReference.UseVisualStyleBackColor = false;
            // 
            // radioButtonIncrementReference
            // 
            this.radioButtonIncrementReference.BackColor = SystemColors.Control;
            this.radioButtonIncrementReference.Cursor = Cursors.Default;
            this.radioButtonIncrementReference.ForeColor = SystemColors.ControlText;
            this.radioButtonIncrementReference.Location = new Point(16, 16);
            this.radioButtonIncrementReference.Name = "radioButtonIncrementReference";
            this.radioButtonIncrementReference.RightToLeft = RightToLeft.No;
            this.radioButtonIncrementReference.Size = new Size(137, 17);
            this.radioButtonIncrementReference.TabIndex = 7;
            this.radioButtonIncrementReference.TabStop = true;
            this.radioButtonIncrementReference.Text = "&Increment previous";
            this.radioButtonIncrementReference.UseVisualStyleBackColor = false;
            // 
            // groupBoxDate
            // 
            this.groupBoxDate.BackColor = SystemColors.Control;
            this.groupBoxDate.Controls.Add(this._calendar);
            this.groupBoxDate.Controls.Add(this.radioButtonToday);
            this.groupBoxDate.Controls.Add(this.radioButtonPreviousDate);
            this.groupBoxDate.Controls.Add(this.radioButtonSpecificDate);
            this.groupBoxDate.ForeColor = SystemColors.ControlText;
            this.groupBoxDate.Location = new Point(9, 9);
            this.groupBoxDate.Name = "groupBoxDate";
            this.groupBoxDate.RightToLeft = RightToLeft.No;
            this.groupBoxDate.Size = new Size(273, 83);
            this.groupBoxDate.TabIndex = 1;
            this.groupBoxDate.TabStop = false;
            this.groupBoxDate.Text = " Default date ";
            // 
            // _calendar
            // 
            this._calendar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._calendar.Format = DateTimePickerFormat.Short;
            this._calendar.Location = new Point(170, 36);
            this._calendar.Name = "_calendar";
            this._calendar.Size = new Size(80, 20);
            this._calendar.TabIndex = 4;
            // 
            // radioButtonToday
            // 
            this.radioButtonToday.BackColor = SystemColors.Control;
            this.radioButtonToday.Cursor = Cursors.Default;
            this.radioButtonToday.ForeColor = SystemColors.ControlText;
            this.radioButtonToday.Location = new Point(16, 59);
            this.radioButtonToday.Name = "radioButtonToday";
            this.radioButtonToday.RightToLeft = RightToLeft.No;
            this.radioButtonToday.Size = new Size(87, 17);
            this.radioButtonToday.TabIndex = 5;
            this.radioButtonToday.TabStop = true;
            this.radioButtonToday.Text = "&Today's date";
            this.radioButtonToday.UseVisualStyleBackColor = false;
            this.radioButtonToday.CheckedChanged += new EventHandler(this.radioButtonToday_CheckedChanged);
            // 
            // radioButtonPreviousDate
            // 
            this.radioButtonPreviousDate.BackColor = SystemColors.Control;
            this.radioButtonPreviousDate.Cursor = Cursors.Default;
            this.radioButtonPreviousDate.ForeColor = SystemColors.ControlText;
            this.radioButtonPreviousDate.Location = new Point(16, 16);
            this.radioButtonPreviousDate.Name = "radioButtonPreviousDate";
            this.radioButtonPreviousDate.RightToLeft = RightToLeft.No;
            this.radioButtonPreviousDate.Size = new Size(145, 17);
            this.radioButtonPreviousDate.TabIndex = 2;
            this.radioButtonPreviousDate.TabStop = true;
            this.radioButtonPreviousDate.Text = "&Previously used date";
            this.radioButtonPreviousDate.UseVisualStyleBackColor = false;
            this.radioButtonPreviousDate.CheckedChanged += new EventHandler(this.radioButtonPreviousDate_CheckedChanged);
            // 
            // radioButtonSpecificDate
            // 
            this.radioButtonSpecificDate.BackColor = SystemColors.Control;
            this.radioButtonSpecificDate.Cursor = Cursors.Default;
            this.radioButtonSpecificDate.ForeColor = SystemColors.ControlText;
            this.radioButtonSpecificDate.Location = new Point(16, 36);
            this.radioButtonSpecificDate.Name = "radioButtonSpecificDate";
            this.radioButtonSpecificDate.RightToLeft = RightToLeft.No;
            this.radioButtonSpecificDate.Size = new Size(103, 17);
            this.radioButtonSpecificDate.TabIndex = 3;
            this.radioButtonSpecificDate.TabStop = true;
            this.radioButtonSpecificDate.Text = "&Specific date";
            this.radioButtonSpecificDate.UseVisualStyleBackColor = false;
            this.radioButtonSpecificDate.CheckedChanged += new EventHandler(this.radioButtonSpecificDate_CheckedChanged);
            // 
            // line1
            // 
            this.line1.BackColor = SystemColors.WindowText;
            this.line1.Enabled = false;
            this.line1.Location = new Point(-1, 296);
            this.line1.Name = "line1";
            this.line1.Size = new Size(291, 1);
            this.line1.TabIndex = 17;
            // 
            // WriteupOptionsView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(288, 291);
            this.Controls.Add(this.groupBoxRepeat);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.groupBoxReference);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxDate);
            this.Cursor = Cursors.Default;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Location = new Point(4, 23);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WriteupOptionsView";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new EventHandler(this.WriteupOptionsView_Load);
            this.groupBoxRepeat.ResumeLayout(false);
            this.groupBoxReference.ResumeLayout(false);
            this.groupBoxDate.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
