/*
 * Builds a Windows Forms file dialog filter from description and pattern pairs separated by '|',
 * with no trailing separator. Patterns such as *.xls* also match .xlsx and .xlsm files.
 */
using System.Text;

namespace Galdalin.Engagement.UI.Helpers
{
    public static class WorkpaperFileDialogHelper
    {
        public static string GetTypicalWorkpaperFileFilter()
        {
            var sb = new StringBuilder();
            sb.Append("Excel files (*.xls*)|*.xls*|");
            sb.Append("Word files (*.doc*)|*.doc*|");
            sb.Append("Power Point files (*.ppt*)|*.ppt*|");
            sb.Append("PDF files (*.pdf)|*.pdf|");
            sb.Append("TXT files (*.txt)|*.txt|");
            sb.Append("All files (*.*)|*.*");
            return sb.ToString();
        }
    }
}
