/*
 * Names the parts of the support utilities window: its two work areas, main window smart part,
 * left navigation and its selection event, the close and reset password commands, the two utility
 * views, and the tree items for common and support tools.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class SupportUtilitiesConstants {public
const string SUPPORTUTILITIES_COMMONWORKAREA="CommonWorkArea";public const string SUPPORTUTILITIES_SUPPORTWORKAREA="SupportWorkArea";
public const string SUPPORTUTILITIES_MAINWINDOWSMARTPARTNAME="UtilitiesMainWindow";public const string SUPPORTUTILITIES_APP_TITLE="Support Utilities";
public const string SUPPORTUTILITIES_LEFTNAVIGATION="UtilitiesLeftNav";public const string SUPPORTUTILITIES_CLOSECOMMAND="CloseUtilitiesMainWindow";
public const string SUPPORTUTILITIES_LEFTNAVSELECTIONEVENT="UtilitiesLeftNavSelectionChanged";public const string SUPPORTUTILITIES_COMMONUTILITYVIEW="CommonUtilityView";
/// <summary>
/// The tree item header constants hold display text with spaces, while the matching name constants
/// hold the same words without spaces.
/// </summary>
public const string SUPPORTUTILITIES_SUPPORTUTILITYVIEW="SupportUtilityView";public const string SUPPORTUTILITIES_COMMONTREEVIEWITEMHEADER="Common Tools";
public const string SUPPORTUTILITIES_COMMONTREEVIEWITEMNAME="CommonTools";public const string SUPPORTUTILITIES_SUPPORTTREEVIEWITEMHEADER="Support Tools";
public const string SUPPORTUTILITIES_SUPPORTTREEVIEWITEMNAME="SupportTools";public const string SUPPORTUTILITIES_COMMONLEFTNAVTREEVIEWITEM="CommonToolsLeftNavItem";
public const string SUPPORTUTILITIES_SUPPORTLEFTNAVTREEVIEWITEM="SupportToolsLeftNavItem";public const string SUPPORTUTILITIES_RESETPASSWORD_DLGNAME="ResetPasswordDialog";
/// <summary>
/// The reset password entries give the launch command key, then a display name and description for
/// that command.
/// </summary>
public const string SUPPORTUTILITIES_LAUNCHRESETPWDCOMMAND="LaunchResetPasswordDialog";public const string SUPPORTUTILTIIES_RESETPWDCOMMANDNAME="Reset SSO Password";
public const string SUPPORTUTILTIIES_RESETPWDCOMMANDDESC="Reset user's SSO password";}}
