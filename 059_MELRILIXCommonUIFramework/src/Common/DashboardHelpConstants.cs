/*
 * Holds help context ids for dashboard screens, each a DB_ prefixed const string, grouped by area:
 * administration, user options, customization, recycle bin, project assignments, time tracking and
 * client inquiry.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class DashboardHelpConstants {public
const string DB_ADMINISTRATION_CREATECUSTOMLAYOUTS_HELPCONTEXT_ID="DB_DashboardAdministration_CreateCustomLayouts";
public const string DB_ADMINISTRATION_EDITEXISTINGLAYOUT_HELPCONTEXT_ID="DB_DashboardAdministration_EditExistingLayouts";
/// <summary>
/// The user options ids and the customization user ids cover the same three pages, general, notes
/// and notifications, but with distinct values, so each area resolves to its own id.
/// </summary>
public const string DB_ADMINISTRATION_FIRMLOGO_HELPCONTEXT_ID="DB_DashboardAdministration_FirmLogo";public const string DB_USEROPTIONS_GENERAL_HELPCONTEXT_ID="DB_UserOptionsGeneral";
public const string DB_USEROPTIONS_NOTES_HELPCONTEXT_ID="DB_UserOptionsNotes";public const string DB_USEROPTIONS_NOTIFICATIONS_HELPCONTEXT_ID="DB_UserOptionsNotifications";
public const string DB_CUSTOMIZATION_PAGES_HELPCONTEXT_ID="DB_DashboardCustomizationPages";public const string DB_CUSTOMIZATION_USERGENERAL_HELPCONTEXT_ID="DB_DashboardCustomization_User_General";
public const string DB_CUSTOMIZATION_USERNOTES_HELPCONTEXT_ID="DB_DashboardCustomization_User_Notes";public const string DB_CUSTOMIZATION_USERNOTIFICATIONS_HELPCONTEXT_ID="DB_DashboardCustomization_User_Notifications";
public const string DB_RECYCLEBIN_HELPCONTEXT_ID="DB_DashboardRecycleBin";public const string DB_PROJECTASSIGNMENTSPANE_HELPCONTEXT_ID="DB_ProjectAssignmentsPane";
public const string DB_TIMETRACKING_CALENDER_HELPCONTEXT_ID="DB_TimeTracking_Calendar";public const string DB_TIMETRACKING_ADDAPPOINTMENT_HELPCONTEXT_ID="DB_TimeTracking_AddAppointment";
/// <summary>
/// DB_CLIENTINQUIRY drops the _HELPCONTEXT_ID suffix while holding the same kind of DB_ id.
/// </summary>
public const string DB_CLIENTINQUIRY="DB_ClientInquiry";}}
