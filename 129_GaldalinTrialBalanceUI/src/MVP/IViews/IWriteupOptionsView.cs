/*
 * Declares the write-up options dialog. It holds date, reference and account settings from
 * BL.Enums.WriteupOptionsSettings and an optional specific date. The presenter attaches through
 * AttachPresenter and turns the specific date field and calendar on or off.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System;
    using static BL.Enums.WriteupOptionsSettings;
    using MVP.Presenters;

        public interface IWriteupOptionsView : IDisposable
        {
            Date DateSetting { get; set; }
            Reference ReferenceSetting { get; set; }
            Account AccountSetting { get; set; }
            /// <summary>
            /// Kept as text, so parsing the date is left to the caller.
            /// </summary>
            string SpecificDate { get; set; }
            void ShowCalendar(bool visible);
            void EnableSpecificDate();
            void DisableSpecificDate();
            void SetFocusOnSpecificDate();
            void AttachPresenter(IWriteupOptionsPresenter presenter);
            void ShowDialog();
        }
}
