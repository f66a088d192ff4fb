/*
 * String constants for the quick access toolbar: default Dashboard and Quick Print button names,
 * key tip letters and context menu captions, where an underscore marks the following letter as the
 * WPF access key.
 */
using System.Linq;

namespace MELRILIX.CommonUIFramework.Controls.QuickAccessToolbar
{
    public class QATConstants
    {
        public const string Dashboard = "Dashboard";
        public const string QuickPrint = "Quick Print";
        /// <summary>
        /// Key tip code in GaldalinRibbonQat takes one letter per item once digits 1 to 9 and 09
        /// down to 01 are used up: the 19th item gets 0A and the 44th gets 0Z.
        /// </summary>
        public const string KeyTipConstant = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public const string PreceedingZero = "0";

        //Strings for context menu
        public const string AddToQATMenuItem = "_Add to Quick Access Toolbar";
        public const string CustomizeQATMenuItem = "_Customize Quick Access Toolbar...";
        public const string MinimizeQATMenuItem = "Mi_nimize the Ribbon";
        public const string MaximizeQATMenuItem = "_Maximize the Ribbon";
        public const string RemoveFromQATMenuItem = "_Remove from Quick Access Toolbar";
        public const string ShowQATBelowTheRibbon = "_Show Quick Access Toolbar Below the Ribbon";
        public const string ShowQATAboveTheRibbon = "_Show Quick Access Toolbar Above the Ribbon";
        public const string MoreCommandsMenuItem = "_More Commands...";

        //Constant IQ strings for use when building QAT buttons.
        public const string IntelliConnect = "IntelliConnect";
        public const string IntelliConnectTitle = "Search MELRILIX Research";
    }
}
