/*
 * Converts a Word or Excel file into a workpaper by attaching a customization assembly through
 * ServerDocument and writing workpaper custom document properties through DsoFileWrapper; the file
 * type is chosen only by the last three letters of FileName. Callers set FileName first, then call
 * ConvertToTorreZaWorkpaper, AttachCurrentAssembly or RemoveAssembly, and the two conversion entry
 * points set m_strAssemblyName and m_bIsTorreZaWP as they go. Before converting an Excel file, the
 * code opens the workbook in a hidden Excel instance to turn off shared editing, under a mutex
 * tied to the file name. When a file that already has workpaper properties is customized again,
 * its cached XML data island is copied into fields before the old customization is removed, and
 * written back after the new one is attached. Most failures are logged and returned as ErrorCode
 * values rather than thrown.
 */
namespace Galdalin.TorreZa
{
	using System;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Tools.Applications.Runtime;
	using System.Threading;

	using System.Reflection;
	using System.IO;

	using ExcelInterop = Microsoft.Office.Interop.Excel;
	using Galdalin.TorreZa.DataAccess;
	using Galdalin.TorreZa.Common;
	using Galdalin.CommonLibrary;
	using Galdalin.CommonLibrary.Tracing;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Exposed to COM with a dual interface, so callers outside .NET can create this class and call
	/// FileName, ConvertToTorreZaWorkpaper, AttachCurrentAssembly and RemoveAssembly.
	/// </summary>
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[Guid( "73E11006-6B3F-3B8B-AECF-D1261001CA3C" )]
	public class ConvertToKt
	{
		/// <summary>
		/// Set from IsTorreZaWP at the start of each public entry point and never cleared,
		/// so once true it stays true for the life of the instance.
		/// </summary>
		private bool m_bIsTorreZaWP = false;

		/// <summary>
		/// Values of zero and above are outcomes; negative values are failures. Only Success is
		/// treated as "carry on" by ConvertToTorreZaWorkpaper.
		/// </summary>
		[Guid( "796FB60B-D900-3BD6-9215-D8EBB9CB8D12" )]
		public enum ErrorCode
		{
			Success = 0,
			CustomizedDocument = 1,
			AlreadyTorreZaWP = 2,

			InvalidParameter = -1,
			/// <summary>
			/// Reported by RemoveAssembly for a missing file, and by AttachAssembly when a
			/// FileNotFoundException is caught.
			/// </summary>
			InvalidFilePath = -2,
			/// <summary>
			/// Reported by AttachAssembly for any IOException that is not a FileNotFoundException.
			/// </summary>
			LockViolation = -3,
			InvalidAssemblyVersion = -4,
			COMException = -5,
			UnknownError = -6,
			/// <summary>
			/// Returned only by ConvertToTorreZaWorkpaper, after both attempts to turn off Excel
			/// workbook sharing have failed.
			/// </summary>
			ErrorRemovingSharing = -7
		}

		/// <summary>
		/// Path of the document that every method works on, set only through FileName. Its last
		/// three characters decide Word versus Excel, so a name shorter than three characters makes
		/// Substring throw ArgumentOutOfRangeException. In ConvertToTorreZaWorkpaper that exception
		/// reaches the caller, while AttachCurrentAssembly turns it into UnknownError.
		/// </summary>
		string m_strFileName = String.Empty;
		/// <summary>
		/// Name of the customization assembly, set from the extension before AttachAssembly runs:
		/// "Galdalin.TorreZa.Word" for doc/dot and "Galdalin.TorreZa.Excel" for xls/xlt.
		/// AttachCurrentAssembly compares it with the name already attached to the document.
		/// </summary>
		string m_strAssemblyName = String.Empty;
		string m_strAssemblyVersion = String.Empty;
		/// <summary>
		/// These defaults, m_bIsFirstOpened included, are written as custom document properties by
		/// SetWorkPaperProperties, each paired by position with a property name there. The field
		/// initializers bypass the 255-character check in the matching property setters.
		/// </summary>
		string m_strVersionNumber = "2006.01";
		string m_strWorkpaperType = "Audit Program";
		string m_strWorkpaperDescription = "WP Description";
		string m_strWorkpaperSource = "Audit Watch";
		string m_strIndustryType = "Commercial (Core)";
		string m_strEngagementType = "Audit";
		string m_strTitleHelpHtmlPage = "/KBAMethodology/OVERVIEW OF THE KNOWLEDGE.htm";
		/// <summary>
		/// Written as a boolean value, not as a string like the other defaults.
		/// </summary>
		bool m_bIsFirstOpened = true;

		/// <summary>
		/// Data island XML that PreserveDataIslandData takes from the "SmartToolsWorkpaperXmlData"
		/// cache item before the old customization is removed, and that SavePreservedData writes
		/// back after attaching again. An empty value means nothing was captured, and callers then
		/// skip the restore.
		/// </summary>
		string m_strPreservedXMLData = String.Empty;
		/// <summary>
		/// Data type of that cached item, restored together with the XML; it is also the type used
		/// when SavePreservedData has to add the item.
		/// </summary>
		string m_strPreservedDataType = String.Empty;


		/// <summary>
		/// Must be set before any public method is called, since all of them work on this path;
		/// nothing is checked here, so a bad path only shows up later as a file or COM error.
		/// </summary>
		public string FileName
		{
			get
			{ 
				return m_strFileName; 
			}

			set 
			{ 
				m_strFileName = value; 
			}
		}

		private string AssemblyName
		{
			get 
			{ 
				return m_strAssemblyName; 
			}

			set 
			{ 
				m_strAssemblyName = value;
			}
		}

		private string AssemblyVersion
		{
			get 
			{ 
				return m_strAssemblyVersion; 
			}

			set 
			{ 
				m_strAssemblyVersion = value; 
			}
		}
		
		private string VersionNumber
		{
			get 
			{ 
				return m_strVersionNumber; 
			}

			set
			{
				// Values longer than 255 characters are rejected with ApplicationException, and a
				// null value fails on Length; every string property setter below applies the same
				// rule.
				if(value.Length > 255)
				{
					throw new System.ApplicationException("Parameter length can not be more than 255");
				}

				m_strVersionNumber = value;
			}
		}
		
		private string WorkpaperType
		{
			get 
			{ 
				return m_strWorkpaperType; 
			}

			set
			{
				if(value.Length > 255)
				{
					throw new System.ApplicationException("Parameter length can not be more than 255");
				}

				m_strWorkpaperType = value;
			}
		}

		private string WorkpaperDescription
		{
			get 
			{ 
				return m_strWorkpaperDescription; 
			}

			set
			{
				if(value.Length > 255)
				{
					throw new System.ApplicationException("Parameter length can not be more than 255");
				}

				m_strWorkpaperDescription = value;
			}
		}

		private string WorkpaperSource
		{
			get 
			{ 
				return m_strWorkpaperSource; 
			}

			set
			{
				if(value.Length > 255)
				{
					throw new System.ApplicationException("Parameter length can not be more than 255");
				}

				m_strWorkpaperSource = value;
			}
		}

		private string IndustryType
		{
			get 
			{ 
				return m_strIndustryType; 
			}

			set
			{
				if(value.Length > 255)
				{
					throw new System.ApplicationException("Parameter length can not be more than 255");
				}

				m_strIndustryType = value;
			}
		}
		
		private string EngagementType
		{
			get 
			{ 
				return m_strEngagementType; 
			}

			set
			{
				if(value.Length > 255)
				{
					throw new System.ApplicationException("Parameter length can not be more than 255");
				}

				m_strEngagementType = value;
			}
		}

		private string TitleHelpHtmlPage
		{
			get 
			{ 
				return m_strTitleHelpHtmlPage; 
			}

			set
			{
				if(value.Length > 255)
				{
					throw new System.ApplicationException("Parameter length can not be more than 255");
				}

				m_strTitleHelpHtmlPage = value;
			}
		}
				
        /// <summary>
        /// Remove sharing, if necessary, and close workbook
        /// </summary>
        /// <remarks>
        /// When converting a shared workbook into a TorreZa Workpaper,
        /// we get the error "Could not use 'xxx' file" when we open the workpaper.
        /// The workaround for this problem is to invoke Excel Interop and turn off
        /// sharing and close the workbook.
        /// </remarks>
        private bool RemoveMultiUserEditing(string fileName)
        {
            // The timer is labelled with the file name and wraps the whole method, so it is
            // disposed on every exit, including the rethrow when Excel cannot be created.
            using (FunctionTimer fn = new FunctionTimer(fileName))
            {
                bool bRetVal = false;
                // Missing.Value stands in for each optional COM argument left at Excel's default;
                // the flags are boxed into objects because the interop signatures take object
                // parameters.
                object missing = System.Reflection.Missing.Value;
                object bFalse = false;
                object bTrue = true;
                object oUpdateLinks = bFalse;
                object oReadOnly = bFalse;
                ExcelInterop.Application oExcelApp = null;
                ExcelInterop.Workbook oExcelWB = null;

                using (FunctionTimer et1 = new FunctionTimer("new ExcelInterop.Excel.Application()"))
                {
                    try
                    {
                        // A failure to start Excel is logged and rethrown outside the outer try.
                        // The caller therefore gets the exception rather than false, and no mutex
                        // has been taken yet.
                        oExcelApp = new ExcelInterop.ApplicationClass();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }

                // The instance is kept hidden with alerts off so that no prompt waits for a user
                // while the workbook is opened, saved and closed.
                oExcelApp.Visible = false;
                oExcelApp.DisplayAlerts = false;

                Mutex mutex = null;
                try
                {
                    // The mutex is held across the open, the sharing change and the close, and is
                    // released only in the finally block after all of them.
                    mutex = KtMutexHelper.SetVSTOEventsDisabled(fileName);

                    using (ScopeTimer et2 = new ScopeTimer("Excel Workbooks.Open: " + fileName))
                    {
                        try
                        {
                            // UpdateLinks is passed as false so that opening does not refresh
                            // external links; the other optional arguments are passed as given.
                            oExcelWB = oExcelApp.Workbooks.Open(fileName,
                                                                oUpdateLinks, missing,
                                                                missing, missing, missing, missing,
                                                                missing, missing, missing, missing,
                                                                oReadOnly, missing, missing, missing);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                        // WaitForExcel is called on the workbook after the open and again on both
                        // sides of ExclusiveAccess, before the workbook is used further.
                        Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.WaitForExcel(oExcelWB);
                    }

                    // The current DisplayAlerts value is saved and put back after the sharing
                    // step, so alerts are forced off only while ExclusiveAccess runs.
                    bool bNullDisplayAlerts = oExcelApp.DisplayAlerts;
                    oExcelApp.DisplayAlerts = false;

                    try
                    {
                        // ExclusiveAccess runs only when the workbook is shared; an unshared
                        // workbook goes straight to the close. A failure inside ExclusiveAccess is
                        // only logged, and the close and the true result still follow.
                        if (oExcelWB.MultiUserEditing)
                        {
                            using (ScopeTimer et3 = new ScopeTimer("Found MultiUserEditing is true; setting ExclusiveAccess to false"))
                            {
                                // Turn off sharing conflict resolution
                                try
                                {
                                    Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.WaitForExcel(oExcelWB);
                                    oExcelWB.ExclusiveAccess();
                                    Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.WaitForExcel(oExcelWB);
                                }
                                catch (Exception ex)
                                {
                                    GaldalinTrace.WriteException(ex);
                                }
                            }
                        }
                        oExcelApp.DisplayAlerts = bNullDisplayAlerts;

                        using (ScopeTimer et4 = new ScopeTimer("Excel Workbook.Close: " + fileName))
                        {
                            try
                            {
                                // SaveChanges is true, so closing writes the unshared state back
                                // to the file. The reference is set to null so the catch below
                                // does not try to close the workbook a second time.
                                oExcelWB.Close(bTrue, missing, missing);
                                oExcelWB = null;
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                throw;
                            }
                        }
                        // True is returned only after the close has succeeded; any exception in
                        // this block, a failed close included, leaves bRetVal false.
                        bRetVal = true;
                    }
                    catch (Exception)
                    {
                        // Close the workbook
                        if (oExcelWB != null)
                        {
                            // Reached only when a step after the open has thrown. The workbook is
                            // still closed with saving, and a second failure here is logged but
                            // not rethrown, so the method returns false instead of throwing.
                            try
                            {
                                oExcelWB.Close(bTrue, missing, missing);
                                oExcelWB = null;
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures while taking the mutex or opening the workbook end here; they are
                    // logged and the method returns false, which lets ConvertToTorreZaWorkpaper
                    // retry.
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    if (mutex != null)
                        mutex.ReleaseMutex();

                    // The Excel instance is shut down on every path that got past its creation,
                    // after the mutex has been released.
                    Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.QuitExcelInstance(ref oExcelApp);
                }

                return bRetVal;
            }
        }

		/// <summary>
		/// Convert workbook into TorreZa workpaper
		/// </summary>
		public ErrorCode ConvertToTorreZaWorkpaper(System.Guid guidWorkpaper)
		{
            // Each step runs only while eRetVal is still Success, in this order: detect an
            // existing workpaper, pick the assembly from the extension, unshare Excel files,
            // attach the assembly, write properties for new workpapers, and then, for Word, either
            // restore the preserved data or create the workpaper data XML for guidWorkpaper.
            using (FunctionTimer fn = new FunctionTimer(guidWorkpaper.ToString()))
            {
                // IsTorreZaWP is not wrapped in a try here, so any exception other than
                // property-not-found leaves this method instead of becoming an ErrorCode.
                if (this.IsTorreZaWP())
                {
                    m_bIsTorreZaWP = true;
                }

                ErrorCode eRetVal = ErrorCode.Success;

                // Determine if we are dealing with Word or Excel
                bool bWordDocument = false;
                bool bExcelDocument = false;

                // Get the file extension and determine if it is doc or dot to try Word; otherwise default to xls extensions
                string ext = m_strFileName.Substring(m_strFileName.Length - 3);
                // The comparison ignores case, so "Plan.Doc" and "PLAN.DOC" both select Word. Only
                // the last three characters count: "book.xlsx" gives "lsx", matches neither
                // branch, and skips the unsharing and attach steps.
                if (string.Compare(ext,@"DOC",true)==0 || string.Compare(ext, @"DOT", true)==0)
                {
                    bWordDocument = true;
                    m_strAssemblyName = "Galdalin.TorreZa.Word";
                }
                else if (string.Compare(ext,@"XLS",true)==0 || string.Compare(ext,@"XLT",true)==0)
                {
                    bExcelDocument = true;
                    m_strAssemblyName = "Galdalin.TorreZa.Excel";

                    // If workbook is shared, SetInitializationData throws a lock violation exception, apparently due to VSTO recoding events
                    // when the workbook is opened, which triggers a save (treats as a new document).
                    // To solve this problem, disable VSTO events by setting a mutex that will be seen by the Excel add-in
                    if (!RemoveMultiUserEditing(m_strFileName))
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("*** REPEATING CALL TO RemoveExcelShareWorkBook() ***");
                        // One retry follows a failed unsharing attempt. If it also fails the
                        // result is ErrorRemovingSharing, and every later step is skipped.
                        if (!RemoveMultiUserEditing(m_strFileName))
                        {
                            eRetVal = ConvertToKt.ErrorCode.ErrorRemovingSharing;
                        }
                    }
                }

                if (eRetVal == ErrorCode.Success)
                {
                    // For a file that is neither Word nor Excel, eRetVal stays Success without any
                    // attach, so the property step below still runs for it.
                    if (bWordDocument || bExcelDocument)
                    {
                        eRetVal = this.AttachAssembly();
                    }
                }

                if (eRetVal == ErrorCode.Success)
                {
                    if (!m_bIsTorreZaWP)
                    {
                        // Properties are written only for files that were not already workpapers,
                        // so an existing workpaper keeps its template GUID and its other values.
                        eRetVal = this.SetWorkPaperProperties();
                    }

                    // The only failure SetWorkPaperProperties reports is UnknownError. In that
                    // case the customization just attached is removed again, and whatever
                    // RemoveAssembly returns is ignored.
                    if (eRetVal == ConvertToKt.ErrorCode.UnknownError)
                    {
                        if (bWordDocument || bExcelDocument)
                        {
                            this.RemoveAssembly();
                        }

                        return ConvertToKt.ErrorCode.UnknownError;
                    }

                    if (bWordDocument)
                    {
                        // An existing Word workpaper only needs its data island put back;
                        // AttachAssembly fills m_strPreservedXMLData, if an island was found, when
                        // it removes the old customization.
                        if (m_bIsTorreZaWP)
                        {
                            if (!string.IsNullOrEmpty(m_strPreservedXMLData))
                            {
                                eRetVal = this.SavePreservedData();
                            }
                            return eRetVal;
                        }

                        KtDataAccess oDataAccess;

                        try
                        {
                            oDataAccess = new KtDataAccess();

                            // For a new Word workpaper, the data XML is created for guidWorkpaper.
                            // An empty Guid coming back is reported as UnknownError, and so is any
                            // exception from KtDataAccess.
                            Guid guidRetVar = oDataAccess.CreateWorkpaperDataXML(guidWorkpaper, true, m_strFileName);

                            if (guidRetVar == System.Guid.Empty)
                            {
                                return ErrorCode.UnknownError;
                            }
                            else
                            {
                                return ErrorCode.Success;
                            }
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            return ErrorCode.UnknownError;
                        }
                    }
                    else
                    {
                        // Excel files, and files with other extensions, end here with the result
                        // of the attach and property steps, without any data XML being created.
                        return eRetVal;
                    }
                }
                else
                    return eRetVal;
            }
		}

		public ErrorCode AttachCurrentAssembly()
		{
            // Unlike ConvertToTorreZaWorkpaper, this writes no properties and does not unshare
            // workbooks; it only makes sure the attached assembly matches the name and version of
            // the executing assembly. Everything runs in one try, so any exception ends as
            // UnknownError.
            using (FunctionTimer fn = new FunctionTimer())
            {
                ErrorCode eRetVal = ErrorCode.Success;

                try
                {
                    if (this.IsTorreZaWP())
                    {
                        m_bIsTorreZaWP = true;
                    }

                    // Determine if we are dealing with Word or Excel
                    bool bWordDocument = false;
                    bool bExcelDocument = false;

                    // Get the file extension and determine if it is doc or dot to try Word; otherwise default to xls extensions
                    string ext = m_strFileName.Substring(m_strFileName.Length - 3);
                    if (string.Compare(ext, @"DOC", true) == 0 || string.Compare(ext, @"DOT", true) == 0)
                    {
                        bWordDocument = true;
                        m_strAssemblyName = "Galdalin.TorreZa.Word";
                    }
                    else if (string.Compare(ext, @"XLS", true) == 0 || string.Compare(ext, @"XLT", true) == 0)
                    {
                        bExcelDocument = true;
                        m_strAssemblyName = "Galdalin.TorreZa.Excel";
                    }

                    // Decides whether AttachAssembly runs, and, in the finally block, whether the
                    // original last write time is put back.
                    bool bNeedToAttachCurrentAssembly = false;

                    if (bWordDocument || bExcelDocument)
                    {
                        // The attributes and write time are captured before anything changes so
                        // the finally block can restore them; a missing file throws here and leads
                        // to UnknownError.
                        FileAttributes fa = File.GetAttributes(m_strFileName);
                        DateTime dtOrigLastWriteTime = File.GetLastWriteTime(m_strFileName);

                        try
                        {
                            // If the file is read-only, make it non read-only
                            if ((fa & FileAttributes.ReadOnly) != 0)
                            {
                                // Read-only is cleared so that the customization can be written;
                                // the original attributes, read-only included, are restored in the
                                // finally block.
                                File.SetAttributes(m_strFileName, fa & ~FileAttributes.ReadOnly);
                            }

                            // Get the executing assembly
                            Assembly oAssembly = Assembly.GetExecutingAssembly();
                            AssemblyName oAssemblyName = oAssembly.GetName();

                            // Is there an attached assembly?
                            if (m_bIsTorreZaWP)
                            {
                                ServerDocument srvDoc = new ServerDocument(m_strFileName);

                                // Current attached assembly
                                GaldalinTrace.WriteLine("Current Attached Assembly: " + srvDoc.AppManifest.Dependency.AssemblyIdentity.Name +
                                    " Version: " + srvDoc.AppManifest.Dependency.AssemblyIdentity.Version.ToString());
                                // Needed attached assembly
                                GaldalinTrace.WriteLine("Needed  Attached Assembly: " + m_strAssemblyName +
                                    " Version: " + oAssemblyName.Version.ToString());


                                if (srvDoc.AppManifest.Dependency.AssemblyIdentity.Name != m_strAssemblyName)
                                {
                                    // VSTO assembly name doesn't match current assembly name, so mark for re-attaching
                                    bNeedToAttachCurrentAssembly = true;
                                }
                                else if (srvDoc.AppManifest.Dependency.AssemblyIdentity.Version.ToString() !=
                                    oAssemblyName.Version.ToString())
                                {
                                    // Attached assemblies do not match--mark for re-attaching
                                    bNeedToAttachCurrentAssembly = true;
                                }

                                // The ServerDocument is closed before AttachAssembly opens the
                                // same file again.
                                srvDoc.Close();
                            }
                            else
                            {
                                GaldalinTrace.WriteLine("No Attached Assembly");
                                bNeedToAttachCurrentAssembly = true;
                            }

                            if (bNeedToAttachCurrentAssembly)
                            {
                                // Attach the assembly of the current executing assembly
                                eRetVal = this.AttachAssembly();
                                // Preserved data is written back only when the attach succeeded
                                // and AttachAssembly actually captured an island while removing
                                // the old customization.
                                if (eRetVal == ErrorCode.Success)
                                {
                                    if (!string.IsNullOrEmpty(m_strPreservedXMLData))
                                    {
                                        eRetVal = this.SavePreservedData();
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // When nothing was attached again, any change to the last write time
                            // made during the check is undone, so the file keeps its original
                            // date; a failure here is only logged.
                            if (!bNeedToAttachCurrentAssembly)
                            {
                                try
                                {
                                    if (dtOrigLastWriteTime != File.GetLastWriteTime(m_strFileName))
                                        File.SetLastWriteTime(m_strFileName, dtOrigLastWriteTime);
                                }
                                catch (Exception exIgnore)
                                {
                                    GaldalinTrace.WriteException(exIgnore);
                                }
                            }
                            // Attributes are restored on every path, including after attaching
                            // again, but a failure here is not caught locally and falls through to
                            // the outer catch as UnknownError.
                            if (fa != File.GetAttributes(m_strFileName))
                                File.SetAttributes(m_strFileName, fa);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    eRetVal = ErrorCode.UnknownError;
                }

                return eRetVal;
            }
		}

		/// <summary>
		/// Remove the Attached Assembly
		/// </summary>
		public ErrorCode RemoveAssembly()
		{
            using (FunctionTimer fn = new FunctionTimer())
            {
                // Starts as UnknownError and becomes Success only after RemoveCustomization has
                // returned.
                ErrorCode eRetVal = ErrorCode.UnknownError;

                try
                {
                    // A missing file gives InvalidFilePath without calling ServerDocument; any
                    // exception from RemoveCustomization is logged and returned as UnknownError.
                    if (!File.Exists(m_strFileName))
                    {
                        eRetVal = ErrorCode.InvalidFilePath;
                    }
                    else
                    {
                        ServerDocument.RemoveCustomization(m_strFileName);
                        eRetVal = ErrorCode.Success;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    eRetVal = ErrorCode.UnknownError;
                }

                return eRetVal;
            }
		}

		/// <summary>
		/// Attach the Assembly
		/// </summary>
		private ErrorCode AttachAssembly()
		{
            // Expects m_strAssemblyName to be set by the caller. For a workpaper that is already
            // customized, the data island is saved into fields and the old customization is
            // removed, so this build's assembly can be attached in its place. A customized file
            // that is not a workpaper is left alone and reported as CustomizedDocument.
            using (FunctionTimer fn = new FunctionTimer())
            {
                try
                {
                    // determine if already customized
                    bool bAlreadyCustomized = Microsoft.VisualStudio.Tools.Applications.Runtime.ServerDocument.IsCustomized(m_strFileName);

                    if (m_bIsTorreZaWP)
                    {
                        if (bAlreadyCustomized)
                        {
                            // If the data island cannot be read, the old customization is kept and
                            // UnknownError is returned, so no cached data is lost.
                            if (PreserveDataIslandData() == ErrorCode.Success)
                            {
                                RemoveAssembly();
                                // Cleared whatever RemoveAssembly returned, so the attach below is
                                // always tried once the data has been preserved.
                                bAlreadyCustomized = false;
                            }
                            else
                                return ErrorCode.UnknownError;
                        }
                    }

                    if (!bAlreadyCustomized)
                    {
                        Assembly oCurrentAssembly = Assembly.GetExecutingAssembly();
                        AssemblyName oName = oCurrentAssembly.GetName();
                        // The assembly to attach is found by m_strAssemblyName together with this
                        // assembly's version, public key token and culture. The Word and Excel
                        // assemblies must therefore match this one in all three, or
                        // ReflectionOnlyLoad throws an exception that the catches below map to an
                        // ErrorCode.
                        AssemblyName oVstoAssemblyName = new AssemblyName();
                        oVstoAssemblyName.Name = m_strAssemblyName;
                        oVstoAssemblyName.Version = oName.Version;

                        // Must compare public key tokens
                        oVstoAssemblyName.SetPublicKeyToken(oName.GetPublicKeyToken());
                        oVstoAssemblyName.CultureInfo = oName.CultureInfo;

                        // ReflectionOnlyLoad is used only to resolve the assembly and read its
                        // file Location for AddCustomization; none of its code runs.
                        Assembly oVstoAssembly = Assembly.ReflectionOnlyLoad(oVstoAssemblyName.FullName);

                        // attach the assembly to the document
                        Microsoft.VisualStudio.Tools.Applications.Runtime.ServerDocument.AddCustomization(m_strFileName,
                            oVstoAssembly.Location, null, oName.Version.ToString(), false);
                        return ErrorCode.Success;
                    }
                    else
                        return ErrorCode.CustomizedDocument;
                }
                catch (System.ArgumentNullException ex)
                {
                    // ArgumentNullException is caught before ArgumentException, and
                    // FileNotFoundException before IOException, because each derives from the
                    // later one; putting them in another order would send them to the wrong
                    // ErrorCode.
                    GaldalinTrace.WriteException(ex);

                    return ErrorCode.InvalidParameter;
                }
                catch (FileNotFoundException ex)
                {
                    GaldalinTrace.WriteException(ex);

                    // Document not found
                    return ErrorCode.InvalidFilePath;
                }
                catch (IOException ex)
                {
                    GaldalinTrace.WriteException(ex);

                    // One of the input files might already be open
                    return ErrorCode.LockViolation;
                }
                catch (InvalidOperationException ex)
                {
                    // InvalidOperationException is also reported as CustomizedDocument, the same
                    // code returned without an exception for a customized file that is not a
                    // workpaper.
                    GaldalinTrace.WriteException(ex);

                    return ErrorCode.CustomizedDocument;
                }
                catch (ArgumentException ex)
                {
                    // Any ArgumentException not caught above is reported as
                    // InvalidAssemblyVersion.
                    GaldalinTrace.WriteException(ex);

                    // Invalid version
                    return ErrorCode.InvalidAssemblyVersion;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    GaldalinTrace.WriteException(ex);

                    return ErrorCode.COMException;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    return ErrorCode.UnknownError;
                }
            }
		}

		private ErrorCode SetWorkPaperProperties()
		{
            using (FunctionTimer fn = new FunctionTimer())
            {
                try
                {
                    // The two arrays are parallel: the value at each index belongs to the property
                    // name at the same index, and the loop pairs them by position for all ten
                    // entries. Adding or reordering an entry in one array without the other writes
                    // values to the wrong properties.
                    string[] arrPropertyNames = 
                    {
                        WorkpaperMetaData.CDP_ST_WP_TYPE, WorkpaperMetaData.CDP_WP_DESCRIPTION,
                        WorkpaperMetaData.CDP_ST_INDUSTRY, WorkpaperMetaData.CDP_ST_ENGAGEMENT_TYPE,
                        WorkpaperMetaData.CDP_ST_BUILD_MODE_VERSION, WorkpaperMetaData.CDP_ST_WP_SOURCE,
                        WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID, WorkpaperMetaData.CDP_ST_MODE,
                        WorkpaperMetaData.CDP_ST_IS_FIRST_OPENED, WorkpaperMetaData.CDP_ST_TITLE_HELP_HTML_PAGE
                    };

                    // A new GUID is made on every call, in its braces form and upper case, so each
                    // conversion gets its own template GUID; the mode is the text of
                    // WorkpaperMode.Tools.
                    object[] arrPropertyValues = 
                    {
                        m_strWorkpaperType, m_strWorkpaperDescription,
                        m_strIndustryType, m_strEngagementType,
                        m_strVersionNumber, m_strWorkpaperSource,
                        Guid.NewGuid().ToString("B").ToUpper(),
                        WorkpaperMode.Tools.ToString(), m_bIsFirstOpened,
                        m_strTitleHelpHtmlPage
                    };
                    CustomPropertyValue[] cpvPropertyValues = new CustomPropertyValue[arrPropertyNames.Length];
                    for (int i = 0; i < cpvPropertyValues.Length; i++)
                    {
                        cpvPropertyValues[i] = new CustomPropertyValue();
                        cpvPropertyValues[i].PropertyName = arrPropertyNames[i];
                        cpvPropertyValues[i].PropertyValue = arrPropertyValues[i];
                        cpvPropertyValues[i].IsDirty = true;
                    }
                    DsoFileWrapper dso = new DsoFileWrapper();
                    // Any failure while writing the properties, a missing file included, returns
                    // UnknownError, and ConvertToTorreZaWorkpaper answers that by removing the
                    // customization it just attached.
                    dso.SetCustomDocumentProperties(m_strFileName, ref cpvPropertyValues);
                    return ErrorCode.Success;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return ErrorCode.UnknownError;
                }
            }
		}

        private bool IsTorreZaWP()
        {
            // Returns true only when both "_AssemblyName" and the workpaper-type property are
            // present; an absent property gives false whether it comes back as null or as a COM
            // error.
            try
            {
                DsoFileWrapper dso = new DsoFileWrapper();

                // peek in the document properties to see if this is already a torreza workpaper
                // NOTE: important strings come from document properties and could be changed; ensure
                // to check for these strings on new workpapers
                object objAssemblyName = dso.GetCustomDocumentProperty(m_strFileName, "_AssemblyName");
                if (objAssemblyName == null)
                {
                    return false;
                }

                // PFAR and other non-standard Smart Tools workpapers may not have these documents properties; this
                // check ensures that only standard Smart Tool workpapers come in as true
                object objWPTemplateGuid = dso.GetCustomDocumentProperty(m_strFileName, 
                    WorkpaperMetaData.CDP_ST_WP_TYPE);
                if (objWPTemplateGuid == null)
                {
                    return false;
                }

                return true;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Only this one COM error code is treated as an absent property and answered with
                // false without logging; any other COM error is logged and rethrown.
                if (ex.ErrorCode == unchecked((int)0x80041109))
                {
                    // Property not found
                    return false;
                }
                GaldalinTrace.WriteException(ex);
                throw;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private ErrorCode PreserveDataIslandData()
        {
            // Reads the cached data but never changes it; once opened, the document is closed in
            // the finally block on every path.
            ServerDocument doc = null;
            try
            {
                // A file without a data cache, or with no host items, returns Success with the
                // preserved fields unchanged; SavePreservedData later writes back whatever they
                // already hold, or nothing if they are still empty.
                if (ServerDocument.IsCacheEnabled(m_strFileName))
                {
                    doc = new ServerDocument(m_strFileName);

                    if (doc.CachedData.HostItems.Count > 0)
                    {
                        foreach (CachedDataHostItem hostItem in doc.CachedData.HostItems)
                        {
                            // Host items are searched in order, and the first one holding
                            // "SmartToolsWorkpaperXmlData" ends the search; if that item's Xml is
                            // null, the search stops without storing anything.
                            CachedDataItem cachedDataItem = hostItem.CachedData["SmartToolsWorkpaperXmlData"];
                            if (cachedDataItem != null)
                            {
                                if (cachedDataItem.Xml == null)
                                {
                                    break;
                                }

                                m_strPreservedDataType = cachedDataItem.DataType;
                                m_strPreservedXMLData = cachedDataItem.Xml;

                                break;
                            }
                        }
                    }
                }

                // Success is returned whether or not an island was found; only an exception gives
                // UnknownError, which makes AttachAssembly keep the old customization.
                return ErrorCode.Success;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return ErrorCode.UnknownError;
            }
            finally
            {
                if (doc != null)
                {
                    doc.Close();
                }
            }
        }

        private ErrorCode SavePreservedData()
        {
            ServerDocument doc = null;
            try
            {
                // Nothing is written when the file has no data cache, and Success is still
                // returned.
                if (ServerDocument.IsCacheEnabled(m_strFileName))
                {
                    doc = new ServerDocument(m_strFileName);

                    // Only the first host item receives the data, because the loop breaks after
                    // one pass. A missing item is added with the preserved type, and the type is
                    // set again either way. With no host items nothing is written, but Save still
                    // runs.
                    foreach (CachedDataHostItem hostItem in doc.CachedData.HostItems)
                    {
                        CachedDataItem cachedDataItem = hostItem.CachedData["SmartToolsWorkpaperXmlData"];
                        if (cachedDataItem == null)
                        {
                            cachedDataItem = hostItem.CachedData.Add("SmartToolsWorkpaperXmlData", m_strPreservedDataType);
                        }

                        cachedDataItem.DataType = m_strPreservedDataType;
                        cachedDataItem.Xml = m_strPreservedXMLData;

                        break;
                    }

                    // save the XML in the precached data
                    doc.Save();
                }

                return ErrorCode.Success;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as UnknownError, and both
                // ConvertToTorreZaWorkpaper and AttachCurrentAssembly pass this code straight back
                // to their callers.
                GaldalinTrace.WriteException(ex);
                return ErrorCode.UnknownError;
            }
            finally
            {
                if (doc != null)
                {
                    doc.Close();
                }
            }
        }

	}
}
