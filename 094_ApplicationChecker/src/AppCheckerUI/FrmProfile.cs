using ApplicationChecker;
using ApplicationChecker.Enums;

namespace AppCheckerUI
{
    /// <summary>
    /// The system profile: machine, Windows, SQL Server and the installed product and Office versions.
    /// </summary>
    public class FrmProfile : FrmReport
    {
        /// <summary>
        /// All lines are built once, when the form is created. Short labels take two tabs and
        /// longer ones one, so the values line up in a column.
        /// </summary>
        public FrmProfile() : base("System Profile", new[]
        {
            $"Machine Name:\t{Versions.GetMachineName()}",
            $"OS:\t\t{Versions.GetWindowsVersion()}",
            $"SQL:\t\t{Versions.GetSqlVersion()}",
            $"Admin:\t\t{Versions.GetAdminVersion()}",
            $"WM:\t\t{Versions.GetWmVersion()}",
            $"TB:\t\t{Versions.GetTbVersion()}",
            $"KC:\t\t{Versions.GetKcVersion()}",
            $"Ribbons:\t{Versions.GetRibbonsVersion()}",
            $"Excel:\t\t{Versions.GetOfficeApplicationCurrentVersionFormatted(OfficeApplication.Excel)}",
            $"Word:\t\t{Versions.GetOfficeApplicationCurrentVersionFormatted(OfficeApplication.Word)}",
            $"Outlook:\t{Versions.GetOfficeApplicationCurrentVersionFormatted(OfficeApplication.Outlook)}",
            $"Adobe Acrobat:\t{Versions.GetAdobeAcrobatVersion()}",
            $"Adobe Reader:\t{Versions.GetAdobeReaderVersion()}",
        })
        {
        }
    }
}
