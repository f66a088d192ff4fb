/*
 * Turns prepared GALDALINRecords into a DevExpress report holding one bordered table, then saves
 * it as an .xls file, opens it, prints it or shows a print preview. Every public entry point
 * builds the report through CreateReport, which calls CreateXRTable to make one table row per
 * record and one cell per field. Record and field styles are applied through ApplyStyle, with the
 * Get helpers turning WPF brushes, thicknesses and font settings into System.Drawing values.
 * Export without a path and EmailExport write into the user's local application data folder under
 * a name made unique by GetFileName. Failures are caught and shown in a message box, and the
 * methods return false instead of throwing.
 */
using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Media;

    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using Melrilix.Galdalin.ResourceLibrary;

    using Brush = System.Windows.Media.Brush;
    using Color = System.Drawing.Color;
    using FontStyle = System.Drawing.FontStyle;
    using Size = System.Drawing.Size;
    using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

    public class ExcelExporter : IExportable
    {
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool Export(GALDALINRecords records)
        {
            try
            {
                // Saves as Report.xls in the local application data folder, or as Report(1).xls
                // and so on if that name is taken, then opens the saved file.
                string path = ExporttoExel(records, "Report");
                StartProcess(path);
            }
            catch
            {
                // Any failure, whether building, saving or opening the file, shows the generic
                // try-again message and is turned into false.
                string msg = CommonMessages.MsgTryAgain;
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error,
                CommonUIStrings.ExportGridCaption, msg, 1, CommonUIStrings.Close, null, null, null);
                return false;
            }

            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool Export(GALDALINRecords records, string path)
        {
            try
            {
                // Writes straight to the caller's path with no uniqueness check, unlike the
                // overload without a path.
                var reportToExport = CreateReport(records);
                XlsExportOptions xlsOptions = reportToExport.ExportOptions.Xls;
                xlsOptions.ShowGridLines = true;
                // Grid lines are shown and native format is requested, the same two options that
                // ExporttoExel sets.
                xlsOptions.UseNativeFormat = true;


                reportToExport.ExportToXls(path, xlsOptions);
            }
            catch
            {
                string msg = CommonMessages.MsgTryAgain;

                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, CommonUIStrings.ExportGridCaption, msg, 1, CommonUIStrings.Close, null, null, null);
                return false;
            }

            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool EmailExport(GALDALINRecords records, string path)
        {
            try
            {
                // Here path is used as the base file name inside the local application data
                // folder, not as a directory; the real saved path comes back from ExporttoExel.
                string exportedFilePath = ExporttoExel(records, path);
                StartEmailProcess(exportedFilePath);
            }
            catch
            {
                string msg = CommonMessages.MsgTryAgain;

                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, CommonUIStrings.ExportGridCaption, msg, 1, CommonUIStrings.Close, null, null, null);
                return false;
            }

            return true;
        }

        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private string GetFileName(string basePath, string fileName, int counter)
        {
            // Searches recursively for a free name. Counter 0 tries fileName.xls, and each
            // recursion tries fileName(1).xls, fileName(2).xls and so on until File.Exists is
            // false. Example: with Report.xls and Report(1).xls present, the result is
            // basePath\Report(2).xls.
            string fileNameToUse = basePath + "\\" + fileName;
            string outxlsFileName = string.Empty;

            if (counter > 0)
            {
                fileNameToUse = basePath + "\\" + fileName + "(" + counter.ToString() + ")";
            }

            bool isFileExist = File.Exists(fileNameToUse + ".xls");

            if (isFileExist == true)
            {
                // The assignment both updates the local counter and passes the new value; each
                // name that is already taken adds one level of recursion.
                outxlsFileName = GetFileName(basePath, fileName, counter = counter + 1);
            }
            else
            {
                outxlsFileName = fileNameToUse + ".xls";
            }

            return outxlsFileName;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool PrintPreview(GALDALINRecords records)
        {
            try
            {

                // Builds a new report and opens the DevExpress preview dialog; any exception's
                // message is shown in a plain WPF message box.
                CreateReport(records).ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool Print(GALDALINRecords records)
        {

            try
            {
                CreateReport(records).Print();
            }
            catch (InvalidPrinterException ex)
            {
                // The exact no-printers text is matched so the product's own message can be shown
                // instead; any other printer error shows the exception text.
                if (ex.Message.Equals("No printers are installed."))
                {
                    GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, CommonUIStrings.PrinterErrorTitle, CommonMessages.GaldalinCustom325, false);
                }
                else
                {
                    GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, CommonUIStrings.PrinterErrorTitle, ex.Message, false);
                }


                return false;
            }
            catch (Exception ex)
            {
                // Other failures, including those raised while building the report, show the raw
                // exception message.
                MessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }

        private XtraReport CreateReport(GALDALINRecords records)
        {
            XtraReport reportToExport = new XtraReport();
            try
            {
                // The report gets a single detail band that holds the one table built from all
                // records.
                DetailBand band = new DetailBand();
                reportToExport.Bands.Add(band);
                XRTable table = CreateXRTable(records);
                band.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { table });
            }
            catch
            {
                // On failure the half-built report is disposed, and the exception is rethrown to
                // the caller's catch.
                if (reportToExport != null)
                {
                    reportToExport.Dispose();
                    throw;
                }
            }
            return reportToExport;
        }

        private XRTable CreateXRTable(GALDALINRecords records)
        {
            // table is assigned only after every row is built, so if anything inside throws, the
            // exception is swallowed and null is returned.
            XRTable table = null;
            try
            {
                XRTable tempTable = new XRTable();
                tempTable.BorderWidth = 1;
                tempTable.Borders = DevExpress.XtraPrinting.BorderSide.Right |
                                    DevExpress.XtraPrinting.BorderSide.Left |
                                    DevExpress.XtraPrinting.BorderSide.Bottom |
                                    DevExpress.XtraPrinting.BorderSide.Top;

                // There is one table row per record and one cell per field; records with different
                // field counts give rows of different lengths.
                XRTableRow[] rows = new XRTableRow[records.Count];
                for (int i = 0; i < records.Count; i++)
                {
                    GALDALINRecord currentRecord = records[i];
                    XRTableRow row = new XRTableRow();
                    // Row styling happens only when the record has a style; cells are styled
                    // separately below from their own field styles.
                    if (currentRecord.Style != null)
                    {
                        ApplyStyle(row, currentRecord);
                    }

                    XRTableCell[] cells = new XRTableCell[currentRecord.Fields.Count];
                    for (int j = 0; j < currentRecord.Fields.Count; j++)
                    {
                        XRTableCell cell = new XRTableCell();
                        GALDALINCell currentCell = currentRecord.Fields[j];
                        // Cell text comes straight from the field's Value, with no extra
                        // formatting.
                        cell.Text = currentCell.Value;

                        if (currentCell.Style != null)
                        {
                            ApplyStyle(cell, currentCell);
                        }
                        cells[j] = cell;
                    }
                    row.Cells.AddRange(cells);
                    rows[i] = row;
                }
                tempTable.Rows.AddRange(rows);
                // The table is fixed at 900 by 100, and word wrap is turned off for the whole
                // table.
                tempTable.Size = new Size(900, 100);
                tempTable.WordWrap = false;
                table = tempTable;
            }
            catch
            {
                if (table != null)
                {
                    table.Dispose();
                }
            }
            return table;
        }

        private void ApplyStyle(XRTableRow row, GALDALINRecord record)
        {
            if (record.Style != null)
            {
                // Borders go on all four sides, with the width taken from the thickest side of the
                // record's border Thickness.
                row.BackColor = GetColor(record.Style.BackColor);
                row.BorderColor = GetColor(record.Style.BorderColor);
                row.Borders = DevExpress.XtraPrinting.BorderSide.All;
                row.BorderWidth = GetWidth(record.Style.BorderWidth);
            }
        }

        private void ApplyStyle(XRTableCell cell, GALDALINCell field)
        {
            // The cell background comes from the field style. If the resulting colour's name
            // equals "ffffff" and the row has a style, the row's background is used instead.
            cell.BackColor = GetColor(field.Style.BackColor);
            if (cell.BackColor.Name == "ffffff" && field.Row != null && field.Row.Style != null)
            {
                cell.BackColor = GetColor(field.Row.Style.BackColor);
            }
            cell.ForeColor = GetColor(field.Style.ForeColor);
            // Defaults of 36 high and 100 wide apply when the style leaves Height or Width as NaN,
            // the WPF auto value.
            int height = 36;
            int width = 100;
            if (!double.IsNaN(field.Style.Height))
            { height = (int)field.Style.Height; }
            if (!double.IsNaN(field.Style.Width))
            { width = (int)field.Style.Width; }
            // Both sides are scaled to three quarters and truncated, so 100 by 36 becomes 75 by
            // 27, and a width of 101 becomes 75.
            cell.Size = new System.Drawing.Size((int)(width - (width * 0.25)), (int)(height - (height * 0.25)));

            cell.BorderColor = GetColor(field.Style.BorderColor);
            cell.BorderWidth = GetWidth(field.Style.BorderWidth);
            cell.Borders = DevExpress.XtraPrinting.BorderSide.All;
            cell.Font = GetFont(field.Style);
            cell.TextAlignment = GetTextAlignment(field.Style);
        }

        private TextAlignment GetTextAlignment(GALDALINStyle style)
        {
            // Maps the WPF vertical and horizontal alignment names onto DevExpress alignments.
            // Horizontal Stretch becomes Justify and vertical Stretch counts as Middle; any pair
            // not listed keeps MiddleLeft.
            TextAlignment xrContentAlignment = TextAlignment.MiddleLeft;
            switch (style.VerticalAlignment.ToString())
            {
                case "Top":
                    switch (style.HorizontalAlignment.ToString())
                    {
                        case "Center":
                            xrContentAlignment = TextAlignment.TopCenter;
                            break;

                        case "Left":
                            xrContentAlignment = TextAlignment.TopLeft;
                            break;

                        case "Right":
                            xrContentAlignment = TextAlignment.TopRight;
                            break;

                        case "Stretch":
                            xrContentAlignment = TextAlignment.TopJustify;
                            break;
                    }
                    break;

                case "Center":
                case "Stretch":
                    switch (style.HorizontalAlignment.ToString())
                    {
                        case "Center":
                            xrContentAlignment = TextAlignment.MiddleCenter;
                            break;

                        case "Left":
                            xrContentAlignment = TextAlignment.MiddleLeft;
                            break;

                        case "Right":
                            xrContentAlignment = TextAlignment.MiddleRight;
                            break;

                        case "Stretch":
                            xrContentAlignment = TextAlignment.MiddleJustify;
                            break;
                    }
                    break;

                case "Bottom":
                    switch (style.HorizontalAlignment.ToString())
                    {
                        case "Center":
                            xrContentAlignment = TextAlignment.BottomCenter;
                            break;

                        case "Left":
                            xrContentAlignment = TextAlignment.BottomLeft;
                            break;

                        case "Right":
                            xrContentAlignment = TextAlignment.BottomRight;
                            break;

                        case "Stretch":
                            xrContentAlignment = TextAlignment.BottomJustify;
                            break;
                    }
                    break;
            }

            return xrContentAlignment;
        }

        private System.Drawing.Font GetFont(GALDALINStyle style)
        {
            // Font size is scaled to three quarters, for example 16 becomes 12, the same factor
            // used for cell sizes.
            float fontSize = (float)(style.FontSize - (style.FontSize * 0.25));
            FontStyle fontStyle;
            switch (style.FontStyle.ToString())
            {
                case "Normal":
                    fontStyle = FontStyle.Regular;
                    break;
                case "Italic":
                    fontStyle = FontStyle.Italic;
                    break;
                default:
                    fontStyle = FontStyle.Regular;
                    break;
            }
            // Any weight whose name contains Bold, such as SemiBold or ExtraBold, replaces the
            // style outright, so a bold italic field comes out bold only.
            if (style.FontWeight.ToString().Contains("Bold"))
            {
                fontStyle = FontStyle.Bold;
            }


            return new System.Drawing.Font(style.FontFamily.ToString(), fontSize, fontStyle);
        }

        private int GetWidth(Thickness thickness)
        {
            double top = thickness.Top;
            double bottom = thickness.Bottom;
            double left = thickness.Left;
            double right = thickness.Right;
            // Returns the thickest side, truncated: a Thickness of 1, 2, 0.5 and 3.7 gives 3.
            return (int)Math.Max(Math.Max(Math.Max(top, bottom), left), right);
        }

        private Color GetColor(Brush brush)
        {

            // A missing brush maps to Transparent.
            if (brush == null)
            {
                return Color.Transparent;
            }
            else
            {
                int argb;
                if (brush is LinearGradientBrush)
                {
                    // Gradient brushes use the colour of their first stop only.
                    argb = Convert.ToInt32(((LinearGradientBrush)brush).GradientStops[0].Color.ToString().Substring(1), 16);
                }
                else
                {
                    // Other brushes are read from their text form, which for a solid WPF brush is
                    // #AARRGGBB. Dropping the # and parsing the eight hex digits gives the ARGB
                    // integer for Color.FromArgb.
                    argb = Convert.ToInt32(brush.ToString().Substring(1), 16);
                }


                return Color.FromArgb(argb);
            }

        }

        private string ExporttoExel(GALDALINRecords records, string path)
        {
            var reportToExport = CreateReport(records);
            XlsExportOptions xlsOptions = reportToExport.ExportOptions.Xls;
            xlsOptions.ShowGridLines = true;
            xlsOptions.UseNativeFormat = true;
            // The file goes into the user's local application data folder, and GetFileName picks
            // the first free name there.
            string tempDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string fileNameToUse = GetFileName(tempDir, path, 0);
            reportToExport.ExportToXls(fileNameToUse, xlsOptions);
            return fileNameToUse;
        }

        private void StartProcess(string path)
        {
            // The saved file path itself is started, so the file opens with whatever program
            // handles it. The call waits until that program is idle only when a new process was
            // started.
            using (Process process = new Process())
            {
                process.StartInfo.FileName = path;
                if (process.Start())
                {
                    process.WaitForInputIdle();
                }
            }
        }

        private void StartEmailProcess(string path)
        {
        }
    }
}
