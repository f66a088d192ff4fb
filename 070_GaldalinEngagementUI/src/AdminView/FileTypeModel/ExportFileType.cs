/*
 * Supplies the icons and save-dialog filter strings for export formats. GetIcon first asks
 * FileExtensionHelper for the icon of a dummy file with that format's extension. If it gets one,
 * it stores that icon in the shared table in place of the built-in resource image. Otherwise it
 * returns the stored image.
 */
using System.Collections.Generic;
using System.Drawing;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Enums;
using Galdalin.Engagement.UI.Properties;

namespace Galdalin.Engagement.UI.AdminView.FileTypeModel
{
    public static class ExportFileType
    {
        /// <summary>
        /// These are the fallback images for each format. GetIcon overwrites entries, so although
        /// the field is readonly, this table is shared mutable state.
        /// </summary>
        private static readonly Dictionary<ExportFileTypes, Image> AppIcons =
            new Dictionary<ExportFileTypes, Image>
            {
                {ExportFileTypes.CSV, Resources.Export_CSV_16},
                {ExportFileTypes.PDF, Resources.Export_PDF_16},
                {ExportFileTypes.HTML, Resources.Export_HTML_16},
                {ExportFileTypes.XLSX, Resources.Export_XLSX_16},
                {ExportFileTypes.PRINT, Resources.dot_matrix_printer_icon_16}
            };

        public static Image GetIcon(ExportFileTypes exportFileType)
        {
            // Builds a name such as "foo.CSV" from the enum name, so the icon is resolved by file
            // extension alone.
            var icon = FileExtensionHelper.GetIcon(string.Format("foo.{0}", exportFileType),
                IconSize.Small);

            if (icon != null)
            {
                AppIcons[exportFileType] = icon.ToBitmap();
            }

            // If the helper returns no icon and the format has no entry in the table, the indexer
            // throws KeyNotFoundException.
            return AppIcons[exportFileType];
        }

        /// <summary>
        /// Returns a filter in "description|pattern" form. A null format, or one with no case here
        /// such as PRINT, gets the all-files filter.
        /// </summary>
        public static string GetFilter(ExportFileTypes? exportFileType)
        {
            if (exportFileType != null)
            {
                switch (exportFileType.Value)
                {
                    case ExportFileTypes.CSV:
                        return "CSV file (*.csv)|*.csv";
                    case ExportFileTypes.XLSX:
                        return "XLSX file (*.xlsx)|*.xlsx";
                    case ExportFileTypes.PDF:
                        return "PDF file (*.pdf)|*.pdf";
                    case ExportFileTypes.HTML:
                        return "HTML file (*.html)|*.html";
                }
            }

            return "All Files (*.*)|*.*";
        }
    }
}
