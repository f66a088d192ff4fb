using System.Net.Mail;
using CommonLib;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Errorhandler;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.CommonLibrary.Tracing;

namespace DCDReportLib
{
    #region Public Enums
    /// <summary>
    /// Names the module that a report is run from.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("17049B7E-142C-4668-9C18-3CB4489A982F")]
    public enum GaldalinModule
    {
        eAdmin, eWM,
        // Alias (the tree never numbers it): the Handler runs CFR reports as eCFR, and the admin module is the
        // central file room's, so it takes eAdmin's form states.
        eCFR = eAdmin
    }

    /// <summary>
    /// The GUID attributes give these types a fixed identity for COM, so changing a GUID breaks
    /// existing COM clients.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("B856CC1D-8E4E-4db0-8DCA-837CA72C815F")]
    public enum ReportMode
    {
        eDynamic,
        eStatic
    }

    /// <summary>
    /// Names the report form controls by position. Reordering or inserting members changes their
    /// integer values.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("4BFFD6AE-7BE0-4d71-90B2-196E4976ED40")]
    public enum eControls
    {
        eRadioRunFRReport,
        eRadioViewReport,
        eLabelGeneratedDate,
        eCheckBox1,
        eCheckBox2,
        eComboDateRange,
        eDateTimePickerStart,
        eDateTimePickerEnd,
        eButtonSetasDefault,
        eButtonViewSchedTask,
        eButtonSchedTaskLog,
        eButtonReport
    }

    /// <summary>
    /// Lists the date range filters for the report. eNoDateRange stands for no filter.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("FE39E770-2532-48cd-AD98-7FCD4C5EEB2D")]
    public enum eDateRange
    {
        eDCD,
        eYearEnd,
        ePeriodEnd,
        eRetentionPeriod,
        eNoDateRange,
        // The names 137 (DCDScheduledReport) reads the stored date range by: aliases of the members above.
        DocCompletionDate = eDCD,
        YearEnd = eYearEnd,
        PeriodEnd = ePeriodEnd,
        RetentionPeriod = eRetentionPeriod,
        NoDateRange = eNoDateRange,
        // The tree never numbers it: -1 collides with no other member (137 keeps -1 for "not loaded yet" too).
        Undefined = -1
    }

    /// <summary>
    /// Lists the status icons. Members with the same prefix are variants of that status.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("9249DC20-CE61-4592-8FAC-33F482E6CB70")]
    public enum eIcons
    {
        eApproaching,
        eApproachingCE,
        eApproachingCFR,
        ePastDue,
        ePastDueCE,
        ePastDueCFR,
        eOpenBinder,
        eOpenBinderCE,
        eFinalized,
        eArchived
    }

    #endregion

    #region Public Interface

    /// <summary>
    /// The entry points for the report library. The days parameter of LoginAlert gives the alert
    /// window as a number of days.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("9B4157DE-0C69-4b3d-821D-D3CF7D92F73D")]
    public interface IDCDReportLib
    {
        void LoginAlert(string serverName, string staffGuid, string lfrGuid, int days);
        void DCDReportAdmin(string serverName, string reportFilePath);
        void DCDReportWM(string serverName, string LFRGuid, string reportFilePath);

    }

    #endregion
}
