/*
 * Exports a data grid's records to Excel, PDF or XPS files, prints or previews them through an
 * Infragistics report, and attaches an Excel export to a mail message. The public static methods
 * take the grid as a plain object and forward to private instance methods on one shared instance
 * held in a static field. The report and export work is done only when that object is a
 * DataPresenterBase. PDF output is made by writing the report to a temporary XPS file through
 * OnExportToXPS, converting it, and then deleting the temporary file. The private export methods
 * return the written path, or an empty or null string on failure, and callers open the file only
 * when that value is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Melrilix.Galdalin.ResourceLibrary;
using MELRILIX.CommonUIFramework.Controls.DataGrid.Export;
using MELRILIX.CommonUIFramework.Controls.PDFHelper;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Reporting;
using Microsoft.Win32;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Not instantiable from outside; every public entry point is static and works through the
    /// single instance below.
    /// </summary>
    public class GALDALINDataGridExportsAndPrint
    {
        /// <summary>
        /// Shared instance through which the static methods reach the private export, naming and
        /// process helpers.
        /// </summary>
        private static readonly GALDALINDataGridExportsAndPrint _galdalinDataGridExports = new GALDALINDataGridExportsAndPrint();

        private GALDALINDataGridExportsAndPrint()
        {
        }

        #region Public Methods

        #region "Export"

        /// <summary>
        /// Exports under the name "Report" and opens the resulting PDF with the shell when a path
        /// comes back.
        /// </summary>
        public static void ExportToPDF(object data)
        {
            // OnExportToPDF removes the last four characters of the path to name its temporary XPS
            // file, so this value also decides that file's name.
            string fullpath = _galdalinDataGridExports.OnExportToPDF(data, "Report");      
            if (!string.IsNullOrEmpty(fullpath))
            {
                _galdalinDataGridExports.StartProcess(fullpath);
            }
        }

        /// <summary>
        /// Writes the PDF to the given path without opening it; the returned path is discarded, so
        /// failures are visible only through any message shown by the helpers.
        /// </summary>
        public static void ExportToPDF(object data, string path)
        {
            _galdalinDataGridExports.OnExportToPDF(data, path);
        }

        /// <summary>
        /// Asks the user for a file name and format, writes the grid in that format, and then
        /// offers to open the result.
        /// </summary>
        public static void ExportToExcel(object data)
        {
            string fullpath = string.Empty;
            // The order of the filter entries fixes the FilterIndex values tested below: 1 is
            // Excel, 2 is PDF and 3 is XPS.
            var dialog = new SaveFileDialog
            {
                Filter = "Microsoft Office Excel Workbook(.xls)|*.xls|PDF Document(.pdf)|*.pdf|XPS Document(.xps)|*.xps",
                FileName = "Default"
            };
            // ShowDialog returns a nullable bool, so a cancelled or closed dialog (false or null)
            // skips every export.
            var result = dialog.ShowDialog();
            if ((result == true))
            {
                // FilterIndex is one-based; the three index checks are independent ifs, and only
                // the selected index matches.
                if (dialog.FilterIndex == 1)
                {
                    fullpath = _galdalinDataGridExports.OnExportToExcel(data, dialog.FileName);
                    if (!string.IsNullOrEmpty(fullpath))
                    {
                        if (GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom315,
                            CommonUIStrings.Export,
                            GALDALINMessageBoxButtons.YesNo, GALDALINMessageBoxImage.Question).resultType ==
                            GALDALINMessageBoxResult.Yes)
                        {
                            _galdalinDataGridExports.StartProcess(fullpath);
                        }
                    }
                }
                // The PDF branch uses OnExportToPDF, which also produces and deletes an
                // intermediate XPS file next to the chosen path.
                if (dialog.FilterIndex == 2)
                {
                    fullpath = _galdalinDataGridExports.OnExportToPDF(data, dialog.FileName);
                    if (!string.IsNullOrEmpty(fullpath))
                    {
                        if (GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom315,
                            CommonUIStrings.Export,
                            GALDALINMessageBoxButtons.YesNo, GALDALINMessageBoxImage.Question).resultType ==
                            GALDALINMessageBoxResult.Yes)
                        {
                            _galdalinDataGridExports.StartProcess(fullpath);
                        }
                    }
                }
                // XPS output is opened in Internet Explorer rather than through the shell
                // association used by the other two formats.
                if (dialog.FilterIndex == 3)
                {
                    fullpath = _galdalinDataGridExports.OnExportToXPS(data, dialog.FileName);
                    if (!string.IsNullOrEmpty(fullpath))
                    {
                        if (GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom315,
                            CommonUIStrings.Export,
                            GALDALINMessageBoxButtons.YesNo, GALDALINMessageBoxImage.Question).resultType ==
                            GALDALINMessageBoxResult.Yes)
                        {
                            _galdalinDataGridExports.StartProcesswithIE(fullpath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Excel file without prompting or opening it; an empty path makes
        /// OnExportToExcel pick a unique "Report" name under the local application data folder.
        /// </summary>
        public static void ExportToExcel(object data, string path)
        {
            _galdalinDataGridExports.OnExportToExcel(data, path);
        }

        /// <summary>
        /// Passes an empty path and opens the result in Internet Explorer only when OnExportToXPS
        /// returns a non-empty path.
        /// </summary>
        public static void ExportToXPS(object data)
        {
            string fullpath = _galdalinDataGridExports.OnExportToXPS(data, "");
            if (!string.IsNullOrEmpty(fullpath))
            {
                _galdalinDataGridExports.StartProcesswithIE(fullpath);
            }
        }

        /// <summary>
        /// Unlike the overload above, this one opens the written XPS file through its shell
        /// association and not in Internet Explorer.
        /// </summary>
        public static void ExportToXPS(object data, string path)
        {
            string fullpath = _galdalinDataGridExports.OnExportToXPS(data, path);
            if (!string.IsNullOrEmpty(fullpath))
            {
                _galdalinDataGridExports.StartProcess(fullpath);
            }
        }

        #endregion

        #region "Print"

        /// <summary>
        /// Static event, so each subscriber stays attached across every later Print call and
        /// receives the grid and the ReportSettings before printing.
        /// </summary>
        public static event PrintHandler OnBeforePrint;

        /// <summary>
        ///   This method creates a report consisting of a single embedded visual report section and calls the print method of XamReport to print the report.
        /// </summary>
        /// <param name="data">The datagrid whose data has to print.</param>
        /// <param name="showPrintDialog">Indicating whether print dialog needs to be shown or not</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void Print(object data, bool showPrintDialog)
        {
            try
            {
                // Printing proceeds only when at least one printer is installed; otherwise a
                // two-line stop message is shown instead.
                if (IsDefaultPrinterAvailable())
                {
                    var printDataGrid = data as DataPresenterBase;
                    if (printDataGrid != null)
                    {
                        // The margins are left 50, top 50, right 20 and bottom 20; Mosaic
                        // pagination splits columns that do not fit across further pages.
                        var report = new Report
                        {
                            ReportSettings =
                            {
                                Margin = new Thickness(50, 50, 20, 20),
                                HorizontalPaginationMode = HorizontalPaginationMode.Mosaic
                            }
                        };
                        // Handlers run after the default margins and pagination are set, so any
                        // changes they make to ReportSettings override those defaults for this
                        // print.
                        if (OnBeforePrint != null)
                        {
                            OnBeforePrint(data, report.ReportSettings);
                        }
                        // The grid's report view is replaced with a tabular view that ignores
                        // which records are expanded; the grid keeps this view after printing.
                        var tabView = new TabularReportView {ExcludeExpandedState = true};

                        report.Sections.Add(new EmbeddedVisualReportSection(printDataGrid));
                        printDataGrid.ReportView = tabView;
                        // The grid may be hosted in a window that is not the application's main window,
                        // so the hosting window is made the main window before printing.
                        var window = Utility.GetParetntWindow(printDataGrid)as Window;
                        if (window != null)
                        {
                            if (!window.Equals(Application.Current.MainWindow))
                            {
                                Application.Current.MainWindow = window;                            
                            }
                        }
                        // Print is called only after the section, report view and main window are
                        // set up, because the report renders the grid as it stands at that moment.
                        report.Print(showPrintDialog, true, printDataGrid);
                        // Focus is returned to the grid once the print call has finished.
                        printDataGrid.Focus();
                    }
                }
                else
                {
                    // The first line of the message is blue and ends in a newline, so the action
                    // text below it starts on its own line.
                    var inlines = new List<Inline>();
                    var line1 = new Run(CommonMessages.GaldalinCommon080_Main + "\n");
                    line1.Foreground = Brushes.Blue;
                    var line2 = new Run(CommonMessages.GaldalinCommon080_Action);

                    inlines.Add(line1);
                    inlines.Add(line2);
                    GALDALINMessageBoxN.Show(inlines, CommonUIStrings.Print, GALDALINMessageBoxButtons.Close,
                        GALDALINMessageBoxImage.Stop);
                }
            }
            catch (Exception exception)
            {
                // The same two-line message is built for both recognised failures, and it is shown
                // only when the exception text equals one of the two resource strings checked
                // below; any other exception ends here with no message.
                var inlines = new List<Inline>();
                var line1 = new Run(CommonMessages.GaldalinCommonControl102);
                line1.Foreground = Brushes.Blue;
                var line2 = new Run(CommonMessages.GaldalinCommonControl101);
                inlines.Add(line1);
                inlines.Add(line2);

                if (exception.Message == CommonMessages.GaldalinCustom318)
                {
                    GALDALINMessageBoxN.Show(inlines,
                        CommonUIStrings.Print,
                        GALDALINMessageBoxButtons.Close, GALDALINMessageBoxImage.Stop);
                }
                if (exception.Message == CommonMessages.GaldalinCustom320)
                {
                    GALDALINMessageBoxN.Show(inlines,
                        CommonUIStrings.Print,
                        GALDALINMessageBoxButtons.Close, GALDALINMessageBoxImage.Stop);
                }
            }
        }

        /// <summary>
        ///   This method displays the print preview by using the PrintPreview control.
        /// </summary>
        /// <param name="data">The datagrid whose data has to be previewed.</param>
        /// <param name="title">The title of the preview window.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void OnPrintPreview(object data, string title)
        {
            try
            {
                // The window and preview control are created before the type check, but the window
                // is shown only when data is a DataPresenterBase.
                var localWindow = new Window();
                var localPreview = new XamReportPreview();

                var localReport = new Report();
                // Same margins as Print, but no pagination mode is set and no OnBeforePrint
                // handlers are raised for a preview.
                localReport.ReportSettings.Margin = new Thickness(50, 50, 20, 20);
                var tabView = new TabularReportView {ExcludeExpandedState = true};

                var localGrid = data as DataPresenterBase;
                if (localGrid != null)
                {
                    localReport.Sections.Add(new EmbeddedVisualReportSection(localGrid));
                    localGrid.ReportView = tabView;
                    // The preview is generated before the window is set up, so a report failure is
                    // caught below before any window appears.
                    localPreview.GeneratePreview(localReport, false, true);

                    localPreview.HorizontalAlignment = HorizontalAlignment.Stretch;
                    localPreview.VerticalAlignment = VerticalAlignment.Stretch;

                    localWindow.Content = localPreview;
                    if (title != null)
                    {
                        localWindow.Title = title;
                    }

                    // Owning the preview by the grid's window lets CenterOwner place it over that
                    // window; if no Window is found, Owner is null.
                    localWindow.Owner = Utility.GetParetntWindow(localGrid) as Window;
                    localWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // The icon comes from an application resource, addressed by a pack URI built
                    // from the branding image path.
                    localWindow.Icon = Utility.GetIcon("pack://application:,,," + BrandingMessages.AlphaSmartClientImagePath);
                    // ShowDialog blocks until the preview window is closed.
                    localWindow.ShowDialog();
                }
            }
            catch (Exception exception)
            {
                if (exception.Message == CommonMessages.GaldalinCustom318)
                {
                    GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom321, "",
                        GALDALINMessageBoxButtons.OK,
                        GALDALINMessageBoxImage.Exclamation);
                }

                if (exception.Message == CommonMessages.GaldalinCustom320)
                {
                    GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom321, "",
                        GALDALINMessageBoxButtons.OK,
                        GALDALINMessageBoxImage.Exclamation);
                }
            }
        }

        #endregion

        #region "Email"

        /// <summary>
        /// Uses the given path only as a base file name, writes a unique .xls file in the local
        /// application data folder, and opens a mail dialog with that file attached.
        /// </summary>
        public static void PrepareEmailAndExport(object data, string path)
        {
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // For example, a base name "Orders" becomes "…\Orders.xls", or "…\Orders(1).xls" when
            // the first name is already taken.
            path = _galdalinDataGridExports.GetFileName(documentsPath, path, 0, ".xls");

            string fullpath = _galdalinDataGridExports.OnExportToExcel(data, path);
            if (!string.IsNullOrEmpty(fullpath))
            {
                // The mail dialog is opened only when the Excel export returned a path; on failure
                // the user has already seen the export message.
                _galdalinDataGridExports.StartEmailProcess(fullpath);
            }
        }

        #endregion

        #endregion

        #region Private Method

        /// <summary>
        /// Writes the grid to an .xls file and returns the final path, or an empty string after
        /// showing an error; when data is not a DataPresenterBase, the path is returned as given
        /// and no file is written.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string OnExportToExcel(object data, string path)
        {
            var testDataGrid = data as DataPresenterBase;
            if (testDataGrid != null)
            {
                var exporter = new DataGridExcelExporter();
                try
                {
                    // A missing path is replaced with a unique "Report" name in the local
                    // application data folder.
                    if (string.IsNullOrEmpty(path))
                    {
                        var documentsPath =
                            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                        path = _galdalinDataGridExports.GetFileName(documentsPath, "Report", 0, ".xls");
                    }

                    // The .xls extension is appended whenever the path does not already end in it,
                    // so "C:\out\sales" becomes "C:\out\sales.xls".
                    var tempFileInfo = new FileInfo(path);
                    if (tempFileInfo.Extension != ".xls")
                    {
                        path = path + ".xls";
                    }
                    exporter.Export(testDataGrid, path);
                }
                catch (Exception)
                {
                    GALDALINMessageBoxN.Show(CommonMessages.GaldalinCommon076, CommonUIStrings.Export,
                        GALDALINMessageBoxButtons.OK, GALDALINMessageBoxImage.Information);
                    // Clearing the path signals failure to callers, which then skip opening or
                    // mailing the file.
                    path = string.Empty;
                }
            }
            return path;
        }

        /// <summary>
        /// Writes the grid as an XPS document through a report with the standard margins and a
        /// tabular view, and returns the written path or an empty string.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "TODO: Review suppression.")]
        private string OnExportToXPS(object data, string path)
        {
            try
            {
                var dataGrid = data as DataPresenterBase;
                if (dataGrid != null)
                {
                    var report = new Report
                    {
                        ReportSettings = {Margin = new Thickness(50, 50, 20, 20)}
                    };

                    var tabView = new TabularReportView {ExcludeExpandedState = true};

                    report.Sections.Add(new EmbeddedVisualReportSection(dataGrid));
                    dataGrid.ReportView = tabView;

                    // The .xps extension is appended the same way the Excel export appends .xls.
                    var tempFileInfo = new FileInfo(path);
                    if (tempFileInfo.Extension != ".xps")
                    {
                        path = path + ".xps";
                    }

                    // I/O failures such as a locked or unwritable file show the system's own
                    // message here, while other exceptions reach the outer handler and show the
                    // generic export message.
                    FileStream fileStream = null;
                    try
                    {
                        fileStream = new FileStream(path, FileMode.Create);
                        report.Export(OutputFormat.XPS, fileStream);
                        fileStream.Close();
                    }
                    catch (IOException ex)
                    {
                        GALDALINMessageBoxN.Show(ex.Message, CommonUIStrings.ExportFileCaption, GALDALINMessageBoxButtons.OK,
                            GALDALINMessageBoxImage.Information);
                        path = string.Empty;
                    }
                }
            }
            catch (Exception)
            {
                GALDALINMessageBoxN.Show(CommonMessages.GaldalinCommon076, CommonUIStrings.Export,
                    GALDALINMessageBoxButtons.OK,
                    GALDALINMessageBoxImage.Information);
                path = string.Empty;
            }
            return path;
        }

        /// <summary>
        /// Produces a PDF by way of a temporary XPS file, and returns the PDF path, or null when
        /// conversion fails, or an empty string when the XPS step fails or an exception occurs.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string OnExportToPDF(object data, string path)
        {
            try
            {
                // A null or empty path is returned unchanged and nothing is exported.
                if (!string.IsNullOrEmpty(path))
                {
                    // The last four characters are taken to be an extension and removed; a path
                    // shorter than four characters throws and is caught, which yields an empty
                    // result.
                    var tempFileName = path.Substring(0, path.Length - 4);
                    // The temporary name is the trimmed path plus "1.xps", so "C:\out\sales.pdf"
                    // gives "C:\out\sales1.xps".
                    string tempPath = _galdalinDataGridExports.OnExportToXPS(data, tempFileName + 1 + ".xps");
                    if (!string.IsNullOrEmpty(tempPath))
                    {
                        var pdfFileInfo = new FileInfo(path);
                        // The extension check runs after the trim above, so a path without ".pdf"
                        // loses its last four characters in the temporary name but keeps them in
                        // the PDF name.
                        if (pdfFileInfo.Extension != ".pdf")
                        {
                            path = path + ".pdf";
                        }
                        // Null, unlike the empty string used elsewhere, marks a failed conversion,
                        // and callers that use IsNullOrEmpty treat both the same way.
                        if (!NiXPSHelper.ConvertToPdf(tempPath, path))
                        {
                            path = null;
                        }
                        // The temporary XPS file is deleted whether or not the conversion
                        // succeeded.
                        var fileInfo = new FileInfo(tempPath);
                        if (fileInfo.Exists)
                        {
                            fileInfo.Delete();
                        }
                    }
                    else
                    {
                        path = string.Empty;
                    }
                }
            }
            catch (Exception)
            {
                path = string.Empty;
            }
            return path;
        }

        /// <summary>
        /// Builds basePath\fileName plus extn, recursing with a higher counter until no file by
        /// that name exists. For example, if "Report.xls" and "Report(1).xls" both exist, the
        /// result is "Report(2).xls".
        /// </summary>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion",
            Justification = "TODO: Review suppression.")]
        private string GetFileName(string basePath, string fileName, int counter, string extn)
        {
            string tempFileName = basePath + @"\" + fileName;
            string retFileName = string.Empty;
            // Counter 0 gives the bare name, and each later attempt adds "(n)" before the
            // extension.
            if (counter > 0)
            {
                tempFileName = basePath + @"\" + fileName + "(" + counter + ")";
            }
            if (File.Exists(tempFileName + extn))
            {
                // Each existing file adds one level of recursion, so the depth grows with the
                // number of numbered copies already present.
                retFileName = GetFileName(basePath, fileName, counter = counter + 1, extn);
            }
            else
            {
                retFileName = tempFileName + extn;
            }
            return retFileName;
        }

        /// <summary>
        /// Opens the file with the program the system associates with it, and shows any start or
        /// wait error in a message box rather than throwing.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void StartProcess(string path)
        {
            try
            {
                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo.FileName = path;
                    if (process.Start())
                    {
                        // WaitForInputIdle blocks until the started program is ready for input; it
                        // throws for a process without a graphical interface, which the catch
                        // below handles.
                        process.WaitForInputIdle();
                    }
                }
            }
            catch (Exception exception)
            {
                GALDALINMessageBoxN.Show(exception.Message, CommonUIStrings.ExportFileCaption,
                    GALDALINMessageBoxButtons.OK,
                    GALDALINMessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Starts Internet Explorer maximised with the file path as its argument; start failures
        /// are shown rather than thrown.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void StartProcesswithIE(string path)
        {
            try
            {
                var processInfo = new System.Diagnostics.ProcessStartInfo("IExplore.exe")
                {
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized,
                    Arguments = path
                };
                System.Diagnostics.Process.Start(processInfo);
            }
            catch (Exception exception)
            {
                GALDALINMessageBoxN.Show(exception.Message, CommonUIStrings.ExportFileCaption,
                    GALDALINMessageBoxButtons.OK,
                    GALDALINMessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Opens a mail composition dialog with the given file attached, through the
        /// MapiMailMessage helper.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "TODO: Review suppression.")]
        private void StartEmailProcess(string path)
        {
            var mapiMailMessage = new MapiMailMessage("", "");
            mapiMailMessage.Files.Add(path);
            mapiMailMessage.ShowDialog();
        }

        /// <summary>
        /// Checks only whether any printer is installed, not which one is the default.
        /// </summary>
        private static bool IsDefaultPrinterAvailable()
        {
            if (PrinterSettings.InstalledPrinters.Count > 0)
                return true;
            return false;
        }

        #endregion Private Method      

        #region Delegate Print

        /// <summary>
        /// Signature for OnBeforePrint subscribers: the sender is the object passed to Print, and
        /// reportSettings is the live settings object of the report about to print.
        /// </summary>
        public delegate void PrintHandler(object sender, ReportSettings reportSettings);

        #endregion
    }
}
