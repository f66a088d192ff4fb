/*
 * Drives an Excel ribbon for a VBA-based add-in: it picks the ribbon XML to load, chooses which
 * tab set is shown for the active workbook, decides which buttons are enabled, and forwards combo
 * and button actions to VBA macros. Workbook state is queried through RunMacro, which calls
 * Application.Run only when an Excel application is available and IsEditMode reports false; the
 * no-argument overload also needs m_IsFensatiaLoaded. RefreshRibbonState is the main path:
 * CheckAddinLoaded sets that flag, ReloadDocumentMetaData classifies the workbook into shared
 * flags, and the tab-specific status methods then switch controls off. Errors are caught, written
 * to GaldalinTrace, and turned into null, false or empty results instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using MSO = Microsoft.Office.Core;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Ribbon.Common;
using Galdalin.Ribbon.ExcelAddIn.Helper.Resources;
using Galdalin.Ribbon.ExcelAddIn.Helper;

namespace Galdalin.Ribbon.ExcelAddIn
{
    [ComVisible(true),
    // NOTE: Generate new GUID with Tools, Create GUID
   Guid("41706152-07F9-4DAF-95F0-D9C0C987FACA")]
    public partial class ExcelRibbon : RibbonManager
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ExcelRibbon()
            : base()
        {
            // Missing.Value is kept as the placeholder for omitted COM arguments; the no-argument
            // RunMacro overload fills all thirty Application.Run argument slots with it, and
            // GetMissingValue hands it to callers.
            m_MissingValue = System.Reflection.Missing.Value;

            // The subscription is wrapped so that a failure is traced instead of preventing
            // construction; if it fails, freeze-link clicks no longer update the button through
            // ButtonHandler.
            try
            {
                // ButtonHandler is attached to the base class's button event, but it only acts
                // when the clicked control is the freeze-link button.
                OnButtonEventHandler += new ButtonEventHandler(this.ButtonHandler);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region IRibbonManager Members with Exception Handling Block

        /// <summary>
        /// Refresh Ribbon State for the given Excel worksheet.
        /// </summary>
        /// <param name="workSheet">Excel WorkSheet</param>
        public void RefreshRibbonStateForSheet(Excel.Worksheet workSheet)
        {
            // The using block disposes the timer on every exit, including the early return for
            // conflicted, trashed or published workpapers.
            using (FunctionTimer timer = new FunctionTimer(5u))
            {
                try
                {
                    // Tick marks are loaded before any other check, so this happens even when
                    // workSheet is null or the workbook is not a TB workbook.
                    LoadTickmarksIfNeeded();

                    if (workSheet != null)
                    {
                        string sName = null;
                        // Reading Name through interop can throw, so VBA is asked for the active
                        // sheet name instead. If that macro does not run, RunMacro returns null
                        // and ToString throws; the outer catch traces this and no control is
                        // changed.
                        try
                        {
                            sName = workSheet.Name;
                        }
                        catch
                        {
                            sName = RunMacro("GetActiveWorkSheetName").ToString();
                        }

                        // Only TB workbooks get sheet-dependent states. m_IsTBWorkBook comes from
                        // the last ReloadDocumentMetaData call, so this method relies on that call
                        // having run for the current workbook.
                        if (m_IsTBWorkBook)
                        {
                            // bool.Parse accepts True or False in any letter case. A null or
                            // non-boolean macro result throws here and is traced by the outer
                            // catch, and both enable updates below are skipped.
                            bool bIsWCConflict = bool.Parse(RunMacro("IsWorkpaperContainConflict").ToString());
                            bool bIsWPInTrash = bool.Parse(RunMacro("IsWorkpaperInTrash").ToString());
                            bool bIsPublished = bool.Parse(RunMacro("IsPublishedDocument").ToString());
                            // A conflicted, trashed or published workpaper returns before either
                            // control is touched. Those controls keep the state
                            // SetButtonStatusForTBTAB gave them, which includes its disable-all
                            // for these same three cases.
                            if (bIsWCConflict || bIsWPInTrash || bIsPublished)
                            {
                                return;
                            }
                            // Example: on the fund group summary sheet, the fund subgroup summary
                            // sheet or the REFRESHTRASH sheet, TBFundView is enabled; on the
                            // account group summary sheet or an ordinary sheet it is disabled.
                            if (sName == FUNDGROUPSUMMARYSHEET || sName == FUNDSUBGROUPSUMMARYSHEET || sName == REFRESHTRASH)
                            {
                                this.SetEnabled("TBFundView", true);
                            }
                            else
                            {
                                this.SetEnabled("TBFundView", false);
                            }
                            // Traced: the fund group summary sheet gives TBFundView on and
                            // TBECTBEditMode off, and an ordinary sheet gives TBFundView off and
                            // TBECTBEditMode on. RefreshRibbonState calls this after
                            // SetButtonStatusForTBTAB, so these two settings replace the ones made
                            // there.
                            if (sName == ACCOUNTGROUPSUMMARYSHEET || sName == ACCOUNTSUBGROUPSUMMARYSHEET || sName == FUNDGROUPSUMMARYSHEET || sName == FUNDSUBGROUPSUMMARYSHEET)
                            {
                                this.SetEnabled("TBECTBEditMode", false);
                            }
                            else
                            {
                                this.SetEnabled("TBECTBEditMode", true);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        /// <summary>
        /// Initialize Ribbon Data such as loading Data from an XML document.
        /// </summary>
        /// <param name="pRibbonXMLDocument">the returning xml document object containing the FENSATIA office Ribbon definition.</param>
        /// <param name="pAllTickMarkContainerID">the control ID (as defined in the pRibbonXMLDocument) for the returning drop down list containing all available tick marks.</param>
        /// <param name="pRecentTickMarkContainerID">the control ID (as defined in the pRibbonXMLDocument) for the returning drop down list containing the last 10 tick marks.</param>
        /// <param name="pMacroForShowTickmarkWindow">the method name for invoke the Tickmark Management window in the host application (must contain no parameters)</param>
        /// <param name="pMacroForInsertTickmark">the VBA method call for inserting a tick mark (insert tick mark and update the recently used tick mark list)</param>
        /// <remarks>to be overridden as shown in MOSSRibbon and ExcelRibbon</remarks>
        public override void InitializeRibbonData(ref XmlDocument pRibbonXMLDocument,
            out string pAllTickMarkContainerID,
            out string pRecentTickMarkContainerID,
            out string pMacroForShowTickmarkWindow,
            out string pMacroForInsertTickmark)
        {
            // The macro-name outputs get a value before the try so that every path assigns them.
            // If loading fails they stay empty, while the two container IDs are blanked explicitly
            // in the catch.
            pMacroForShowTickmarkWindow = string.Empty;
            pMacroForInsertTickmark = string.Empty;

            using (FunctionTimer timer = new FunctionTimer())
            {
                // GetRibbonXML returns an empty string when it fails. LoadXml then throws
                // XmlException and control reaches the catch with all four outputs empty.
                try
                {
                    // get the stripped back Ribbon for Excel
                    pRibbonXMLDocument.LoadXml(GetRibbonXML());

                    // These IDs name controls in the loaded ribbon XML, and the two macro names
                    // are the host VBA procedures for the tick mark window and for tick mark
                    // insertion.
                    pAllTickMarkContainerID = "EWFTickMark";
                    pRecentTickMarkContainerID = "EWFBox3"; // Control ID for Recent TickMark;
                    pMacroForShowTickmarkWindow = "Tickmark";
                    pMacroForInsertTickmark = "InsertTickMark";

                    // SetupTickmarkData runs after all four outputs are assigned. If it throws,
                    // the catch blanks the two container IDs, but the macro names keep Tickmark
                    // and InsertTickMark.
                    SetupTickmarkData();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    pAllTickMarkContainerID = string.Empty;
                    pRecentTickMarkContainerID = string.Empty;
                }
            }
        }

        /// <summary>
        /// Retrieves the pointed-to path to the TickMark file.
        /// </summary>
        /// <returns>Path to the TickMark file, or null if there is 
        /// a failure.</returns>
        protected override string GetTickmarkPath()
        {
            // The parameterised RunMacro overload is used with TICKMARKPATH as the key, so the
            // lookup does not depend on m_IsFensatiaLoaded. It still returns null when no Excel
            // application is available or Excel is in edit mode.
            object oTickmarkFile
                = RunMacro("GetAppState", "TICKMARKPATH");
            // It's not ideal to convert the object directly to a string.
            // It could easily be a method call that returns a null.
            return oTickmarkFile?.ToString();
        }

        /// <summary>
        ///  Method name is GetDocumentName
        /// </summary>
        /// <returns>Document Name</returns>
        public override string GetDocumentName()
        {
            // The result is empty when there is no application or active workbook, or when interop
            // throws. Otherwise the full path is trimmed and upper-cased: C:\Data\Book1.xlsx
            // becomes C:\DATA\BOOK1.XLSX.
            string sDocumentName = string.Empty;
            try
            {
                if (this.ThisApplication != null && this.ThisApplication.ActiveWorkbook != null)
                {
                    sDocumentName = this.ThisApplication.ActiveWorkbook.FullName.Trim().ToUpper();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return sDocumentName;
        }

        /// <summary>
        /// Called when the host VBA implementation has unknown data to populate in the two given data lists.
        /// This is called when a new tick mark has been added and we want to update the dropdown list with the most recent used ticks.
        /// </summary>
        /// <param name="ribbonDataList">the Data List for all ribbon data, this isn't a concrete list, it's an interface into the ribbon data, changes made here should be reflected in the ribbon</param>
        /// <param name="tickMarkDataList"> the data list for trick mark data a it is shown in the ribbon drop down box list</param>
        public override void SpecifyUnknownDataInRibbon(ref RibbonDataList ribbonDataList, ref TickMarkList tickMarkDataList)
        {
            // Only the ribbon entries change; tickMarkDataList is left untouched. If setting
            // Visible throws partway through, the entries already processed stay hidden and the
            // rest keep their state.
            try
            {
                // make all controls in the ribbon screen invisible.
                foreach (RibbonData rd in ribbonDataList)
                {
                    rd.Visible = false;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// CheckAddinLoaded
        /// </summary>
        /// <param name="Wb">Excel Workbook Passed through the Event</param>
        public void CheckAddinLoaded(Excel.Workbook Wb)
        {
            try
            {
                // A null workbook or null name counts as not loaded. That also blocks the
                // no-argument RunMacro overload until a later call sets the flag again.
                if (Wb == null || Wb.FullName == null)
                {
                    m_IsFensatiaLoaded = false;
                }
                else
                {
                    // The flag is true for any file except an .xla or .xlam add-in, compared
                    // case-insensitively. Example: Report.xlsx gives .XLSX and true, Tools.XLAM
                    // gives false, and a name with no extension gives an empty extension and true.
                    string ext = System.IO.Path.GetExtension(Wb.FullName);
                    m_IsFensatiaLoaded = (ext.Trim().ToUpper() != ".XLA" && ext.Trim().ToUpper() != ".XLAM");
                }
            }
            catch (System.Exception ex)
            {
                // Any interop error also clears the flag. The finally block still runs after this
                // return and logs the not-loaded line.
                GaldalinTrace.WriteException(ex);
                m_IsFensatiaLoaded = false;
                return;
            }
            finally
            {
                if (!m_IsFensatiaLoaded)
                {
                    GaldalinTrace.WriteLine("**** Excel Addin Not Loaded!!! ****");
                }
            }
        }

        /// <summary>
        /// Returns the Missing.Value stored by the constructor, which Excel interop treats as an
        /// omitted optional argument.
        /// </summary>
        public override object GetMissingValue()
        {
            return m_MissingValue;
        }

        /// <summary>
        /// Method to execute macro inside the host application VBA
        /// </summary>
        /// <param name="macroName">Macro Name</param>
        public override object RunMacro(string macroName)
        {
            using (FunctionTimer timer = new FunctionTimer(5u, macroName))
            {
                try
                {
                    // Three gates must all hold: an Excel application is available, IsEditMode
                    // reports false, and CheckAddinLoaded has set m_IsFensatiaLoaded. Otherwise
                    // the method returns null, and callers cannot tell that apart from a macro
                    // that returned nothing.
                    if (this.ThisApplication != null && !IsEditMode(this.ThisApplication) && m_IsFensatiaLoaded)
                    {
                        // Application.Run takes the macro name plus thirty optional arguments.
                        // Passing Missing.Value in every slot calls the macro with no arguments.
                        return this.ThisApplication.Run(macroName, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue, m_MissingValue);
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Exceptions from the macro itself, or from IsEditMode, end here as null.
                    // Callers that do bool.Parse(result.ToString()) then throw inside their own
                    // try blocks.
                    return null;
                }
            }
        }

        /// <summary>
        /// Method to execute macro inside the host application VBA
        /// </summary>
        /// <param name="macroName">Macro Name</param>
        /// <param name="sourceParameter">old VB COM parameter style, single object value that was cast to a VBA variant (could be an array, class instance or primative) </param>
        public override object RunMacro(string macroName, params object[] sourceParameter)
        {
            using (FunctionTimer timer = new FunctionTimer(5u, macroName))
            {
                try
                {
                    // Thirty slots match the thirty argument positions of Application.Run.
                    // CopyVBAParameter fills them from sourceParameter before the call, and all
                    // thirty are passed by position.
                    object[] myParameter = new object[30];
                    CopyVBAParameter(myParameter, sourceParameter);

                    // Unlike the no-argument overload, this one does not check m_IsFensatiaLoaded, so
                    // parameterised macros still run when the active workbook is an .xla or .xlam.
                    if (this.ThisApplication != null && !IsEditMode(this.ThisApplication))
                    {
                        return this.ThisApplication.Run(macroName, myParameter[0],
                            myParameter[1], myParameter[2], myParameter[3], myParameter[4],
                            myParameter[5], myParameter[6], myParameter[7], myParameter[8],
                            myParameter[9], myParameter[10], myParameter[11], myParameter[12], myParameter[13], myParameter[14],
                            myParameter[15], myParameter[16], myParameter[17], myParameter[18], myParameter[19],
                            myParameter[20], myParameter[21], myParameter[22], myParameter[23], myParameter[24],
                            myParameter[25], myParameter[26], myParameter[27], myParameter[28], myParameter[29]);
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        public override stdole.IPictureDisp GetImageFromResource(string ImageName)
        {
            try
            {
                System.Drawing.Image oImage = null;
                // The name is looked up in the ExcelResource resource set. An unknown name gives
                // null. A resource that is not an Image throws InvalidCastException, which is
                // traced and also gives null.
                oImage = (System.Drawing.Image)ExcelResource.ResourceManager.GetObject(ImageName);
                if (oImage != null)
                {
                    // RibbonImageConvertor turns the managed image into the IPictureDisp form that
                    // ribbon image callbacks return.
                    return RibbonImageConvertor.ConvertImage(oImage);
                }
                else
                {
                    return (stdole.IPictureDisp)null;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public override string GetResourceText(string id)
        {
            // There is no try block here. ResourceManager.GetString returns null for an unknown
            // id, and any other failure reaches the caller.
            return ExcelResource.ResourceManager.GetString(id);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Refresh Ribbon State with Excel specific WorkBook.
        /// Workbook contain ShName at the index 0, with one or more arguments .
        /// </summary>
        /// <param name="Wb">Excel WorkBook</param>
        internal void RefreshRibbonState(Excel.Workbook Wb)
        {
            using (FunctionTimer timer = new FunctionTimer(5u))
            {
                try
                {
                    // Order matters. CheckAddinLoaded sets m_IsFensatiaLoaded, which the
                    // no-argument RunMacro needs. ReloadDocumentMetaData then uses that overload
                    // through IsEngagementActiveWorkBook, so calling it first would classify the
                    // workbook with a stale flag.
                    CheckAddinLoaded(Wb);

                    LoadTickmarksIfNeeded();
                    // This refreshes the workbook-type flags that every branch below reads.
                    ReloadDocumentMetaData(Wb);
                    // For an add-in file or a missing workbook nothing below runs, so the tabs
                    // keep the visibility the previous refresh gave them.
                    if (m_IsFensatiaLoaded)
                    {
                        if (m_IsEngagementWorkBook)
                        {
                            // TB is tested before KC, so a workbook that matches both gets the TB
                            // tabs. The choices are: outside an engagement, only
                            // tabOutsideEngagement; a TB workbook, only tabTB; a KC workbook,
                            // tabEngagement and tabKC; any other engagement workbook, only
                            // tabEngagement.
                            if (m_IsTBWorkBook)
                            {
                                // Show TB TABS
                                this.SetVisible("tabTB", true);
                                this.SetVisible("tabEngagement", false);
                                this.SetVisible("tabOutsideEngagement", false);
                                this.SetVisible("tabKC", false);
                                // The view and group combos are reloaded from VBA for this
                                // workbook before the enable states are set.
                                RefreshTBView(Wb);
                                RefreshTBGroup(Wb);
                                // Every visible element is enabled first. SetButtonStatusForTBTAB
                                // afterwards only switches controls off, so a control stays
                                // enabled unless one of its rules applies.
                                SetEnableStateAllVisibleTabElement(true);
                                // Update TB TABS
                                SetButtonStatusForTBTAB();
                                // ActiveSheet can be a chart sheet. The as cast then gives null,
                                // and RefreshRibbonStateForSheet only loads tick marks.
                                RefreshRibbonStateForSheet(Wb.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet);
                            }
                            else if (m_IsKCWorkBook)
                            {
                                // Show KC and Engagement TABS
                                this.SetVisible("tabTB", false);
                                this.SetVisible("tabEngagement", true);
                                this.SetVisible("tabOutsideEngagement", false);
                                this.SetVisible("tabKC", true);
                                // As in the TB branch, enabling everything first lets the status
                                // methods express their rules purely as disables.
                                SetEnableStateAllVisibleTabElement(true);
                                // Update KC and Engagement TABS
                                SetButtonStatusForEngagementTAB(Wb);
                                SetButtonStatusForKCTAB();
                            }
                            else
                            {
                                // Show Engagement TAB
                                this.SetVisible("tabTB", false);
                                this.SetVisible("tabEngagement", true);
                                this.SetVisible("tabOutsideEngagement", false);
                                this.SetVisible("tabKC", false);
                                SetEnableStateAllVisibleTabElement(true);
                                // Update Engagement TAB
                                SetButtonStatusForEngagementTAB(Wb);
                            }
                        }
                        else
                        {
                            // Show Outside Engagement TAB
                            this.SetVisible("tabTB", false);
                            this.SetVisible("tabEngagement", false);
                            this.SetVisible("tabOutsideEngagement", true);
                            this.SetVisible("tabKC", false);
                            // Update Outside Engagement TAB
                            SetButtonStatusForOutsideEngagementTAB();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Refresh TB GL Views
        /// </summary>
        /// <param name="WorkBook">Workbook</param>
        private void RefreshTBView(object WorkBook)
        {
            try
            {
                // The workbook goes through the parameterised RunMacro overload, so this works
                // even when m_IsFensatiaLoaded is false. Only a string array result repopulates
                // the TBEVView combo; null or any other type leaves the combo as it was.
                object glviews = RunMacro("GetViewRibbon", WorkBook);
                if (glviews != null && glviews is string[])
                {
                    PopulateComboList(glviews as string[], "TBEVView");
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Refresh TB Groups
        /// </summary>
        /// <param name="WorkBook">Workbook</param>
        private void RefreshTBGroup(object WorkBook)
        {
            try
            {
                // This follows the same pattern as RefreshTBView, filling TBEVGroup from
                // GetGroupRibbon.
                object glviews = RunMacro("GetGroupRibbon", WorkBook);
                if (glviews != null && glviews is string[])
                {
                    PopulateComboList(glviews as string[], "TBEVGroup");
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Getting the Country Culture from Registry
        /// </summary>
        /// <returns></returns>
        private string GetRibbonXML()
        {
            try
            {
                string locale = string.Empty;
                string brandId = string.Empty;
                // Without the engagement key, brandId and locale stay empty and the US ribbon is
                // used. BrandID "1" overrides the locale choice. If the WM subkey is missing, the
                // locale stays empty and the US ribbon is used too.
                if (EngagementKey != null)
                {
                    // The string.Empty default is returned when BrandID is absent, so ToString has
                    // a value to work on.
                    brandId = EngagementKey.GetValue("BrandID", string.Empty).ToString();
                    locale = GetWmLocale();
                }
                // Example: BrandID 1 with locale en-AU still returns the CS ribbon. BrandID 2 with
                // locale en-ca becomes EN-CA after trimming and upper-casing and returns the CA
                // ribbon. Locale fr-FR falls through to the US ribbon.
                if (brandId.Trim() == "1")
                {
                    return ExcelResource.CS_Galdalin_Ribbon_ExcelAddIn_Engagement;    
                }
                switch (locale.Trim().ToUpper())
                {
                    case "EN-AU":
                        return ExcelResource.AU_Galdalin_Ribbon_ExcelAddIn_Engagement;
                    case "EN-CA":
                        return ExcelResource.CA_Galdalin_Ribbon_ExcelAddIn_Engagement;
                    default:
                        return ExcelResource.US_Galdalin_Ribbon_ExcelAddIn_Engagement;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // An empty string here makes LoadXml in InitializeRibbonData throw, and that method
            // catches it.
            return string.Empty;
        }

        #endregion

        #region Dynamic Menu Events
        /// <summary>
        /// Show View from Combo Box
        /// </summary>
        /// <param name="parameter">parameter</param>
        public void ShowView(GaldalinExecutorParameter parameter)
        {
            try
            {
                // An empty parameter does nothing. The first item is cast with as; if it is not
                // ComboData, reading Value throws and the exception is traced.
                if (parameter.Count > 0)
                {
                    // The selected combo value goes to VBA through the parameterised overload,
                    // which does not check m_IsFensatiaLoaded.
                    RunMacro("LeftOperationWithSetDirtyFlag1Ribbon", (parameter[0] as ComboData).Value);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Show Group from Combo Box
        /// </summary>
        /// <param name="parameter">parameter</param>
        public void ShowGroup(GaldalinExecutorParameter parameter)
        {
            try
            {
                if (parameter.Count > 0)
                {
                    // This works like ShowView, but sends the group combo value to a different
                    // macro.
                    RunMacro("LeftOperationWithSetDirtyFlag2Ribbon", (parameter[0] as ComboData).Value);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Refresh Trial Balance for Excel Ribbon
        /// </summary>
        /// <param name="parameter">parameter</param>
        public void RefreshTB(GaldalinExecutorParameter parameter)
        {
            try
            {
                // The macro runs first and both combos are reloaded afterwards, so the view and
                // group lists show what the refresh left behind. The reload is skipped when no
                // workbook is active.
                RunMacro("Refresh_OnClick");
                if (this.ThisApplication != null && this.ThisApplication.ActiveWorkbook != null)
                {
                    RefreshTBView(this.ThisApplication.ActiveWorkbook);
                    RefreshTBGroup(this.ThisApplication.ActiveWorkbook);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Update TB Columns
        /// </summary>
        /// <param name="parameter">parameter</param>
        public void TBColumnSetup(GaldalinExecutorParameter parameter)
        {
            try
            {
                // Only the view list is reloaded after column setup; the group combo keeps its
                // entries.
                RunMacro("TB_Col_Setup");
                if (this.ThisApplication != null && this.ThisApplication.ActiveWorkbook != null)
                {
                    RefreshTBView(this.ThisApplication.ActiveWorkbook);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Show GL Consolidate
        /// </summary>
        /// <param name="parameter">parameter</param>
        public void ShowConsolidateTB(GaldalinExecutorParameter parameter)
        {
            try
            {
                // Both combos are reloaded after the import, unless no workbook is active.
                RunMacro("ImportConsolidate");
                if (this.ThisApplication != null && this.ThisApplication.ActiveWorkbook != null)
                {
                    RefreshTBView(this.ThisApplication.ActiveWorkbook);
                    RefreshTBGroup(this.ThisApplication.ActiveWorkbook);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Show Account Grouping of Chart of Accounts
        /// </summary>
        /// <param name="parameter">parameter</param>
        public void ShowAccountGrouping(GaldalinExecutorParameter parameter)
        {
            try
            {
                // Only the group combo is reloaded after the grouping macro.
                RunMacro("COA_Grouping");

                if (this.ThisApplication != null && this.ThisApplication.ActiveWorkbook != null)
                {
                    RefreshTBGroup(this.ThisApplication.ActiveWorkbook);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Internal Process
        /// <summary>
        /// Private procedure that loads the meta data for current work book
        /// </summary>
        public void ReloadDocumentMetaData(Excel.Workbook Wb)
        {
            try
            {
                // Each helper catches its own errors and returns false, so a failure in one does
                // not stop the others. A null Wb makes all three workbook checks return false.
                m_IsTBWorkBook = IsTBWorkBook(Wb);
                m_IsKTWorkBook = IsKTWorkBook(Wb);
                m_IsKCWorkBook = IsKCWorkBook(Wb);
                // This check ignores Wb and asks VBA about the active workbook through the
                // no-argument RunMacro, so it is false whenever m_IsFensatiaLoaded is false.
                m_IsEngagementWorkBook = IsEngagementActiveWorkBook();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Determine if the WorkBook is TB Workbook.
        /// </summary>
        /// <param name="Wb">Work Book</param>
        /// <returns>True if this is TB Workbook</returns>
        private bool IsTBWorkBook(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            try
            {
                // Only names ending in .xls or .xlsx, in any letter case, are inspected. Other
                // extensions such as .xlsm return false without reading any properties.
                if (Wb.FullName.Trim().ToUpper().EndsWith(".XLS") || Wb.FullName.Trim().ToUpper().EndsWith(".XLSX"))
                {
                    foreach (var oProp in Wb.CustomDocumentProperties)
                    {
                        // Example: a property named Workpaper Type with value aotb matches after
                        // trimming and upper-casing, so the workbook is a TB workbook. A property
                        // with a null Value throws here, and the catch returns false.
                        if (oProp.Name.Trim().ToUpper() == "WORKPAPER TYPE" && oProp.Value.ToString().ToUpper().Trim() == "AOTB")
                        {
                            return true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Determine if the WorkBook is KT Workbook.
        /// </summary>
        /// <param name="Wb">Work Book</param>
        /// <returns>True if this is KT Workbook</returns>
        private bool IsKTWorkBook(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            try
            {
                // This clears the stand-alone flag and reports false whatever Wb holds.
                this.m_IsKTStandAloneWorkBook = false;
                return false;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Determine if the WorkBook is KC Workbook.
        /// </summary>
        /// <param name="Wb">Work Book</param>
        /// <returns>True if this is KC Workbook</returns>
        private bool IsKCWorkBook(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            try
            {
                bool bIsFromThisProcess = false;
                int iWorkPaperType = 0; // 1 KC, 2 Normal, 

                // Only .xlsx names can be KC workbooks; .xls and every other extension return
                // false at once.
                if (!Wb.FullName.Trim().ToUpper().EndsWith(".XLSX"))
                {
                    return false;
                }

                // Properties are read in order. The first CDP_IsKCDocument with a non-null value
                // decides the result and returns immediately: true means KC, false means not KC.
                // If no such property exists, the workbook is KC only when a CDP_TitleID property
                // is present.
                foreach (var oProp in Wb.CustomDocumentProperties)
                {
                    if (oProp.Name.Trim().ToUpper() == "CDP_ISKCDOCUMENT" && oProp.Value != null)
                    {
                        // Convert.ToBoolean accepts a boolean, or the text True or False. Any
                        // other text throws FormatException, and the catch returns false.
                        if (Convert.ToBoolean(oProp.Value))
                        {
                            iWorkPaperType = 1;
                        }
                        else
                        {
                            iWorkPaperType = 2;
                        }
                    }
                    if (iWorkPaperType != 0)
                    {
                        return iWorkPaperType == 1;
                    }
                    if (oProp.Name.Trim().ToUpper() == "CDP_TITLEID")
                    {
                        bIsFromThisProcess = true;
                    }
                }
                // Example: CDP_TitleID followed by CDP_IsKCDocument=false sets the title flag
                // first, but the method returns false at the second property. CDP_TitleID on its
                // own returns true.
                if (bIsFromThisProcess && iWorkPaperType == 0)
                {
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Check if the IsEngagement.exe is running.
        /// </summary>
        /// <returns>True if IsEngagement.exe is running.</returns>
        private bool IsEngagementRunning()
        {
            try
            {
                // Matches processes named exactly "GALDALINEngagement", without the .exe suffix.
                System.Diagnostics.Process[] engagementList = System.Diagnostics.Process.GetProcessesByName("GALDALINEngagement");
                bool b = (engagementList.Length != 0);
                GaldalinTrace.WriteLine("IsEngagementRunning=" + b.ToString());
                return b;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Determine if the active WorkBook belongs to an engagement.
        /// </summary>
        /// <returns>True if the active WorkBook belongs to an engagement</returns>
        private bool IsEngagementActiveWorkBook()
        {
            try
            {
                // The query uses the no-argument overload, so a null result, including when
                // RunMacro declines to run, counts as not an engagement workbook. Text other than
                // True or False makes bool.Parse throw; that is traced and also gives false.
                object isValidEngagementWB = RunMacro("HasValidProjWBGuild");
                if (isValidEngagementWB != null)
                {
                    return bool.Parse(isValidEngagementWB.ToString());
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        ///  Ribbon Button Handler
        /// </summary>
        private void ButtonHandler(RibbonData ribbonData, MSO.IRibbonControl rControl, RibbonManager ribbonManager)
        {
            try
            {
                // The clicked control is matched against the freeze-link entry by ID, trimmed and
                // compared case-insensitively, so ELFreezeTBLink matches ELFREEZETBLINK. Clicks on
                // other buttons change nothing. A null ribbonData throws here and is traced.
                RibbonData freezeCell = this.GetRibbonData("ELFREEZETBLINK");
                if (freezeCell != null &&
                    ribbonData.ControlID.Trim().ToUpper() == freezeCell.ControlID.Trim().ToUpper())
                {
                    // The frozen state is read from VBA when the event arrives. The same value
                    // drives both the button's appearance and the enable states, so the two stay
                    // in step.
                    bool isWPFrozen = bool.Parse(RunMacro("IsWorkPaperFrozen").ToString());

                    HandleFreezeUnFreeze(ribbonData, isWPFrozen);
                    SetButtonStatusForFreezeUnFreeze(isWPFrozen);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Set button status for both freeze and un freeze. 
        /// </summary>
        /// <param name="bIsWPFrozen"></param>
        private void SetButtonStatusForFreezeUnFreeze(bool bIsWPFrozen)
        {
            try
            {
                // Evaluate whether user has license rights to freeze tb links
                bool isRestrictedFreezeRightsExist = false;
                // Both rights are parsed before any control changes. A null or non-boolean macro
                // result throws and leaves every control as it was.
                bool isRestrictedUnFreezeRightsExist = false;
                isRestrictedFreezeRightsExist = bool.Parse(RunMacro("IsRestrictedRightFreeze").ToString());
                isRestrictedUnFreezeRightsExist = bool.Parse(RunMacro("IsRestrictedRightUnFreeze").ToString());

                // The six link and refresh controls follow the frozen state: off when frozen, on
                // when not.
                if (bIsWPFrozen)
                {
                    this.SetEnabled("ELPasteTBLink", false);
                    this.SetEnabled("ELInsertTBLink", false);
                    this.SetEnabled("ELReplaceTBLinkName", false);
                    this.SetEnabled("ELMenuNameFunctions", false);
                    this.SetEnabled("ELMenuDateFunctions", false);
                    this.SetEnabled("EGRefresh", false);
                    // ELFreezeTBLink is only ever switched off here. Example: frozen with
                    // restricted unfreeze rights disables it, and unfrozen with restricted freeze
                    // rights disables it. In the other cases it keeps its previous enable state.
                    if (isRestrictedUnFreezeRightsExist)
                    {
                        this.SetEnabled("ELFreezeTBLink", false);
                    }
                }
                else
                {
                    this.SetEnabled("ELPasteTBLink", true);
                    this.SetEnabled("ELInsertTBLink", true);
                    this.SetEnabled("ELReplaceTBLinkName", true);
                    this.SetEnabled("ELMenuNameFunctions", true);
                    this.SetEnabled("ELMenuDateFunctions", true);
                    this.SetEnabled("EGRefresh", true);
                    if (isRestrictedFreezeRightsExist)
                    {
                        this.SetEnabled("ELFreezeTBLink", false);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Handling the freeze tb link and un freeze tb link
        /// </summary>
        /// <param name="ribbonData">RibbonData</param>
        /// <param name="bIsWPFrozen">Is this frozen</param>
        private void HandleFreezeUnFreeze(RibbonData ribbonData, bool bIsWPFrozen)
        {
            try
            {
                // A null entry, for example when GetRibbonData finds no freeze-link control,
                // leaves the ribbon untouched.
                if (ribbonData == null)
                {
                    return;
                }

                // The button toggles. A frozen workpaper shows Unfreeze TB Links and routes to
                // UnFreezeLinkOnClick; an unfrozen one shows Freeze TB Links and routes to
                // FreezeLinkOnClick.
                ribbonData.Label = bIsWPFrozen ? "Unfreeze TB Links" : "Freeze TB Links";
                ribbonData.MethodName = bIsWPFrozen ? @"{UnFreezeLinkOnClick}" : @"{FreezeLinkOnClick}";
                // IsCorpSystem decides which set of super tip resources is used; the screen tip
                // and the image do not depend on it.
                if (this.IsCorpSystem(this.EngagementKey))
                {
                    ribbonData.SuperTip = bIsWPFrozen ? ExcelResource.CsUnFreezeSuperTip : ExcelResource.CsFreezeLinkSuperTip;
                }
                else
                {
                    ribbonData.SuperTip = bIsWPFrozen ? ExcelResource.UnFreezeSuperTip : ExcelResource.FreezeLinkSuperTip;
                }
                ribbonData.ScreenTip = bIsWPFrozen ? ExcelResource.UnFreezeLinkScreenTip : ExcelResource.FreezeLinkScreenTip;
                ribbonData.Image = bIsWPFrozen ? this.GetImageFromResource("Unfreeze_link") : this.GetImageFromResource("Freeze_links");
                // InvalidateControl is called last, after every property is set, so the ribbon
                // picks up the new label, tips and image together.
                this.InvalidateControl(ribbonData.ControlID);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get Button Status For TBTAB
        /// </summary>
        private void SetButtonStatusForTBTAB()
        {
            try
            {
                // All eight values are read and parsed before any control changes, so one failing
                // macro aborts the whole method with nothing changed. The rules below only disable
                // controls and rely on RefreshRibbonState having enabled everything visible first.
                bool isCurrentEditor = bool.Parse(RunMacro("IsCurrentEditor").ToString());
                bool isBinderFinalized = bool.Parse(RunMacro("IsBinderFinalized").ToString());
                bool bIsWCConflict = bool.Parse(RunMacro("IsWorkpaperContainConflict").ToString());
                bool bIsWPInTrash = bool.Parse(RunMacro("IsWorkpaperInTrash").ToString());
                bool bIsPublished = bool.Parse(RunMacro("IsPublishedDocument").ToString());
                bool isConsolidateTbInBinder = bool.Parse(RunMacro("IsConsolidateTbInBinder").ToString());
                bool isWUTbInBinder = bool.Parse(RunMacro("IsWUTbInBinder").ToString());
                int type = int.Parse(RunMacro("GetWorkBookType").ToString());
                // The rules are independent and can overlap; a control disabled by any one of them
                // stays disabled. Example: a non-editor in a finalized binder loses
                // TBECPasteTBImport through both rules.
                if (!isCurrentEditor)
                {
                    this.SetEnabled("TBECPasteTBImport", false);
                    this.SetEnabled("TBECImportEngagementTB", false);
                    this.SetEnabled("TBECImportConversionWizard", false);
                    this.SetEnabled("TBEWFInsertWPReference", false);
                }
                if (isBinderFinalized)
                {
                    this.SetEnabled("TBEJEAddJournalEntry", false);
                    this.SetEnabled("TBECTBEditMode", false);
                    this.SetEnabled("TBELCopyTBLink", false);
                    this.SetEnabled("TBECPasteTBImport", false);
                    this.SetEnabled("TBECImportEngagementTB", false);
                    this.SetEnabled("TBSourceTBChanges", false);
                    this.SetEnabled("TBECImportConversionWizard", false);
                    this.SetEnabled("TBERCreate", false);
                    this.SetEnabled("TBEWFCreateWPNote", false);
                    this.SetEnabled("TBEWFInsertWPReference", false);
                    this.SetEnabled("TBEWFOpenWPReference", false);
                }

                if (!isWUTbInBinder)
                {
                    this.SetEnabled("TBERWriteUpReports", false);
                }

                if (!isConsolidateTbInBinder)
                {
                    this.SetEnabled("TBERConsolidateReports", false);
                }

                // Workbook type 6 disables only the engagement TB import.
                if (type == 6)
                {
                    this.SetEnabled("TBECImportEngagementTB", false);
                }

                if (type != 8) // Writeup
                { 
                    this.SetEnabled("TBERWUCurrentReport", false);
                    this.SetEnabled("TBERWUGLYTDReport", false);
                }

                // A conflicted, trashed or published workpaper ends with every visible element
                // disabled, which overrides all the earlier rules.
                if (bIsWCConflict || bIsWPInTrash || bIsPublished)
                {
                    this.SetEnableStateAllVisibleTabElement(false);
                }

            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get Button Status for Engagement Tab
        /// </summary>
        private void SetButtonStatusForEngagementTAB(Excel._Workbook workbook)
        {
            try
            {
                // Fourteen macro results and the file-format check are gathered before any control
                // changes. One null or unparsable result throws and is traced, and the method
                // exits with no controls changed and without syncing the freeze button.
                bool isCurrentEditor = bool.Parse(RunMacro("IsCurrentEditor").ToString());
                bool isFrozen = bool.Parse(RunMacro("IsWorkPaperFrozen").ToString());
                bool isBinderFinalized = bool.Parse(RunMacro("IsBinderFinalized").ToString());
                bool isWorkpaperLock = bool.Parse(RunMacro("IsWorkpaperLock").ToString());
                bool isTbInBinder = bool.Parse(RunMacro("IsTbInBinder").ToString());
                bool bIsWCConflict = bool.Parse(RunMacro("IsWorkpaperContainConflict").ToString());
                bool isRestrictedFreezeRightsExist = bool.Parse(RunMacro("IsRestrictedRightfreeze").ToString());
                bool isRestrictedUnFreezeRightsExist = bool.Parse(RunMacro("IsRestrictedRightUnFreeze").ToString());
                bool bIsWPInTrash = bool.Parse(RunMacro("IsWorkpaperInTrash").ToString());
                bool bIsPublished = bool.Parse(RunMacro("IsPublishedDocument").ToString());
                bool hasFensatiaLicense = bool.Parse(RunMacro("HasFensatiaLicense").ToString());
                bool isConsolidateTbInBinder = bool.Parse(RunMacro("IsConsolidateTbInBinder").ToString());
                bool isWUTbInBinder = bool.Parse(RunMacro("IsWUTbInBinder").ToString());
                int workpaperType = int.Parse(RunMacro("GetWorkBookType").ToString());
                bool isExcelWorkboookOpenXML = FileExtensionHelper.IsExcelOpenXml(workbook.FullName);
                // Report types are exempt from the rules that disable EGProperties. Example: a TB
                // report whose workbook has no TB in the binder keeps EGProperties enabled, while
                // a normal workpaper in the same state loses it.
                bool isReport = IsReport(workpaperType);
                
                // As on the TB tab, each rule here only disables controls; RefreshRibbonState
                // enables everything visible before calling this method.
                if (bIsWCConflict || bIsWPInTrash || !isTbInBinder)
                {
                    this.SetEnabled("ELDrillDownTBLink", false);
                }
                
                if (!isTbInBinder)
                {
                    if (!isReport)
                    {
                        this.SetEnabled("EGProperties", false);
                    }
                    this.SetEnabled("EJEWUJournalSummary", false);
                    this.SetEnabled("ETBConsolidateReports", false);
                    this.SetEnabled("ETBWriteUpReports", false);
                    this.SetEnabled("ETBSetup", false);
                }

                // The frozen branch disables the same six controls as
                // SetButtonStatusForFreezeUnFreeze. The unfrozen branch only touches
                // ELFreezeTBLink and relies on the earlier blanket enable for the rest.
                if (isFrozen)
                {
                    this.SetEnabled("ELPasteTBLink", false);
                    this.SetEnabled("ELInsertTBLink", false);
                    this.SetEnabled("ELReplaceTBLinkName", false);
                    this.SetEnabled("ELMenuNameFunctions", false);
                    this.SetEnabled("ELMenuDateFunctions", false);
                    this.SetEnabled("EGRefresh", false);

                    if (isRestrictedUnFreezeRightsExist)
                    {
                        this.SetEnabled("ELFreezeTBLink", false);
                    }
                }
                else
                {
                    if (isRestrictedFreezeRightsExist)
                    {
                        this.SetEnabled("ELFreezeTBLink", false);
                    }
                }

                // Later rules can only add to the set of disabled controls. ELFreezeTBLink
                // therefore ends up disabled if any of the rights, editor, finalized, lock or
                // published checks applies.
                if (!isCurrentEditor)
                {
                    this.SetEnabled("ELFreezeTBLink", false);

                    if (!isReport)
                    {
                        this.SetEnabled("EGProperties", false);
                    }
                }

                if (isBinderFinalized)
                {
                    this.SetEnabled("ETBCreate", false);
                    this.SetEnabled("ELInsertTBLink", false);
                    this.SetEnabled("ETBImport", false);
                    this.SetEnabled("ETBConversion", false);
                    this.SetEnabled("EJEAddJournalEntry", false);
                    this.SetEnabled("ELMenuNameFunctions", false);
                    this.SetEnabled("EWFInsertWPRef", false);
                    this.SetEnabled("ETBPasteTBImport", false);
                    this.SetEnabled("ELMenuDateFunctions", false);
                    this.SetEnabled("ELReplaceTBLinkName", false);
                    this.SetEnabled("ELFreezeTBLink", false);
                    this.SetEnabled("EWFCreateWPNote", false);
                    this.SetEnabled("EWFTickMark", false);
                    SetRecentTickmarkEnabled(false);
                }

                if (isWorkpaperLock)
                {
                    this.SetEnabled("ELFreezeTBLink", false);
                }

                if (bIsPublished)
                {
                    this.SetEnabled("ELFreezeTBLink", false);
                }

                // Without the license, the listed TB, journal-entry and link controls are
                // disabled; EGProperties again stays enabled for report types.
                if (!hasFensatiaLicense)
                {
                    if (!isReport)
                    {
                        this.SetEnabled("EGProperties", false);
                    }
                    this.SetEnabled("ELQuickLink", false);
                    this.SetEnabled("ELReplaceTBLinkName", false);
                    this.SetEnabled("EJEAddJournalEntry", false);
                    this.SetEnabled("EJESummary", false);
                    this.SetEnabled("EJEWUJournalSummary", false);
                    this.SetEnabled("ETBConversion", false);
                    this.SetEnabled("ETBChartofAccounts", false);
                    this.SetEnabled("ETBClassifications", false);
                    this.SetEnabled("ETBConsolidateTB", false);
                    this.SetEnabled("ETBCreate", false);
                    this.SetEnabled("ETBTBReports", false);
                    this.SetEnabled("ETBConsolidateReports", false);
                    this.SetEnabled("ETBJournalEntryReports", false);
                    this.SetEnabled("ETBWriteUpReports", false);
                    this.SetEnabled("ETBSetup", false);
                    this.SetEnabled("TBELCopyTBLink", false);
                    this.SetEnabled("ELInsertTBLink", false);
                    this.SetEnabled("ELPasteTBLink", false);
                    this.SetEnabled("ELDrillDownTBLink", false);
                }

                if (!isWUTbInBinder)
                {
                    this.SetEnabled("ETBWriteUpReports", false);
                }

                if (workpaperType != 8) // Writeup
                {
                    this.SetEnabled("ETBWUCurrentReport", false);
                    this.SetEnabled("ETBWUGLYTDReport", false);
                }

                // Link add and edit stay enabled only when the type is 2 and
                // FileExtensionHelper.IsExcelOpenXml accepts the workbook's full name. Type 2 with
                // a name that check rejects, or any other type, disables both.
                if (workpaperType != 2 || !isExcelWorkboookOpenXML) // 2 Normal, 
                {
                    this.SetEnabled("EJELinkAdd", false);
                    this.SetEnabled("EJELinkEdit", false);
                }

                if (!isConsolidateTbInBinder)
                {
                    this.SetEnabled("ETBConsolidateReports", false);
                }

                // The disable-all runs after every other rule, then EGHelp is switched back on, so
                // help stays available for conflicted or trashed workpapers. Published documents
                // are not part of this check; they only lose ELFreezeTBLink.
                if (bIsWCConflict || bIsWPInTrash)
                {
                    this.SetEnableStateAllVisibleTabElement(false);
                    this.SetEnabled("EGHelp", true);
                }

                // ETTorreZa is hidden each time this method gets past its macro queries,
                // regardless of any flag.
                base.SetVisible("ETTorreZa", false); 

                // The freeze button's label, tips and image are aligned with the frozen state read
                // above. This changes appearance only, not the enable state set earlier.
                HandleFreezeUnFreeze(this.GetRibbonData("ELFreezeTBLink"), isFrozen);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private bool IsReport(int workpaperType)
        {
            // TB_REPORT, JE_REPORT and CONSOLIDATED_REPORT are the workbook types treated as
            // reports; any other value returns false.
            if (workpaperType == TB_REPORT
                || workpaperType == JE_REPORT
                || workpaperType == CONSOLIDATED_REPORT)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get Button Status for KT Status
        /// </summary>
        private void SetButtonStatusForKTTAB()
        {
            try
            {
                base.SetVisible("KTClientName", this.m_IsKTStandAloneWorkBook);
                base.SetVisible("KTBeginDate", this.m_IsKTStandAloneWorkBook);
                base.SetVisible("KTEndDate", this.m_IsKTStandAloneWorkBook);
                base.SetVisible("KTEditClientData", this.m_IsKTStandAloneWorkBook);
                base.SetVisible("KTRefreshClientData", this.m_IsKTStandAloneWorkBook);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get Button Status for Outside Engagement Tab
        /// </summary>
        private void SetButtonStatusForOutsideEngagementTAB()
        {
            try
            {
                // Only visibility is set here; no enable state on the outside-engagement tab is
                // changed.
                base.SetVisible("OESaveToEngagementBinder", true);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Get Button Status for KC Tab
        /// </summary>
        private void SetButtonStatusForKCTAB()
        {
        }

        /// <summary>
        /// Check if Workbook is in Edit Mode
        /// </summary>
        /// <param name="ExcelApp">Excel Application</param>
        /// <returns>True if the Workbook is in Edit Mode</returns>
        private bool IsEditMode(Excel._Application ExcelApp)
        {
            // One built-in control is looked up on the Worksheet Menu Bar command bar, searching
            // recursively, and a disabled control is taken to mean edit mode. There is no try
            // block, so a missing command bar throws to the caller, and RunMacro's catch turns
            // that into a null result.
            object oMissing = System.Type.Missing;
            Microsoft.Office.Core.CommandBarControl ctl = ExcelApp.CommandBars["Worksheet Menu Bar"].FindControl(
                 1, 18, oMissing, oMissing, true);
            if (ctl != null && !ctl.Enabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Return the ExcelApplication Global Object
        /// </summary>
        private Excel.Application ThisApplication
        {
            get
            {
                try
                {
                    // The application is cached after the first successful lookup. If
                    // Globals.ThisAddIn.Application throws or returns null, nothing is cached and
                    // the next access tries again, so callers check for null before using it.
                    if (this.m_ExcelApplication == null)
                    {
                        this.m_ExcelApplication = Globals.ThisAddIn.Application;
                    }
                    return this.m_ExcelApplication;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }
        #endregion
    }
}
