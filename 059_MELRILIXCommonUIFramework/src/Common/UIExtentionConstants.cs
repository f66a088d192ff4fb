/*
 * Names ribbons, menus, panels, the status bar and similar UI sites as static readonly strings.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class UIExtentionConstants
    {
        /// <summary>
        /// These are static readonly rather than const, unlike the classes nearby, so values are
        /// read at run time and can't appear in switch case labels or attribute arguments.
        /// </summary>
        public static readonly string APP_MENU = "AppMenu";

        public static readonly string APP_NEW_MENU = "APP_NEW_MENU";
        public static readonly string APP_OPEN_MENU = "APP_OPEN_MENU";
        public static readonly string HOME_RIBBON = "HomeRibbon";
        public static readonly string CURRENT_VIEW = "_CURRENTVIEW";
        public static readonly string HOME_RIBBON_PANEL = "HomeRibbonPanel";
        public static readonly string STATUS_BAR = "StatusBar";
        public static readonly string MAIN_RIBBON = "MainRibbon";
        public static readonly string LEFT_NAV_STACK_PANEL = "LeftNavStackPanel";
        public static readonly string LEFT_NAV_WORKSPACE = "LeftNavWorkspace";
        public static readonly string VIEW_RIBBON_PANEL = "ViewRibbonPanel";
        public static readonly string MAIN_RIBBON_QAT = "MAIN_RIBBON_QAT";
        public static readonly string QAT_QUICKPRINT = "QAT_QuickPrint";
    }
}
