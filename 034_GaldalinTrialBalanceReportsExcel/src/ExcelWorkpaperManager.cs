/*
 * Builds Excel workpapers from report definition XML and parameter XML by feeding a data source
 * into ReportEngine and handing the output XML to OpenXMLRender, which writes the .xlsx and stores
 * the output as a custom XML part. Every build path runs in the same order: parse XML,
 * SetVersionInfo, SetReportParameters, LoadDataSets, BuildReport, Reset, then render. Other
 * methods read the stored compressed instance XML back into an XElement. Excel COM automation is
 * used only to unprotect and reprotect a workbook around the OpenXML edits, in the order
 * CreateApplicationObject, UnProtectWorkBook, ProtectWorkBook, QuitExcel. Each call creates its
 * own engine, renderer and Excel instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO.Compression;
using DocumentFormat.OpenXml.Packaging;
using System.Diagnostics;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Resources;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.TrialBalance.Reports.Engine.Excel;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.UI;
using System.Threading;
using System.Data;

namespace Galdalin.TrialBalance.Reports.ExcelWorkpaperManager
{
    public class ExcelWorkpaperManager
    {
        public static string CustomAssemblyVersion = "CustomAssembly";
        public static string VSTOName = "Galdalin.TrialBalance.Reports.Excel.vsto";
        /// <summary>
        /// Passed as the range argument to ProgressBarManager.CalcPercentInRefresh by the first
        /// CreateWorkpaper overload, together with the fractions 0.7, 0.9 and 1.1.
        /// </summary>
        static double m_ProgressPercentRange = 60;
        /// <summary>
        /// Inside the first CreateWorkpaper overload, the parameter of the same name hides this
        /// static field, so progress updates there go to the caller's bar.
        /// </summary>
        private static ProgressBarManager m_ProgressBar = null;

        #region PROTOTYPE DECLARATION
        /// <summary>
        /// Win32 call that returns the thread id of the window handle and writes the owning process
        /// id to lpdwProcessId; Kill uses it to map a window to a process.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(int hWnd, out int lpdwProcessId);

        /// <summary>
        /// Builds one report and renders it to filePath, reporting progress along the way. Progress
        /// is set to 9, 10 and 30 around the data load, then to computed values after building and
        /// rendering. On success it always returns string.Empty, and any exception propagates to
        /// the caller unchanged.
        /// </summary>
        public static string CreateWorkpaper(string filePath, string reportDefinitionName, string reportDefinitionXML, string reportParams, byte[] arrReportStyle, IDataSource dataSource, ProgressBarManager m_ProgressBar)
        {
            try
            {

                using (FunctionTimer timer = new FunctionTimer("***********************CREATE WORKPAPER START TO END***********************"))
                {
                    // Call the Engine code and create output XML 
                    ReportEngine reportEngineObj = new ReportEngine();

                    // Call the Excel Render and get the metaELEMENT Node
                    OpenXMLRender excelRenderObj = new OpenXMLRender();
                    // After getting the ReportInformation from the build report page we bind it into the XmlElement node
                    XElement elementReportParams = XElement.Parse(reportParams);
                    // The below stream will contain the XmlNode of the report definition and it will be read by the report engine.
                    XElement xmlReportDefinition = XElement.Parse(reportDefinitionXML);

                    // Version info is applied to the parameters before the data source sees them,
                    // so the data load and the build both use the updated element.
                    ParameterHelper.SetVersionInfo(elementReportParams, xmlReportDefinition);

                    using (FunctionTimer itimer = new FunctionTimer($"***********************LOAD DATASET***********************"))
                    {
                        m_ProgressBar.Update(9);

                        Thread.Sleep(1000);

                        // Parameters must be set before LoadDataSets, because the load reads them.
                        dataSource.SetReportParameters(elementReportParams);

                        m_ProgressBar.Update(10);

                        dataSource.LoadDataSets();

                        m_ProgressBar.Update(30);
                    }

                    using (FunctionTimer itimer = new FunctionTimer($"***********************CREATE INSTANCE XML***********************"))
                    {
                        // The final false argument is passed to every build in this class except
                        // InsertSheetInWorkpaper, which uses the four-argument call.
                        reportEngineObj.BuildReport(reportDefinitionName, xmlReportDefinition, elementReportParams, dataSource, false);

                        m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(0.7, m_ProgressPercentRange));

                        GaldalinTrace.WriteLine("Total number of rows processed : " + reportEngineObj.RowCount);
                    }

                    // Both objects are reset before rendering, yet ReportOutputXML is still read
                    // below, so rendering relies on that property surviving Reset.
                    dataSource.Reset();
                    reportEngineObj.Reset();

                    m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(0.9, m_ProgressPercentRange));

                    using (FunctionTimer itimer = new FunctionTimer($"***********************RENDERING TO EXCEL***********************"))
                    {
                        // Render output XML to Excel using openxml
                        excelRenderObj.RenderReport(filePath, arrReportStyle, reportEngineObj.ReportOutputXML, elementReportParams);

                        m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(1.1, m_ProgressPercentRange));

                        // The output XML is embedded as a custom XML part only when
                        // IsOffice2003Version reports false.
                        if (!CommonFunctions.IsOffice2003Version())
                        {
                            OpenXMLRender.AddCustomXML(filePath, reportEngineObj.ReportOutputXML);
                        }

                        // Drops the engine's reference to the output XML once it has been rendered
                        // and embedded.
                        reportEngineObj.ReportOutputXML = null;

                        return string.Empty;
                    }
                }

            }

            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one report for each dictionary entry and renders them all into a single
        /// workpaper. The key is the report definition name and the value is that report's
        /// parameter element. Outputs and parameters go into two lists at the same index, so
        /// RenderWorkpaper can pair them. The method returns the output XML string of the last
        /// entry built; for example, with three entries it is the third entry's output. With an
        /// empty dictionary it returns string.Empty and renders empty lists.
        /// </summary>
        public static string CreateWorkpaper(string filePath, string reportDefinitionXML, Dictionary<string, XElement> reportParams, byte[] arrReportStyle, IDataSource dataSource)
        {
            try
            {
                // Call the Engine code and create output XML 
                string reportXml = string.Empty;

                // Call the Excel Render and get the metaELEMENT Node
                OpenXMLRender excelRenderObj = new OpenXMLRender();

                var listReportOutputXML = new List<XElement>();

                var listReportParams = new List<XElement>();
                // The below stream will contain the XmlNode of the report definition and it will be read by the report engine.
                XElement xmlReportDefinition = XElement.Parse(reportDefinitionXML);

                using (FunctionTimer timer = new FunctionTimer($"Build report...."))
                {
                    // A new ReportEngine is made per entry, while the one dataSource is reused and
                    // reset at the end of each pass, so every report loads its own data sets.
                    foreach (var itemReportParams in reportParams)
                    {
                        // After getting the ReportInformation from the build report page we bind it into the XmlElement node
                        ParameterHelper.SetVersionInfo(itemReportParams.Value, xmlReportDefinition);

                        dataSource.SetReportParameters(itemReportParams.Value);

                        dataSource.LoadDataSets();

                        ReportEngine reportEngineObj = new ReportEngine();

                        reportEngineObj.BuildReport(itemReportParams.Key, xmlReportDefinition, itemReportParams.Value, dataSource, false);

                        // Overwritten on each pass, so only the last entry's XML remains to be
                        // returned.
                        reportXml = reportEngineObj.ReportOutputXML.ToString();

                        listReportOutputXML.Add(reportEngineObj.ReportOutputXML);
                        listReportParams.Add(itemReportParams.Value);

                        reportEngineObj.Reset();
                        dataSource.Reset();
                    }
                }

                using (FunctionTimer timer = new FunctionTimer($"Rendering to excel...."))
                {
                    // Render output XML to Excel using openxml
                    excelRenderObj.RenderWorkpaper(filePath, arrReportStyle, listReportOutputXML, listReportParams);
                }

                return reportXml;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses a hidden Excel instance to unprotect the saved file and, when the running Excel
        /// reports the Office 2003 version, saves the custom XML part into the file. It then
        /// reprotects the workbook and quits Excel. The Excel instance is released only when every
        /// step succeeds.
        /// </summary>
        public static void OpenWorkpaper(string filePath)
        {
            try
            {
                Excel.Application application = CreateApplicationObject();

                UnProtectWorkBook(application, filePath);

                // Unlike the build methods, this check passes the running Excel's version rather
                // than calling IsOffice2003Version with no arguments.
                if (CommonFunctions.IsOffice2003Version(application.Version))
                {
                    OpenXMLRender.SaveCustomXMLPartInFile(filePath);
                }

                ProtectWorkBook(application, filePath);

                QuitExcel(application);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same unprotect, version check, protect and quit sequence as OpenWorkpaper,
        /// but loads the custom XML part from the file instead of saving it, and logs any exception
        /// before rethrowing.
        /// </summary>
        public static void SetCustomXMLPartFromFile(string filePath)
        {
            try
            {
                Excel.Application application = CreateApplicationObject();

                UnProtectWorkBook(application, filePath);

                if (CommonFunctions.IsOffice2003Version(application.Version))
                {
                    OpenXMLRender.SetCustomXMLPartFromFile(filePath);
                }

                ProtectWorkBook(application, filePath);

                QuitExcel(application);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// Adds report sheets to an existing workpaper, or refreshes its stored parameters when the
        /// file carries the "EnhancedReport" custom property. Excel is started only to unprotect
        /// the file and is quit before any OpenXML work, so the file is not held open by Excel
        /// during those edits.
        /// </summary>
        public static void InsertSheetInWorkpaper(string filePath, string reportDefinitionXML, Dictionary<string, XElement> reportParams, byte[] arrReportStyle, IDataSource dataSource)
        {
            try
            {
                // Call the Engine code and create output XML 
                ReportEngine reportEngineObj = null;

                // Call the Excel Render and get the metaELEMENT Node
                OpenXMLRender excelRenderObj = new OpenXMLRender();

                List<XElement> listReportOutputXML = new List<XElement>();

                List<XElement> listReportParams = new List<XElement>();

                // The below stream will contain the XmlNode of the report definition and it will be read by the report engine.
                XElement xmlReportDefinition = XElement.Parse(reportDefinitionXML);

                Excel.Application application = CreateApplicationObject();

                UnProtectWorkBook(application, filePath);

                QuitExcel(application);

                // A null property value selects the build-and-insert path. Any other value,
                // including an empty one, selects the parameter refresh path.
                if (CommonFunctions.GetCustomProperty(filePath, "EnhancedReport") == null)
                {
                    // Runs on the file before any reports are built or inserted.
                    excelRenderObj.PreProcessingForCorruption(filePath);

                    using (FunctionTimer timer = new FunctionTimer($"Build report...."))
                    {
                        foreach (var itemReportParams in reportParams)
                        {
                            // After getting the ReportInformation from the build report page we bind it into the XmlElement node
                            ParameterHelper.SetVersionInfo(itemReportParams.Value, xmlReportDefinition);

                            dataSource.SetReportParameters(itemReportParams.Value);

                            dataSource.LoadDataSets();

                            reportEngineObj = new ReportEngine();

                            // This build omits the final argument that the other build calls pass
                            // as false.
                            reportEngineObj.BuildReport(itemReportParams.Key, xmlReportDefinition, itemReportParams.Value, dataSource);

                            dataSource.Reset();

                            // The index in this list matches the index in listReportParams, which
                            // lets InsertSheetInWorkpaper pair each output with its parameters.
                            listReportOutputXML.Add(reportEngineObj.ReportOutputXML);
                            listReportParams.Add(itemReportParams.Value);

                            reportEngineObj.Reset();
                        }
                    }

                    using (FunctionTimer timer = new FunctionTimer($"Rendering to excel...."))
                    {
                        // Render output XML to Excel using openxml
                        excelRenderObj.InsertSheetInWorkpaper(filePath, arrReportStyle, listReportOutputXML, listReportParams);

                        if (!CommonFunctions.IsOffice2003Version())
                        {
                            // This is the instance overload that takes the whole list, unlike the
                            // static single-element AddCustomXML used by CreateWorkpaper.
                            excelRenderObj.AddCustomXML(filePath, listReportOutputXML);
                        }
                    }
                }
                else
                {
                    // Get all Parameters
                    List<XElement> lstElementRefreshParam = null;
                    // The refresh path does not use reportParams, arrReportStyle or dataSource; it
                    // works only on the parameter XML already stored in the file.
                    OpenXMLRender excelRenderObj2 = new OpenXMLRender();

                    excelRenderObj2.OpenDocument(filePath);
                    lstElementRefreshParam = excelRenderObj2.GetParameterXML();

                    if (lstElementRefreshParam != null && lstElementRefreshParam.Count > 0)
                    {
                        foreach (XElement elementparams in lstElementRefreshParam)
                        {
                            // Each stored parameter element is refreshed against the file before
                            // the whole list is written back by RefreshParameter.
                            ParameterHelper.RefreshTBReportParams(filePath, elementparams);
                        }

                        excelRenderObj2.RefreshParameter(lstElementRefreshParam);
                        // The document is closed with true only after a refresh has happened; with
                        // no stored parameters it is closed with false at 298.
                        excelRenderObj2.CloseDocument(true);
                    }
                    else
                    {
                        excelRenderObj2.CloseDocument(false);
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the report to obtain its output XML, but renders only an empty workpaper from the
        /// parameters and style. The built output reaches the file only as a custom XML part, when
        /// the Office version check allows it. Exceptions are logged and then rethrown.
        /// </summary>
        public static void CreateEmptyWorkpaper(string filePath, string reportDefinitionXML, string reportParam, byte[] arrReportStyle, IDataSource dataSource)
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer("Create Workpaper Start to End"))
                {
                    // Call the Engine code and create output XML 
                    ReportEngine reportEngineObj = new ReportEngine();

                    // Call the Excel Render and get the metaELEMENT Node
                    OpenXMLRender excelRenderObj = new OpenXMLRender();

                    // After getting the ReportInformation from the build report page we bind it into the XmlElement node
                    XElement elementReportParams = XElement.Parse(reportParam);

                    // The below stream will contain the XmlNode of the report definition and it will be read by the report engine.
                    XElement xmlReportDefinition = XElement.Parse(reportDefinitionXML);

                    string reportDefinitionName = string.Empty;

                    // The below code will get the parameter node whose attribute "name" matches the report definition name parameter and then get its value. 
                    reportDefinitionName = elementReportParams.Element("parameters").Elements("parameter").FirstOrDefault(pred => (pred.Attribute("name").Value).IsStringEqual("rptdefnname")).Value;

                    ParameterHelper.SetVersionInfo(elementReportParams, xmlReportDefinition);

                    using (FunctionTimer itimer = new FunctionTimer($"Build report...."))
                    {

                        dataSource.SetReportParameters(elementReportParams);

                        dataSource.LoadDataSets();

                        reportEngineObj.BuildReport(reportDefinitionName, xmlReportDefinition, elementReportParams, dataSource, false);

                        GaldalinTrace.WriteLine("Total number of rows processed : " + reportEngineObj.RowCount);

                        dataSource.Reset();

                        reportEngineObj.Reset();
                    }

                    using (FunctionTimer itimer = new FunctionTimer($"Rendering empty excel...."))
                    {
                        // Render output XML to Excel using openxml
                        excelRenderObj.RenderEmptyWorkpaper(filePath, elementReportParams, arrReportStyle);

                        if (!CommonFunctions.IsOffice2003Version())
                        {
                            OpenXMLRender.AddCustomXML(filePath, reportEngineObj.ReportOutputXML);
                        }

                        reportEngineObj.ReportOutputXML = null;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs the corruption preprocessing on the file only if it exists and its extension
        /// matches ".XLSX" through IsStringEqual. Unlike the other methods, it logs exceptions and
        /// swallows them, so callers never see a failure.
        /// </summary>
        public static void RefreshAndOpenWorkpaper(string wpPath)
        {
            using (FunctionTimer timer = new FunctionTimer(wpPath))
            {
                try
                {
                    if (File.Exists(wpPath) && Path.GetExtension(wpPath).IsStringEqual(".XLSX"))
                    {
                        OpenXMLRender oraTemp = new OpenXMLRender();
                        oraTemp.PreProcessingForCorruption(wpPath);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        /// <summary>
        /// Maps the workpaper path to its notification file name and creates that file empty if it
        /// is not already there. Close and Dispose release the handle at once, so the empty file is
        /// not held open.
        /// </summary>
        private static void CreateNotificationFile(string wpPath)
        {
            try
            {
                wpPath = CommonFunctions.GetNotificationFileName(wpPath);

                if (!File.Exists(wpPath))
                {
                    var fs = File.Create(wpPath);
                    fs.Close();
                    fs.Dispose();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads the compressed instance XML stored in the workpaper at wpPath and returns it as an
        /// XElement. When Configuration.UseLargeStreamFactory is set, it opens the document itself,
        /// reads the custom part named "instanceXML", and disposes the document when the using
        /// block ends. Otherwise it uses the path-based GetCustomXmlPart and the temp-file
        /// decompression helper.
        /// </summary>
        public static XElement LoadInstanceXMLFromXlsxIntoXElement(string wpPath)
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer(wpPath))
                {
                    XElement instanceXML = null;
                    if (Engine.Excel.Configuration.UseLargeStreamFactory)
                    {
                        using (SpreadsheetDocument spDoc = OpenXMLRender.OpenSpreadsheetDocument(wpPath, false))
                        {
                            instanceXML = ExcelCommonFunctions.DecompressAndLoadInstanceXMLintoXElement(Engine.Excel.CustomXmlPartHelper.GetCustomXmlPart(spDoc, "instanceXML"), "instanceXML");
                        }
                    }
                    else
                        instanceXML = ExcelCommonFunctions.DecompressAndLoadInstanceXMLintoTemp(OpenXMLRender.GetCustomXmlPart(wpPath));
                    return instanceXML;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same two loading routes as the path overload, but it works on a document the caller has
        /// already opened. The caller keeps ownership of spDoc, since this method does not dispose
        /// it.
        /// </summary>
        public static XElement LoadInstanceXMLFromXlsxIntoXElement(SpreadsheetDocument spDoc)
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer())
                {
                    XElement instanceXML = null;
                    if (Engine.Excel.Configuration.UseLargeStreamFactory)
                        instanceXML = ExcelCommonFunctions.DecompressAndLoadInstanceXMLintoXElement(Engine.Excel.CustomXmlPartHelper.GetCustomXmlPart(spDoc, "instanceXML"), "instanceXML");
                    else
                        instanceXML = ExcelCommonFunctions.DecompressAndLoadInstanceXMLintoTemp(OpenXMLRender.GetCustomXmlPart(spDoc));
                    return instanceXML;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Creates a new COM instance from the class id, casts it to Excel.Application, and makes
        /// it hidden. Alerts and link-update prompts are turned off so automated opens and closes
        /// do not stop at dialogs. The caller owns the instance and must release it through
        /// QuitExcel.
        /// </summary>
        private static Excel.Application CreateApplicationObject()
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer())
                {
                    Excel.Application application = ((Excel.Application)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new System.Guid("00024500-0000-0000-C000-000000000046"))));

                    application.DisplayAlerts = false;
                    application.AskToUpdateLinks = false;
                    application.Visible = false;

                    GaldalinTrace.WriteLine("Application object created");

                    return application;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Self-contained variant that starts its own Excel instance, unprotects and saves the
        /// file, quits Excel, and releases the workbook and then the application COM objects.
        /// </summary>
        private static void UnProtectWorkBook(string filePath)
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer(filePath))
                {
                    Excel.Application application = ((Excel.Application)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new System.Guid("00024500-0000-0000-C000-000000000046"))));

                    application.DisplayAlerts = false;
                    application.AskToUpdateLinks = false;
                    application.Visible = false;

                    Excel.Workbook workbook = application.Workbooks.Open(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    // Type.Missing supplies no password, so this removes only protection that was
                    // set without one.
                    workbook.Unprotect(Type.Missing);

                    workbook.Close(true, Type.Missing, Type.Missing);

                    application.Quit();

                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(workbook);

                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(application);

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Opens the file in the caller's Excel instance, removes workbook protection, and saves it
        /// on close. Only the workbook COM object is released here; the application stays running
        /// for the next step.
        /// </summary>
        private static void UnProtectWorkBook(Excel.Application application, string filePath)
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer(filePath))
                {
                    Excel.Workbook workbook = application.Workbooks.Open(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    GaldalinTrace.WriteLine("WorkBook Open ");

                    workbook.Unprotect(Type.Missing);

                    // The true argument saves the unprotected state to disk, because the OpenXML
                    // steps that follow work on the file and not on the Excel session.
                    workbook.Close(true, Type.Missing, Type.Missing);

                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(workbook);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reopens the file in the given Excel instance and protects the workbook with every
        /// argument left as Type.Missing, then closes it with a save so the protection is kept on
        /// disk.
        /// </summary>
        private static void ProtectWorkBook(Excel.Application application, string filePath)
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer(filePath))
                {
                    Excel.Workbook workbook = application.Workbooks.Open(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    workbook.Protect(Type.Missing, Type.Missing, Type.Missing);

                    workbook.Close(true, Type.Missing, Type.Missing);

                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(workbook);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Quits the given Excel instance and fully releases its COM object; a null argument does
        /// nothing. Setting the parameter to null affects only the local copy, so the caller's
        /// variable still refers to the released object.
        /// </summary>
        private static void QuitExcel(Excel.Application application)
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer())
                {
                    if (application != null)
                    {
                        // Alerts are turned off again so Quit does not stop on a save prompt.
                        application.DisplayAlerts = false;

                        application.Quit();

                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(application);

                        application = null;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;

            }
        }

        /// <summary>
        /// Helper function to kill a excel process from an hwnd value
        /// </summary>
        /// <param name="hwnd"></param>
        private static void Kill(int hwnd)
        {
            try
            {
                using (FunctionTimer timer = new FunctionTimer())
                {
                    // Stays 0 unless GetWindowThreadProcessId writes an id.
                    int processID = 0;

                    // Call th GetWindowThreadProcessId function to retirieve th processid that is associated with thewindow
                    GetWindowThreadProcessId(hwnd, out processID);

                    Process process = null;

                    try
                    {
                        //Retrieve process information for the processid that was returned
                        //from the GetWindowThreadProcessId call
                        process = Process.GetProcessById(processID);

                        //Make it extra safe and double check that process
                        //tha twe are about to kill is Excel
                        if (process != null && process.ProcessName.ToUpper() == "EXCEL" && !process.HasExited)
                        {
                            // Kill time
                            process.Kill();
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds a report into a temporary workpaper only when its parameters or data have
        /// changed. It returns the new output XML as a string, or an empty string when the grouping
        /// list is missing or nothing changed. On a rebuild, the output is also saved as an XML
        /// file beside filePath before OpenXMLRender writes the temp workpaper together with the
        /// given user customizations.
        /// </summary>
        public static string CreateTempWorkpaper(string filePath, string defName, bool isParameterSame, string reportDefinitionXml, XElement reportProperties, XElement reportDatasetCheckSumXml, Dictionary<string, UserCustomizationInterop> insideReportUserCustomizations, Dictionary<int, List<UserCustomizationInterop>> outsideInteropCellCustomization, Dictionary<int, List<UserCustomizationInterop>> outsideInteropRowCustomization)
        {
            try
            {
                string strBuildinginstanceXmlCount = string.Empty;

                using (FunctionTimer timer = new FunctionTimer())
                {
                    ReportEngineData reportEngineData = new ReportEngineData();

                    IGenerateDelta generateDelta = new Delta.GenerateDelta();

                    // Set Report Params
                    reportEngineData.SetReportParameters(reportProperties);

                    // When the grouping list is missing, the user sees an error box and the method
                    // returns the empty string before loading any data.
                    if (!reportEngineData.IsGroupingListExist())
                    {
                        MessageBox.Show(ResourceHelper.GetString("ERROR_GROUPINGLIST_NOTFOUND"), "Grouping List ID Changed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0x40000);
                        return strBuildinginstanceXmlCount;
                    }

                    reportEngineData.LoadDataSets();

                    // Because of short-circuiting, when isParameterSame is false the checksum
                    // comparison is skipped and the report is always rebuilt. When it is true, the
                    // rebuild happens only if IsDataSame reports that the loaded data differs from
                    // reportDatasetCheckSumXml.
                    if (!isParameterSame || !generateDelta.IsDataSame(reportDatasetCheckSumXml, reportEngineData))
                    {
                        IReportEngine reportEngineObj = new ReportEngine();

                        // Create Definations
                        XElement xmlReportDefinition = XElement.Parse(reportDefinitionXml);
                        ParameterHelper.SetVersionInfo(reportProperties, xmlReportDefinition);

                        using (FunctionTimer itimer = new FunctionTimer($"***********************CREATE INSTANCE XML***********************"))
                        {
                            // Start Report Engine
                            reportEngineObj.BuildReport(defName, xmlReportDefinition, reportProperties, reportEngineData, false);
                        }

                        XElement elementOutputXML = reportEngineObj.GetReportOutputXML();

                        strBuildinginstanceXmlCount = elementOutputXML.ToString();

                        // The file keeps the directory and base name of filePath and takes an
                        // ".XML" extension; for example, Tb1.xlsx in folder Work becomes
                        // Work\Tb1.XML. It is written without indentation.
                        elementOutputXML.Save(Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath)) + ".XML", SaveOptions.DisableFormatting);

                        // The data and engine are reset after the output has been captured in
                        // elementOutputXML, and that captured element is what the temp workpaper
                        // is built from.
                        reportEngineData.Reset();
                        reportEngineObj.Reset();

                        OpenXMLRender openXMLObject = new OpenXMLRender();

                        // Save new output data, metaelement xml, instancexml to the tempwp
                        openXMLObject.CreateTempWorkpaper(filePath, defName, reportProperties, elementOutputXML, insideReportUserCustomizations, outsideInteropCellCustomization, outsideInteropRowCustomization);
                    }
                }

                return strBuildinginstanceXmlCount;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion
    }
}
