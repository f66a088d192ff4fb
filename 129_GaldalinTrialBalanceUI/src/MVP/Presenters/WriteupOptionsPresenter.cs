using static LanteLio.TestingTask;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.UI.MVP.IViews;
using System;
using System.Linq;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.VB6.Utils;
using Date = Galdalin.TrialBalance.BL.Enums.WriteupOptionsSettings.Date;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    /// <summary>
    /// Presenter for the write-up options dialog. Radio-button handlers keep a tentative date
    /// setting and specific date so a rejected choice can be rolled back in the view.
    /// </summary>
    public class WriteupOptionsPresenter : IWriteupOptionsPresenter
    {
        #region Fields

        private readonly IWriteupOptionsModel _model;
        private readonly IWriteupOptionsView _view;
        /// <summary>
        /// Last accepted radio choice. Starts as the enum's default value until a handler sets it.
        /// </summary>
        private Date _tentativeValueForDateSetting;
        /// <summary>
        /// Last date taken from the specific-date box. Restored when Today fails validation, and
        /// shown again when Specific is picked.
        /// </summary>
        private DateTime _tentativeValueForSpecificDate;

        #endregion

        #region Construction

        public WriteupOptionsPresenter(IWriteupOptionsModel model, IWriteupOptionsView view)
        {
            _model = model;
            _view = view;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Call to handle the Ok button control's Click event.  Validates
        /// the current view values and returns a message number on failure.
        /// Updates the model on success, then saves the model.
        /// </summary>
        /// <returns>A value of zero is returned on success, otherwise
        /// a MessageId is returned to the calling view.</returns>
        public MessageId HandleOk()
        {
            // Only Specific is checked here. Today and Previous month pass without a range check
            // at Ok time.
            var rtnValidate = ValidateFormValues();

            if(rtnValidate == MessageId.NoError)
                RefreshModel();

            // Save runs even when validation fails. In that case the model still holds its earlier
            // values, since RefreshModel was skipped.
            _model.Save();
            return rtnValidate;
        }

        /// <summary>
        /// Call to update the form with the model's data
        /// </summary>
        public void RefreshView()
        {
            _view.DateSetting = _model.DateSetting;
            // Short date string in the current culture. RefreshModel and the validators parse it
            // back with the same culture.
            _view.SpecificDate = _model.SpecificDate.ToShortDateString();
            _view.ReferenceSetting = _model.ReferenceSetting;
            _view.AccountSetting = _model.AccountSetting;
        }

        /// <summary>
        /// Call for a calendar view's date selected event.  Validates
        /// the date and returns a message number on failure.  Sets other
        /// form controls and returns a value of zero on success.
        /// </summary>
        /// <returns>A value of zero is returned on success, otherwise
        /// a MessageId is returned to the calling view.</returns>
        public MessageId HandleCalendarDate(DateTime dateSelected, bool validate)
        {
            var rtnMessageId = MessageId.NoError;

            // The range check is skipped when the picked month differs from the one in the text
            // box. This lets the user page through months without an error on each step.
            if (validate && !IsMonthChanged(dateSelected))
                rtnMessageId = ValidateDateValue(dateSelected);

            if (rtnMessageId == MessageId.NoError)
            {
                _view.DateSetting = Date.Specific;
                _view.SpecificDate = dateSelected.ToShortDateString();
                // Shows the calendar again after a date is accepted, so it stays visible for the
                // next pick.
                _view.ShowCalendar(true);
            }
            
            return rtnMessageId;
        }

        /// <summary>
        /// Call for the Today's date radio button control's 
        /// click event.  If the date range is restricted, validates
        /// the date and returns a message number on failure. Sets other
        /// form controls and returns a value of zero on success.
        /// </summary>
        /// <returns>A value of zero is returned on success, otherwise
        /// a MessageId is returned to the calling view.</returns>
        public MessageId HandleDateCheckedToday()
        {
            // Takes the time of day as well as the date. The range check in the model sees the
            // full DateTime.
            var date = DateTime.Now;
            var rtnValidate = ValidateDateValue(date);

            if(rtnValidate == MessageId.NoError)
            {
                _tentativeValueForDateSetting = Date.Today;
                // Stored before the specific-date box is disabled, so a later switch back to
                // Specific restores what the user had typed.
                CaptureTentativeSpecificDate();
                _view.DisableSpecificDate();
            }
            else
            {
                // On failure the radio button and text box go back to the last accepted choice.
                // The user stays on the previous setting.
                _view.DateSetting = _tentativeValueForDateSetting;
                _view.SpecificDate = _tentativeValueForSpecificDate.ToShortDateString();
            }
            return rtnValidate;
        }

        /// <summary>
        /// Call for the Previous month radio button control's 
        /// click event. Sets form controls.
        /// </summary>
        public void HandleDateCheckedPrevious()
        {
            _tentativeValueForDateSetting = Date.PreviousMonth;
            CaptureTentativeSpecificDate();
            _view.DisableSpecificDate();
            return;
        }

        /// <summary>
        /// Call for the Specific date radio button control's 
        /// click event. Set form controls.
        /// </summary>
        public void HandleDateCheckedSpecific()
        {
            _tentativeValueForDateSetting = Date.Specific;
            // With no earlier capture this shows DateTime.MinValue, since the field is never set
            // before that.
            _view.SpecificDate = _tentativeValueForSpecificDate.ToShortDateString();
            _view.EnableSpecificDate();
            return;
        }

        /// <summary>
        /// Refresh the model with the view's values.
        /// </summary>
        public void RefreshModel()
        {
            DateTime specificDate;
            // An unparsable box falls back to today's date rather than failing. Validation has
            // already run for Specific, so this only matters for the other settings.
            if (!DateTime.TryParse(_view.SpecificDate, out specificDate))
                specificDate = DateTime.Now.Date;

            _model.SpecificDate = specificDate;
            _model.DateSetting = _view.DateSetting;
            _model.ReferenceSetting = _view.ReferenceSetting;
            _model.AccountSetting = _view.AccountSetting;
        }

        /// <summary>
        /// Validate if the other form data values relates with the
        /// WriteupOption model.  Returns a message id if invalid values are
        /// encountered.
        /// </summary>
        /// <returns>A value of zero is returned on success, otherwise
        /// a MessageId is returned to the calling view.</returns>
        private MessageId ValidateFormValues()
        {
            var rtnMessageId = MessageId.NoError;

            // If the date setting is equal to Specific, validate
            // the new value of the date.  Set the focus on the 
            // textbox if invalid value is encountered.
            if(_view.DateSetting == Date.Specific)
            {
                // A bad specific date returns an error and moves focus to the text box. The model
                // is then left unchanged by HandleOk.
                rtnMessageId = ValidateSpecificDateText(_view.SpecificDate);
                if (rtnMessageId != MessageId.NoError)
                    _view.SetFocusOnSpecificDate();
                return rtnMessageId;
            }

            return rtnMessageId;
        }

        /// <summary>
        /// Validates the date string to determine if it represents a date, and
        /// if the date value is within certain boundaries.
        /// </summary>
        /// <param name="dateText">string</param>
        /// <returns>MessageId</returns>
        [WriteUnitTests]
        private MessageId ValidateSpecificDateText(string dateText)
        {
            DateTime date;

            // IsDate uses VB date rules. A string that passes here is assumed to also pass
            // DateTime.Parse.
            if(string.IsNullOrWhiteSpace(dateText) || !Information.IsDate(dateText))
                return MessageId.DateFormatEntryIsIncorrect;

            // Formatting with the short date format and parsing again drops any time part the user
            // typed. For example, "1/5/2024 10:30" becomes midnight on that date.
            date = DateTime.Parse(StringsHelper.Format(DateTime.Parse(dateText), Localizer.DateFormatShort));
            return ValidateDateValue(date);
        }

        /// <summary>
        /// Validates the date to determine if it's within a certain date
        /// range.  Returns a MessageID if invalid values are encountered.
        /// </summary>
        /// <param name="date">DateTime</param>
        /// <returns>MessageId</returns>
        private MessageId ValidateDateValue(DateTime date)
        {
            return _model.ValidateAgainstDateRange(date) ? MessageId.NoError
                : MessageId.InvalidDateInWriteupOptions;
        }

        private void CaptureTentativeSpecificDate()
        {
            //Gets the value from the GUI
            var tempDate = _view.SpecificDate;

            //Checks if the value is a date. If not, or if the user edited the date 
            //and it's no longer valid, the value return as TODAY's date
            //The value of the variable will become the default date shown
            //in the gui along with the Today's radio button
            if (!DateTime.TryParse(tempDate, out _tentativeValueForSpecificDate))
                _tentativeValueForSpecificDate = DateTime.Now.Date;

        }

        private bool IsMonthChanged(DateTime dateSelected)
        {
            string strDateSelected = _view.SpecificDate;

            // Compares only Month, not Year. January of two different years therefore counts as
            // unchanged.
            if (Information.IsDate(strDateSelected))
                if (DateTime.Parse(strDateSelected).Month != dateSelected.Month)
                    return true;

            return false;
        }

        #endregion
    }
} 
