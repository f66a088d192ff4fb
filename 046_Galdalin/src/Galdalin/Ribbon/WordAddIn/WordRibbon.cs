/*
 * Adapts the shared ribbon manager to Word. It picks the ribbon XML from resources by brand and
 * locale, runs the Word VBA macros behind the buttons through Application.Run, and shows or hides
 * three ribbon tabs. RefreshRibbonState drives each refresh: ReloadDocumentMetaData first
 * recomputes three flags from the running processes and the document, and each tab's refresh then
 * reads its own flag. The Freeze/Unfreeze TB Links button is relabelled from a macro result.
 * FrozenCurrently and RanOnceHandleFreezeUnFreeze remember the state last shown, so the control is
 * invalidated only when that state changes. Nearly every method traces exceptions and returns a
 * default instead of letting them reach Office.
 */
using System;
using System.Drawing;
using stdole;
using WordApplication = Microsoft.Office.Interop.Word.Application;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Word;
using System.Diagnostics;
using System.Resources;
using System.Xml;
using OfficeInterop = Microsoft.Office.Interop;
using Galdalin.Ribbon.WordAddIn.Helper.Resources;
using System.Reflection;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Ribbon.Common;
using Application = Microsoft.Office.Interop.Word.Application;

namespace Galdalin.Ribbon.WordAddIn
{
    [ComVisible(true)]
    public partial class WordRibbon : Galdalin.Ribbon.Common.RibbonManager
    {
        /// <summary>
        /// Holds Missing.Value in a variable because Word's Run takes its thirty optional macro
        /// arguments by ref; passing it tells Word that the argument was omitted.
        /// </summary>
        private Object m_MissingValue;

        public WordRibbon()
            : base()
        {

            m_MissingValue = Missing.Value;

            try
            {
                // Starting with "not yet run" makes the first HandleFreezeUnFreeze call set the
                // button text whatever the frozen state is.
                FrozenCurrently = false;
                RanOnceHandleFreezeUnFreeze = false;
                // ButtonHandler is called for every button event the base class raises, and it
                // filters for the freeze control itself.
                OnButtonEventHandler += new ButtonEventHandler(ButtonHandler);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region IRibbonManagerForWordAndExcel Members

        /// <summary>
        /// Loads the ribbon XML into the caller's document, then reports the tickmark container IDs
        /// and macro names that the base class uses.
        /// </summary>
        public override void InitializeRibbonData(ref XmlDocument pRibbonXMLDocument,
                                                  out string pAllTickMarkContainerID,
                                                  out string pRecentTickMarkContainerID,
                                                  out string pMacroForShowTickmarkWindow,
                                                  out string pMacroForInsertTickmark)
        {
            // Out parameters must be assigned on every path. Setting the macro names before the
            // try covers the catch branch, which only resets the two container IDs.
            pMacroForShowTickmarkWindow = string.Empty;
            pMacroForInsertTickmark = string.Empty;
            using (new FunctionTimer())
            {
                try
                {
                    pRibbonXMLDocument.LoadXml(GetRibbonXML());
                    pAllTickMarkContainerID = "EWFTickMark";
                    pRecentTickMarkContainerID = "EWFBox3";
                    pMacroForShowTickmarkWindow = "Tickmark";
                    pMacroForInsertTickmark = "InsertTickMark";
                    // Set up the Tickmark variables
                    SetupTickmarkData();
                }
                catch (Exception ex)
                {
                    // GetRibbonXML returns an empty string after its own failure, so LoadXml
                    // throws and control lands here with both container IDs empty. If only
                    // SetupTickmarkData throws, the macro names keep the values already set above.
                    GaldalinTrace.WriteException(ex);
                    pAllTickMarkContainerID = string.Empty;
                    pRecentTickMarkContainerID = string.Empty;
                }
            }
        }

        /// <summary>
        /// Asks the template's GetAppState macro for the tickmark path. RunMacro returns null when
        /// Word is unavailable or the call throws, so those cases also give null here.
        /// </summary>
        protected override string GetTickmarkPath()
        {
            // TickMarkPath specified in the .dot
            Object objResult = RunMacro("GetAppState", new Object[] { "TICKMARKPATH" });
            if (objResult == null)
            {
                return null;
            }
            else
            {
                return objResult.ToString();
            }
        }

        #endregion

        #region XML for Word Add-In
        /// <summary>
        /// Brand "1" wins over locale. Otherwise EN-AU and EN-CA each get their own resource, and
        /// any other locale falls back to US. Example: brand "" with locale " en-ca" becomes
        /// "EN-CA" after trimming and upper-casing, which selects the CA resource.
        /// </summary>
        private string GetRibbonXML()
        {
            using (new FunctionTimer(5))
            {
                try
                {
                    string locale = string.Empty;
                    string brand = string.Empty;
                    // Without the engagement registry key, brand and locale both stay empty, which
                    // leads to the US resource.
                    if (EngagementKey != null)
                    {
                        brand = EngagementKey.GetValue("BrandID", string.Empty).ToString();
                        locale = GetWmLocale();
                    }
                    GaldalinTrace.WriteLine(brand + "  " + locale);
                    if (brand.Trim() == "1")
                    {
                        return WordResource.CS_Galdalin_Ribbon_WordAddIn_KTEngagement;
                    }
                    switch (locale.Trim().ToUpper())
                    {
                        case "EN-AU":
                            return WordResource.AU_Galdalin_Ribbon_WordAddIn_KTEngagement;
                        case "EN-CA":
                            return WordResource.CA_Galdalin_Ribbon_WordAddIn_KTEngagement;
                        default:
                            return WordResource.US_Galdalin_Ribbon_WordAddIn_KTEngagement;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            // Reached only after an exception was caught and traced.
            return string.Empty;
        }

        #endregion
        #region IRibbonManagerForWordAndExcel Members

        /// <summary>
        /// Returns the active document's full path trimmed and upper-cased, so callers can compare
        /// names without regard to case. The result is empty when there is no application or active
        /// document, or when an exception is thrown.
        /// </summary>
        public override string GetDocumentName()
        {
            string strDocName = string.Empty;
            try
            {
                if ((this.WordApplication != null) && (this.WordApplication.ActiveDocument != null))
                {
                    strDocName = this.WordApplication.ActiveDocument.FullName.Trim().ToUpper();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strDocName;
        }

        /// <summary>
        /// Hides every entry in ribbonDataList; tickMarkDataList is left unchanged.
        /// </summary>
        public override void SpecifyUnknownDataInRibbon(ref RibbonDataList ribbonDataList, ref TickMarkList tickMarkDataList)
        {
            try
            {
                foreach (RibbonData rd in ribbonDataList)
                {
                    rd.Visible = false;
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public override object GetMissingValue()
        {
            return m_MissingValue;
        }

        /// <summary>
        /// Runs a macro with no arguments by filling all thirty optional slots with the missing
        /// value. Returns whatever the macro returns, or null when Word is unavailable or Run
        /// throws.
        /// </summary>
        public override Object RunMacro(string macroName)
        {
            using (new FunctionTimer(5, macroName))
            {
                try
                {
                    if (this.WordApplication != null)
                    {
                        return this.WordApplication.Run(macroName, ref m_MissingValue, ref m_MissingValue, ref m_MissingValue,
                                                        ref m_MissingValue, ref m_MissingValue, ref m_MissingValue, ref m_MissingValue,
                                                        ref m_MissingValue, ref m_MissingValue, ref m_MissingValue, ref m_MissingValue,
                                                        ref m_MissingValue, ref m_MissingValue, ref m_MissingValue, ref m_MissingValue,
                                                        ref m_MissingValue, ref m_MissingValue, ref m_MissingValue, ref m_MissingValue,
                                                        ref m_MissingValue, ref m_MissingValue, ref m_MissingValue, ref m_MissingValue,
                                                        ref m_MissingValue, ref m_MissingValue, ref m_MissingValue, ref m_MissingValue,
                                                        ref m_MissingValue, ref m_MissingValue, ref m_MissingValue);
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Unable to run macro:  this.WordApplication is null");
                        return null;
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but it first copies the caller's values into a fixed
        /// thirty-slot array. Every slot is passed by ref, which the interop signature requires.
        /// </summary>
        public override Object RunMacro(string macroName, params Object[] sourceParameter)
        {
            using (new FunctionTimer(5, macroName + ", params"))
            {
                try
                {
                    // Caller passes an arbitrarily length of parameters,
                    // but the Interop call wants this one to have exactly
                    // 30 parameters.
                    Object[] parameters = new Object[30];
                    this.CopyVBAParameter(parameters, sourceParameter);

                    if (this.WordApplication != null)
                    {
                        return this.WordApplication.Run(macroName, ref parameters[0],
                                                        ref parameters[1], ref parameters[2],
                                                        ref parameters[3], ref parameters[4],
                                                        ref parameters[5], ref parameters[6],
                                                        ref parameters[7], ref parameters[8],
                                                        ref parameters[9], ref parameters[10],
                                                        ref parameters[11], ref parameters[12],
                                                        ref parameters[13], ref parameters[14],
                                                        ref parameters[15], ref parameters[16],
                                                        ref parameters[17], ref parameters[18],
                                                        ref parameters[19], ref parameters[20],
                                                        ref parameters[21], ref parameters[22],
                                                        ref parameters[23], ref parameters[24],
                                                        ref parameters[25], ref parameters[26],
                                                        ref parameters[27], ref parameters[28],
                                                        ref parameters[29]);
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Unable to run macro:  this.WordApplication is null");
                        return null;
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Looks the name up in the Word resources and converts the image to the IPictureDisp form
        /// the ribbon needs. An unknown name gives null. An object that is not an Image fails the
        /// cast, and the catch then returns null.
        /// </summary>
        public override IPictureDisp GetImageFromResource(string ImageName)
        {
            try
            {
                Image image = null;

                image = (System.Drawing.Image)WordResource.ResourceManager.GetObject(ImageName);

                if (image != null)
                    return RibbonImageConvertor.ConvertImage(image);
                else
                    return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }


        #endregion

        #region CALLBACKS for WordRibbon
        /// <summary>
        /// Flips field-code display for the active window only, reading the current setting and
        /// writing back its negation.
        /// </summary>
        public void ViewFieldCodes(GaldalinExecutorParameter parameter)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if ((this.WordApplication != null) && (this.WordApplication.ActiveWindow != null))
                    {
                        this.WordApplication.ActiveWindow.View.ShowFieldCodes = !this.WordApplication.ActiveWindow.View.ShowFieldCodes;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// Order matters here: the three tab refreshes read the flags set by
        /// ReloadDocumentMetaData, so it must run first. Each of those steps catches its own
        /// exceptions, so a failure in one tab does not stop the later ones.
        /// </summary>
        public void RefreshRibbonState(Document doc)
        {
            using (new FunctionTimer(5))
            {
                try
                {
                    ReloadDocumentMetaData(doc);
                    RefreshRibbonStateForEngagementTAB();
                    RefreshRibbonStateForKTTAB();
                    RefreshRibbonStateForKCTAB();
                    LoadTickmarksIfNeeded();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Shows the engagement tab and enables all its controls only while the engagement process
        /// runs. Button-specific changes are applied after the blanket enable so they are not
        /// overwritten.
        /// </summary>
        private void RefreshRibbonStateForEngagementTAB()
        {
            using (new FunctionTimer(5))
            {
                try
                {
                    if (m_IsEngagementRunning)
                    {
                        this.SetVisible("tabEngagement", true);
                        SetAllEnabled(GetRibbonData("tabEngagement"), true);

                        SetButtonStatusForEngagementTAB();
                    }
                    else
                    {
                        this.SetVisible("tabEngagement", false);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// SetAllEnabled must come before SetButtonStatusForKTTAB; in the reverse order the blanket
        /// enable would turn the unlicensed buttons back on.
        /// </summary>
        private void RefreshRibbonStateForKTTAB()
        {
            try
            {
                if (m_IsKTDocument)
                {
                    this.SetVisible("tabKT", m_IsKTDocument);
                    SetAllEnabled(GetRibbonData("tabKT"), true);

                    SetButtonStatusForKTTAB();
                }
                else
                {
                    this.SetVisible("tabKT", false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same pattern as the KT tab. The per-tab step here invalidates the whole ribbon so Office
        /// asks for every control's state again.
        /// </summary>
        private void RefreshRibbonStateForKCTAB()
        {
            try
            {
                if (m_IsKCDocument)
                {
                    this.SetVisible("tabKC", m_IsKCDocument);
                    SetAllEnabled(GetRibbonData("tabKC"), true);

                    SetButtonStatusForKCTAB();
                }
                else
                {
                    this.SetVisible("tabKC", false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            using (new FunctionTimer())
            {

            }
        }

        /// <summary>
        /// Each flag is computed in its own try, so a throwing check sets only that flag to false
        /// and the others are still evaluated. The finally block traces all three values whichever
        /// path was taken.
        /// </summary>
        private void ReloadDocumentMetaData(Document doc)
        {
            try
            {
                try
                {
                    m_IsEngagementRunning = IsEngagementRunning();
                }
                catch
                {
                    m_IsEngagementRunning = false;
                }

                try
                {
                    m_IsKTDocument = IsKTDocument(doc);
                }
                catch
                {
                    m_IsKTDocument = false;
                }

                try
                {
                    m_IsKCDocument = IsKCDocument(doc);
                }
                catch
                {
                    m_IsKCDocument = false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                GaldalinTrace.WriteLine("IsEngagementRunning=" + m_IsEngagementRunning);
                GaldalinTrace.WriteLine("IsKTDocument=" + m_IsKTDocument);
                GaldalinTrace.WriteLine("IsKCDocument=" + m_IsKCDocument);
            }
        }

        /// <summary>
        /// Checks for any process named GALDALINEngagement. If the process lookup itself throws,
        /// the method returns true, so the engagement tab stays visible.
        /// </summary>
        private static bool IsEngagementRunning()
        {
            try
            {
                Boolean bIsEngagementRunning = Process.GetProcessesByName("GALDALINEngagement").Length > 0;
                GaldalinTrace.WriteLine("IsEngagementRunning=" + bIsEngagementRunning);
                return bIsEngagementRunning;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Only paths ending in .DOC qualify; for example "X.DOCX" fails this test and gives false.
        /// A document then counts if it has a KTWORKPAPERTYPE property with any value, or a
        /// KTSTANDALONEDOCUMENT property that converts to true. All properties are scanned. A value
        /// that Convert.ToBoolean cannot parse throws, and the whole result becomes false even if
        /// an earlier property matched.
        /// </summary>
        private static bool IsKTDocument(Document Doc)
        {
            try
            {
                bool bResult = false;
                if (!Doc.FullName.Trim().ToUpper().EndsWith(".DOC")) 
                {
                    return false;
                }
                foreach (Microsoft.Office.Core.DocumentProperty dp in (Microsoft.Office.Core.DocumentProperties)Doc.CustomDocumentProperties)
                {
                    if (dp.Name.Trim().ToUpper() == "KTWORKPAPERTYPE")
                    {
                        bResult = true;
                    }
                    if (dp.Name.Trim().ToUpper() == "KTSTANDALONEDOCUMENT" && dp.Value != null && Convert.ToBoolean(dp.Value) )
                    {
                        bResult = true;
                    }
                }
                return bResult;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// Only paths ending in .DOCX qualify, so a document cannot be both a KT and a KC document.
        /// Returns true at the first CDP_ISKCDOCUMENT property whose value converts to true.
        /// </summary>
        private static bool IsKCDocument(Document Doc)
        {
            try
            {
                if (!Doc.FullName.Trim().ToUpper().EndsWith(".DOCX"))
                {
                    return false;
                }
                foreach (Microsoft.Office.Core.DocumentProperty dp in (Microsoft.Office.Core.DocumentProperties)Doc.CustomDocumentProperties)
                {
                    if (dp.Name.Trim().ToUpper() == "CDP_ISKCDOCUMENT" && dp.Value != null && Convert.ToBoolean(dp.Value))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Normalises a given document's path the same way as the instance GetDocumentName. A null
        /// document gives an empty string.
        /// </summary>
        private static string GetDocumentName(Document Doc)
        {
            string strDocName = string.Empty;
            try
            {
                if ((Doc != null))
                {
                    strDocName = Doc.FullName.Trim().ToUpper();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strDocName;
        }
        /// <summary>
        /// Uses the last element of parameterData as a macro suffix; for example, a last element
        /// "Cash" runs Get_PY_Cash. The macro's return value is discarded.
        /// </summary>
        public override void PriorYear(GaldalinExecutorParameter parameterData)
        {
            RunMacro("Get_PY_" + parameterData[(parameterData.Count - 1)].ToString());
        }

        /// <summary>
        /// Same suffix rule with the Get_PYE_ prefix.
        /// </summary>
        public override void PriorYearEnd(GaldalinExecutorParameter parameterData)
        {
            RunMacro("Get_PYE_" + parameterData[(parameterData.Count - 1)].ToString());
        }

        /// <summary>
        /// Same suffix rule with the Get_PPB_ prefix.
        /// </summary>
        public override void PriorPeriodBegin(GaldalinExecutorParameter parameterData)
        {
            RunMacro("Get_PPB_" + parameterData[(parameterData.Count - 1)].ToString());
        }

        /// <summary>
        /// Same suffix rule with the Get_PPE_ prefix.
        /// </summary>
        public override void PriorPeriodEnd(GaldalinExecutorParameter parameterData)
        {
            RunMacro("Get_PPE_" + parameterData[(parameterData.Count - 1)].ToString());
        }

        /// <summary>
        /// ResourceManager.GetString returns null for an unknown id, and that null is passed on to
        /// the caller.
        /// </summary>
        public override string GetResourceText(string id)
        {
            return WordResource.ResourceManager.GetString(id);
        }

        /// <summary>
        /// Acts only when the clicked control is the freeze control. The two ControlIDs are
        /// compared trimmed and upper-cased, and nothing happens if that control is not in the
        /// ribbon data.
        /// </summary>
        private void ButtonHandler(RibbonData ribbonData, Microsoft.Office.Core.IRibbonControl rControl, Galdalin.Ribbon.Common.RibbonManager ribbonManager)
        {
            try
            {
                RibbonData rdL = GetRibbonData("ELFREEZETBLINK");
                if (rdL != null && ribbonData.ControlID.Trim().ToUpper() == rdL.ControlID.Trim().ToUpper())
                {
                    HandleFreezeUnFreeze(ribbonData);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Asks the macro whether the workpaper is frozen, then rewrites the label, callback, tips
        /// and image only if that differs from the state last shown or this is the first run.
        /// Example: when the macro returns true twice in a row, the second call changes nothing.
        /// Swapping MethodName makes the next click call the opposite handler.
        /// </summary>
        private void HandleFreezeUnFreeze(RibbonData ribbonData)
        {
            try
            {
                if (ribbonData == null)
                {
                    return;
                }
                Boolean bIsFrozenNow = IsWorkpaperFrozenForRibbon();

                if (bIsFrozenNow != FrozenCurrently || !RanOnceHandleFreezeUnFreeze)
                {

                    if (bIsFrozenNow)
                    {
                        ribbonData.Label = "Unfreeze TB Links";
                        ribbonData.MethodName = "{UnFreezeLinkOnClick}";
                        // Corporate systems get a different supertip text; the screen tip and
                        // image are the same either way.
                        if (IsCorpSystem(EngagementKey))
                            ribbonData.SuperTip = WordResource.CsUnFreezeSuperTip;
                        else
                            ribbonData.SuperTip = WordResource.UnFreezeSuperTip;
                        ribbonData.ScreenTip = WordResource.UnFreezeLinkScreenTip;
                        ribbonData.Image = GetImageFromResource("Unfreeze_link");
                    }
                    else
                    {
                        ribbonData.Label = "Freeze TB Links";
                        ribbonData.MethodName = "{FreezeLinkOnClick}";
                        if (IsCorpSystem(EngagementKey))
                            ribbonData.SuperTip = WordResource.CsFreezeLinkSuperTip;
                        else
                            ribbonData.SuperTip = WordResource.FreezeLinkSuperTip;
                        ribbonData.ScreenTip = WordResource.FreezeLinkScreenTip;
                        ribbonData.Image = GetImageFromResource("Freeze_links");
                    }

                    // Invalidating makes Office ask for the new label and image again. The state
                    // is recorded only after this point, so if anything above throws, the next
                    // call retries the update.
                    this.InvalidateControl(ribbonData.ControlID);
                    FrozenCurrently = bIsFrozenNow;
                    RanOnceHandleFreezeUnFreeze = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The VBAReturn starts at false, and the answer is read back from that object after the
        /// macro call, not from RunMacro's return value. If the macro leaves it unchanged or fails,
        /// or the text is not a Boolean that Parse can read, the result is false.
        /// </summary>
        private Boolean IsWorkpaperFrozenForRibbon()
        {
            try
            {
                VBAReturn vbaReturn = new VBAReturn();
                vbaReturn.ReturnValue = false;
                this.RunMacro("IsWorkpaperFrozenForRibbon", vbaReturn);
                return Boolean.Parse(vbaReturn.ReturnValue.ToString());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Refreshes the freeze button and shows the footnote button only when
        /// EnableMelrilixFootnoteCan allows it.
        /// </summary>
        private void SetButtonStatusForEngagementTAB()
        {
            try
            {
                HandleFreezeUnFreeze(GetRibbonData("ELFREEZETBLINK"));
                SetVisible("EGInsertMELRILIXFootNote", EnableMelrilixFootnoteCan());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The license flag defaults to false, so if the macro fails or leaves the value unchanged,
        /// the listed KT buttons are disabled. The website button is disabled for EN-AU, and
        /// KTStandAloneInformation is hidden in every case.
        /// </summary>
        private void SetButtonStatusForKTTAB()
        {
            try
            {
                // Enable KT buttons if licensed, otherwise disable them
                Boolean bKTLicensed = false;
                VBAReturn vbaReturn = new VBAReturn();
                vbaReturn.ReturnValue = bKTLicensed;
                RunMacro("GALDALIN_KT_WorkPaperHasLicense", vbaReturn);
                bKTLicensed = Boolean.Parse(vbaReturn.ReturnValue.ToString());

                if (!bKTLicensed)
                {
                    this.SetEnabled("KTCSignOff", false);
                    this.SetEnabled("KTCMarkAsNA", false);
                    this.SetEnabled("KTCDeleteSignoff", false);
                    this.SetEnabled("KTCConfigureSignoff", false);
                    this.SetEnabled("KTCResetAnswer", false);
                    this.SetEnabled("KTGViewTips", false);
                    this.SetEnabled("KTGGuidance", false);
                    this.SetEnabled("KTGGuidance", false);
                    this.SetEnabled("KTInsertRowAbove", false);
                    this.SetEnabled("KTInsertRowBelow", false);
                    this.SetEnabled("KTDeleteRows", false);
                    this.SetEnabled("KTRTrackChanges", false);
                    this.SetEnabled("KTRAcceptAllChanges", false);
                    this.SetEnabled("KTRShowAllReviewers", false);
                    this.SetEnabled("KTWorkPaperProperties", false);
                    this.SetEnabled("KTCustomizationReviewPane", false);
                }

                string locale = GetWmLocale();
                if(locale.Trim().ToUpper() == "EN-AU")
                {
                    this.SetEnabled( "KTTorreZaWebsite", false);
                }

                this.SetVisible("KTStandAloneInformation", false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Invalidates the whole ribbon, so Office calls every control's callbacks again.
        /// </summary>
        private void SetButtonStatusForKCTAB()
        {
            try
            {
                this.Invalidate();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reads the WM subkey and returns true only when Locale is EN-CA and MillerCanInstalled is
        /// "1". A missing subkey makes OpenSubKey return null, the next call throws, and the catch
        /// gives false.
        /// </summary>
        private Boolean EnableMelrilixFootnoteCan()
        {
            try
            {
                string locale = string.Empty;
                string bResult = string.Empty;
                if (EngagementKey != null)
                {
                    Microsoft.Win32.RegistryKey rk = EngagementKey.OpenSubKey("WM");
                    locale = rk.GetValue("Locale", string.Empty).ToString();
                    bResult = rk.GetValue("MillerCanInstalled", string.Empty).ToString();
                    return locale.Trim().ToUpper() == "EN-CA" && bResult.Trim() == "1";
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Caches the add-in's Application on first use. When the lookup fails, null is returned
        /// and nothing is cached, so the next access tries again; callers check for null before
        /// using it.
        /// </summary>
        private Application WordApplication
        {
            get
            {
                try
                {
                    if (m_WordApp == null)
                    {
                        m_WordApp = Galdalin.Ribbon.WordAddIn.Globals.ThisAddIn.Application;
                    }
                    return m_WordApp;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }
    }
}
