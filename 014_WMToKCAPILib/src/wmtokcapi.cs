using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Assembly = System.Reflection.Assembly;
using Directory = System.IO.Directory;
using System.Linq;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.Sync;
using WMToKCAPILib.UI;
using Galdalin.Engagement.Common;
using System.Xml;

namespace WMToKCAPILib
{
    /// <summary>
    /// COM clients find this class through this GUID. Changing it breaks every existing
    /// registration and every client that creates the object by CLSID. ComDefaultInterface makes
    /// IGaldalinWMtoKCAPI the interface a COM client gets by default.
    /// </summary>
    [Guid("01E3E038-5414-4ea1-9526-B3292C04731D")]
    [ComDefaultInterface(typeof(IGaldalinWMtoKCAPI))]
    public class WMToKCAPI : IGaldalinWMtoKCAPI, IDisposable
    {
        /// <summary>
        /// Binder diagnostic count that GetAllDiagnosticsInBinder stores when it finishes.
        /// ProcessGettingDiagnostics returns this field rather than a value of its own, because the
        /// collection runs through the progress form. The field keeps its last value until the next
        /// collection completes.
        /// </summary>
        private int m_binderDiagnosticCount = 0;
        /// <summary>
        /// Flat list behind ArWorkpaperAttribs. ParseWorkPaperXml appends four strings per
        /// workpaper, in this order: name, braced instance ID, roll-forward type and retain-data
        /// flag. GetWorkpaperName, GetWorkpaperID, GetWorkpaperRFFlag, GetWorkpaperRFRetainData and
        /// GetWorkpapers read it back using the stride m_iOffset.
        /// </summary>
        private List<string> m_arWpAtribs = new List<string>();
        /// <summary>
        /// Diagnostics of one workpaper. GetWPDiagnosticsString clears this list and fills it, and
        /// GetWPDiagnosticType, GetWPDiagnosticID, GetWPDiagnosticOtherInfo and
        /// GetWPDiagnosticDescription read it by index.
        /// </summary>
        private List<WorkpaperDiagnostic> m_workpaperDiagnosticList = new List<WorkpaperDiagnostic>();
        /// <summary>
        /// Diagnostics gathered from several workpapers of a binder. Each entry also carries the
        /// caption of its workpaper, and the list is sorted by type after collection.
        /// GetBinderDiagnosticType, GetBinderDiagnosticDescription and GetBinderDiagnosticWPName
        /// read it by index.
        /// </summary>
        private List<WorkpaperDiagnostic> m_binderDiagnosticList = new List<WorkpaperDiagnostic>();
        /// <summary>
        /// Entries returned by the service from GetFoundationWorkpaperInBinder. Callers then read
        /// them one at a time through GetFoundationWorkpaperList(index).
        /// </summary>
        private List<string> m_foundationWorkpaperList = new List<string>();
        /// <summary>
        /// Title records. GetBinderTitleInfo fills this with core titles first and then non-core
        /// titles; GetWorkpaperTitleInfo fills it with one record. GetTitleName, GetTitleNameByNum
        /// and GetTitleID read from it, so one of the two fill calls must run before them.
        /// </summary>
        private List<TitleInfo> titleInfos = new List<TitleInfo>();
        /// <summary>
        /// Stride of the flat workpaper list: each workpaper takes four consecutive entries. The
        /// fields of workpaper n start at n * 4. For example, the ID of workpaper 2 sits at 2 * 4 +
        /// 1 = 9, and a list of 12 entries holds 12 / 4 = 3 workpapers.
        /// </summary>
        private const int m_iOffset = 4;
        /// <summary>
        /// Maps a right name, or a title ID string, to a flag parsed from the security XML.
        /// SetUserSecurityXml writes to it; UserHasRight and UserHasLicense read from it. Entries
        /// are overwritten by later calls but are not removed.
        /// </summary>
        private Dictionary<string, bool> m_UserSecurityDictionary = new Dictionary<string, bool>();
        /// <summary>
        /// The service object that almost every public method forwards to. CreateKCService sets it.
        /// It stays null when loading fails, and calls made through it then throw
        /// NullReferenceException, which each method's try block traces before returning its
        /// default.
        /// </summary>
        private IKCService m_binderServices = null;
        private const string m_strMagicWord = "PositivePeople";
        /// <summary>
        /// Binder path recorded by the create, update and resolve calls that last touched a binder.
        /// </summary>
        private string m_strBinderPath;
        /// <summary>
        /// Bare binder ID, with its braces removed, recorded by the open, create, diagnostics and
        /// update calls that last named a binder.
        /// </summary>
        private string m_strBinderIdGuid;
        /// <summary>
        /// Set by the first Dispose call, so that a later Dispose or the finalizer does nothing
        /// more.
        /// </summary>
        private bool m_disposed = false;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Raw binder diagnostic status XML cached by RefreshKCInformation. GetKCInformation and
        /// GetWPDiagnosticsCount return nothing useful until this holds a non-empty string.
        /// </summary>
        private string m_KCInfoXml;
        /// <summary>
        /// Parsed form of m_KCInfoXml, used by GetKCInformation for lookups. When a refresh returns
        /// an empty string, this keeps the previous parse, but GetKCInformation first checks
        /// m_KCInfoXml, so the old parse is not used.
        /// </summary>
        private XElement m_XKCInfoXML;


        public WMToKCAPI()
        {
            try
            {
                // CreateKCService rethrows when the service assembly cannot be loaded. That
                // exception is caught below, so the object is still constructed, with
                // m_binderServices left null.
                CreateKCService();
                // HostService runs only when a service instance was actually found.
                if (m_binderServices != null)
                    m_binderServices.HostService();
            }
            catch (Exception e)
            {
                // Construction failures are traced here and not raised to the COM client, so a
                // caller sees them only as later calls returning defaults.
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// The finalizer passes false, so Dispose skips the managed components. The service is not
        /// released here; releasing it is left to ReleaseKCService.
        /// </summary>
        ~WMToKCAPI()
        {
            // Object is being destroyed by the garbage collector, so the Services don't need to be released explicitly
            Dispose(false);
        }


        #region IGaldalinWMToKCAPI - I Exposes functions to be called from the .NET Wrapper Code

        public void OnEngagementStartup()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Forwarded as it is; no ID conversion is needed because no ID is passed.
                    m_binderServices.OnEngagementStartup();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
        /// <summary>
        /// Gets KC Binder data. wrapper for IKCService
        /// This function is called to get KC information for given binderId
        /// </summary>
        /// <param name="strBinderId">KC Binder Id with guid</param>
        /// <returns>KC BInderdata as an xml string</returns>
        public string GetKCXML(string strBinderId, string strBinderName, string strBinderPath)
        {
            string strBinderInfoXML = string.Empty;
            using (new FunctionTimer())
            {
                try
                {
                    // Removes the first and last characters, which turns a braced ID such as
                    // "{ABC}" into "ABC". The caller must pass the braced form, otherwise the
                    // first and last characters of the ID itself are lost. A null or one-character
                    // input throws, and the exception is traced.
                    string strTmpBinderId = strBinderId.Substring(1, strBinderId.Length - 2);
                    // The service returns the binder's data as template XML. If the call throws,
                    // the method returns the empty string it started with.
                    strBinderInfoXML = m_binderServices.GetBinderDataAsTemplate(strTmpBinderId, strBinderName, strBinderPath);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return strBinderInfoXML;
        }


        /// <summary>
        /// This function should be called if the user is creating a new binder.
        /// Creates a connection with the KnowledgeCoach Database using the Xml string passed
        /// </summary>
        /// <param name="strXml">Information for workpapers to be created, wrapper for IKCService</param>
        /// <returns></returns>
        public void SetKCXML(string strXml, string strBinderId)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Same brace removal as in GetKCXML; the template XML goes to the service
                    // unchanged, together with the bare binder ID.
                    var tempBinderId = strBinderId.Substring(1, strBinderId.Length - 2);
                    m_binderServices.CreateBinderDataFromTemplate(strXml, tempBinderId);
                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Updates workpaper rollforward settings. wrapper for IKCService
        /// </summary>
        /// <param name="strBinderId">KC Binder Id with guid</param>
        /// <param name="strWPId">KC workpaper Id with guid</param>
        /// <param name="rfSettings">Settings to update</param>
        public void UpdateWorkpaeperRollForwardSettings(string strBinderId, string strWPId, int rfSettings)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Binder ID loses its outer braces by position, as in GetKCXML.
                    string strTmpBinderId = strBinderId.Substring(1, strBinderId.Length - 2);
                    string strTmpWPId = strWPId.Substring(1, strBinderId.Length - 2);
                    m_binderServices.UpdateWorkpaperRollforwardSettings(strTmpBinderId, strTmpWPId, rfSettings);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Updates the open after rollforward flag of the workpaper. wrapper for IKCService
        /// </summary>
        /// <param name="strBinderId"></param>
        /// <param name="strWPId"></param>
        /// <param name="bOpenAfterRF"></param>
        public void UpdateWorkpaeperOpenAfterRF(string strBinderId, string strWPId, bool bOpenAfterRF)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The service takes this flag as a character, so true is sent as 'T' and false
                    // as 'F'.
                    char cFlagValue = bOpenAfterRF ? 'T' : 'F';
                    // Binder ID loses its outer braces by position before being sent.
                    string strTmpBinderId = strBinderId.Substring(1, strBinderId.Length - 2);
                    string strTmpWPId = strWPId.Substring(1, strBinderId.Length - 2);

                    m_binderServices.UpdateWorkpaperOpenAfterRFFlag(strTmpBinderId, strTmpWPId, cFlagValue);

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Copies the workpapers from one binder to another binder. Wrapper for IKCService
        /// </summary>
        /// <param name="strSourceBinderID">Source KC Binder Id with guid</param>
        /// <param name="strSourceBinderPath">Source KC Binder Path</param>
        /// <param name="strTargetBinderID">Target KC Binder Id with guid</param>
        /// <param name="strTargetBinderPath">Target KC Binder path</param>
        /// <param name="strCopyWorkpaperXML">Workpaper information to be copied</param>
        /// <returns></returns>
        public int PasteWorkpapers(string strSourceBinderID, string strSourceBinderPath, string strTargetBinderID, string strTargetBinderPath, string strCopyWorkpaperXML)
        {
            using (new FunctionTimer())
            {
                int arrLength = 0;
                // Clearing first means that a paste which throws returns 0, rather than the count
                // left by an earlier call.
                ArWorkpaperAttribs.Clear();
                string pastedXml = string.Empty;
                string KCSourceBinderId = string.Empty;
                string KCTargetBinderId = string.Empty;
                try
                {
                    // Both IDs lose their first and last characters, so both must arrive braced.
                    KCSourceBinderId = strSourceBinderID.Substring(1, strSourceBinderID.Length - 2);
                    KCTargetBinderId = strTargetBinderID.Substring(1, strTargetBinderID.Length - 2);
                    // The fourth argument is passed as an empty string. The current
                    // UserSecurityXml is passed along with the copy request.
                    pastedXml = m_binderServices.PasteWorkpapers(KCSourceBinderId, strSourceBinderPath, KCTargetBinderId, string.Empty, strTargetBinderPath, strCopyWorkpaperXML, this.UserSecurityXml);
                    // An empty result returns -1 before any counting. The caller can therefore
                    // tell "service returned nothing" (-1) apart from "call failed" (0 when
                    // nothing was parsed).
                    if (pastedXml.Length > 0)
                    {
                        // Appends four entries per pasted workpaper to the list that was cleared
                        // above.
                        ParseWorkPaperXml(pastedXml);
                    }
                    else
                        return -1;

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                // Four entries per workpaper, so the count divides by 4. Example: two pasted
                // workpapers give 8 entries and a return value of 2.
                if (ArWorkpaperAttribs.Count > 0)
                    arrLength = ArWorkpaperAttribs.Count / 4;
                return arrLength;
            }
        }

        /// <summary>
        /// Gets foundation workpaper information. wrapper for IKCService
        /// </summary>
        /// <param name="strSourceBinderID">KC Binder Id with guid</param>
        /// <param name="workPaperInstanceIDs">Workpaper guid list to get</param>
        /// <returns></returns>
        public int GetFoundationWorkpaperInBinder(string strSourceBinderID, string workPaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                int length = 0;
                // Clears the current list so that a failed call reports 0. The service call below
                // then replaces the list object itself.
                FoundationWorkpaperList.Clear();
                string KCSourceBinderId = string.Empty;
                try
                {
                    string tmpStrSourceBinderID = strSourceBinderID;
                    // Replace removes every brace, wherever it appears. This handles braced and
                    // bare IDs alike, and strings with several braced IDs.
                    tmpStrSourceBinderID = tmpStrSourceBinderID.Replace("{", "");
                    tmpStrSourceBinderID = tmpStrSourceBinderID.Replace("}", "");
                    string tmpWorkPaperInstanceIDs = workPaperInstanceIDs;
                    tmpWorkPaperInstanceIDs = tmpWorkPaperInstanceIDs.Replace("{", "");
                    tmpWorkPaperInstanceIDs = tmpWorkPaperInstanceIDs.Replace("}", "");
                    // The property now refers to the list returned by the service, so
                    // GetFoundationWorkpaperList reads directly from that list.
                    FoundationWorkpaperList = m_binderServices.GetFoundationWorkpaperInBinder(tmpStrSourceBinderID, tmpWorkPaperInstanceIDs);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                // The return value is the number of entries the caller can read through
                // GetFoundationWorkpaperList(0 .. count - 1).
                if (FoundationWorkpaperList.Count > 0)
                    length = FoundationWorkpaperList.Count;
                return length;
            }
        }

        /// <summary>
        /// Gets the workpaper list to delete. wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="workPaperInstanceIDs">Guid list of workpapers to be removed</param>
        /// <returns>Xml string</returns>
        public string GetWorkpapersToDelete(string binderID, string workPaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                string xmlOut = string.Empty;
                try
                {
                    string tmpbinderID = binderID;
                    tmpbinderID = tmpbinderID.Replace("{", "");
                    tmpbinderID = tmpbinderID.Replace("}", "");
                    string tmpWorkPaperInstanceIDs = workPaperInstanceIDs;
                    tmpWorkPaperInstanceIDs = tmpWorkPaperInstanceIDs.Replace("{", "");
                    tmpWorkPaperInstanceIDs = tmpWorkPaperInstanceIDs.Replace("}", "");
                    // The service returns the names of the workpapers that the deletion would
                    // affect.
                    List<string> wpNames = m_binderServices.GetWorkpapersToDelete(tmpbinderID, tmpWorkPaperInstanceIDs);
                    foreach (string pName in wpNames)
                    {
                        // Commas go only between names. For example, ["a", "b", "c"] builds
                        // "a,b,c", and an empty list leaves the empty string.
                        if (xmlOut != string.Empty)
                        {
                            xmlOut += ",";
                        }
                        xmlOut += pName;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                // The joined text is upper-cased before it is returned, so "a,b" comes back as
                // "A,B". A failure returns whatever was joined so far, also upper-cased.
                return xmlOut.ToUpper();
            }
        }

        /// <summary>
        /// Gets workpaper name based on index. Gets information from a list
        /// </summary>
        /// <param name="index">Index in list</param>
        /// <returns>Workpaper Name</returns>
        public string GetFoundationWorkpaperList(int index)
        {
            // Negative or too-large indexes, and a null list, return an empty string instead of
            // throwing.
            if ((index >= 0) && (FoundationWorkpaperList != null) && ((FoundationWorkpaperList.Count) > index))
            {
                return FoundationWorkpaperList[index];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Validate wrokpaper exists in list - wrapper for IKCSer
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Engagement Name</param>
        /// <param name="binderPath">Engagement path</param>
        /// <param name="WpListXML"></param>
        /// <returns></returns>
        public bool IsFoundationWorkpaperExistsInList(string binderID, string binderName, string binderPath, string WpListXML)
        {
            bool isExists = false;
            using (new FunctionTimer())
            {
                try
                {
                    List<string> arworkPaperList = new List<string>();
                    List<string> arworkPaperNameList = new List<string>();
                    // The workpaper list is parsed before the binder ID is checked, so malformed
                    // XML only yields an empty list.
                    arworkPaperList = ParseFoundationWpXML(WpListXML);
                    // A binder ID of two characters or fewer skips the service call and returns
                    // false.
                    if ((binderID != null) && (binderID.Length > 2))
                    {
                        // As a side effect, the single-workpaper diagnostic list is cleared here;
                        // any values read from it afterwards are gone.
                        WorkpaperDiagnosticList.Clear();
                        string tmpStrBinderId = string.Empty;
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        // The service receives the bare binder ID and the upper-cased bare
                        // workpaper IDs from ParseFoundationWpXML.
                        isExists = m_binderServices.IsFoundationWorkpaperExistsInList(binderID, binderName, binderPath, arworkPaperList);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return isExists;
        }

        /// <summary>
        /// Validate wrokpaper exists in list - wrapper for IKCSer
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Engagement Name</param>
        /// <param name="binderPath">Engagement path</param>
        /// <param name="WpListXML"></param>
        /// <returns></returns>
        public bool IsObsoleteWorkpaperExistsInList(string binderID, string binderName, string binderPath, string WpListXML)
        {
            bool isExists = false;
            using (new FunctionTimer())
            {
                try
                {
                    List<string> arworkPaperList = new List<string>();
                    List<string> arworkPaperNameList = new List<string>();
                    // Parses the same XML shape as the foundation check, so this list also holds
                    // bare, upper-cased IDs.
                    arworkPaperList = ParseFoundationWpXML(WpListXML);
                    if ((binderID != null) && (binderID.Length > 2))
                    {
                        // Clears the single-workpaper diagnostic list, just as the foundation
                        // check does.
                        WorkpaperDiagnosticList.Clear();
                        string tmpStrBinderId = string.Empty;
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        // Same conversion as IsFoundationWorkpaperExistsInList; only the service
                        // method differs.
                        isExists = m_binderServices.IsObsoleteWorkpaperExistsInList(binderID, binderName, binderPath, arworkPaperList);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return isExists;
        }

        /// <summary>
        /// Parses Foundation Workpaper xml to string array
        /// </summary>
        /// <param name="WpListXML">Workpapers List</param>
        /// <returns>string array</returns>
        private List<string> ParseFoundationWpXML(string WpListXML)
        {
            // Turns XML with a root element holding foundationwp children into a list of bare,
            // upper-cased workpaper IDs.
            List<string> arworkPaperList = new List<string>();
            string tmpStrBinderId;
            using (var timer = new FunctionTimer())
            {
                try
                {

                    // Null or empty XML returns an empty list without parsing. Malformed XML is
                    // traced, and the list built up to that point is returned.
                    if (WpListXML != null && WpListXML.Length > 0)
                    {
                        XmlDocument xmlFoundationWPs = new XmlDocument();
                        xmlFoundationWPs.LoadXml(WpListXML);
                        // Only direct children of the root element named foundationwp are read;
                        // nested elements are ignored.
                        foreach (XmlElement elementFoundationWP in xmlFoundationWPs.DocumentElement.SelectNodes("foundationwp"))
                        {
                            tmpStrBinderId = elementFoundationWP.GetAttribute("wpid");
                            // Elements whose wpid attribute is missing or empty add nothing, so
                            // the list can be shorter than the number of elements.
                            if (tmpStrBinderId.Length > 0)
                            {
                                tmpStrBinderId = tmpStrBinderId.Replace("{", "");
                                tmpStrBinderId = tmpStrBinderId.Replace("}", "");
                                // Example: wpid=" {ab-12} " becomes "AB-12" after the braces are
                                // removed, the value is trimmed and upper-cased.
                                arworkPaperList.Add(tmpStrBinderId.Trim().ToUpper());
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return arworkPaperList;
        }


        /// <summary>
        /// This function is used to send KC information to KC Frame
        /// </summary>
        /// <param name="machineName">The name of the curent workstation</param>
        /// <param name="binderID">Binder ID</param>
        /// <param name="bIsCFR">CFR flag, passed on to the service</param>
        /// <returns>
        /// </returns>
        public string GetWorkpaperProperties(string machineName, string binderID, bool bIsCfr)
        {
            using (var timer = new FunctionTimer())
            {
                try
                {
                    // The binder ID goes to the service as it is, braces included.
                    return m_binderServices.GetWorkpaperProperties(machineName, binderID, bIsCfr);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // On failure the caller gets an XML root element with no items, not an empty
                    // string.
                    return "<wpinfos/>";
                }

            }
        }

        public void ActivateCloseWorkpaperFromOutside(string binderID, string wpInstanceID, bool doSave)
        {
            GaldalinTrace.WriteLine("WMToKCAPI:ActivateCloseWorkpaperFromOutside");

            using (var timer = new FunctionTimer())
            {
                try
                {
                    // Braces are removed everywhere in both IDs, so braced and bare forms are both
                    // accepted.
                    binderID = binderID.Replace("{", "").Replace("}", "");
                    wpInstanceID = wpInstanceID.Replace("{", "").Replace("}", "");
                    // Writes the converted arguments to the trace before forwarding them.
                    GaldalinTrace.WriteLine(binderID.ToString() + ", " + wpInstanceID.ToString() + ", " + doSave.ToString());
                    m_binderServices.ActivateCloseWorkpaperFromOutside(binderID, wpInstanceID, doSave);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public bool ValidateWorkpapersBeforeDelete(string binderID, string binderPath, string[] wpInstanceList)
        {
            using (new FunctionTimer())
            {
                bool result = false;
                try
                {
                    binderID = binderID.Replace("{", "");
                    binderID = binderID.Replace("}", "");
                    List<string> instanceList = new List<string>();
                    // Each instance ID has its braces removed. A null array throws inside the try,
                    // and the method then returns false.
                    foreach (string instance in wpInstanceList)
                    {
                        instanceList.Add(instance.Replace("{", "").Replace("}", ""));
                    }
                    // A result of false covers both "service said no" and "call failed".
                    result = m_binderServices.ValidateWorkpapersBeforeDelete(binderID, binderPath, instanceList);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                return result;
            }
        }

        public bool ValidateKCDatabaseVersion()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Returns the service's answer as it is. If the call throws, execution falls
                    // through to the return below.
                    if (m_binderServices.ValidateKCDatabaseVersion())
                        return true;
                    else
                        return false;
                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                // a safe default if we don't know
                return true;
            }
        }


        public bool DoesTitleExist(string binderIDSource, string binderIDTarget, string workPaperInstanceIDsSource)
        {
            using (new FunctionTimer())
            {
                bool result = false;
                try
                {
                    // The source ID, target ID and workpaper instance string all have every brace
                    // removed before the check.
                    string tmpBinderIDSource = binderIDSource;
                    tmpBinderIDSource = tmpBinderIDSource.Replace("{", "");
                    tmpBinderIDSource = tmpBinderIDSource.Replace("}", "");

                    string tmpBinderIDTarget = binderIDTarget;
                    tmpBinderIDTarget = tmpBinderIDTarget.Replace("{", "");
                    tmpBinderIDTarget = tmpBinderIDTarget.Replace("}", "");
                    string tmpWorkPaperInstance = workPaperInstanceIDsSource;
                    tmpWorkPaperInstance = tmpWorkPaperInstance.Replace("{", "");
                    tmpWorkPaperInstance = tmpWorkPaperInstance.Replace("}", "");
                    // A result of false covers both "title missing" and "call failed".
                    result = m_binderServices.DoesTitleExist(tmpBinderIDSource, tmpBinderIDTarget, tmpWorkPaperInstance);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                return result;
            }
        }

        public bool CanOpenBinder(string binderID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Every brace is removed from the binder ID before the title check.
                    binderID = binderID.Replace("{", "");
                    binderID = binderID.Replace("}", "");
                    // The binder can be opened when the service reports no unavailable titles for
                    // it; one unavailable title is enough to block it.
                    if (m_binderServices.GetAllUnavailableTitlesForBinder(binderID).Count > 0)
                        return false;
                    else
                        return true;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // If the check throws, the method answers true.
                    return true;
                }
            }
        }

        public void DisplayTitleVersions(bool bAuthAddRemove, bool bAuthRelease)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Each call creates a new SyncProcess and hands it to the service together
                    // with the two authorisation flags and the current UserSecurityXml.
                    SyncProcess syncProcess = new SyncProcess();
                    m_binderServices.DisplayTitleVersions(bAuthAddRemove, bAuthRelease, UserSecurityXml, syncProcess);
                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public bool CreateStaticWorkpaper(string workpaperFilePath, string staticWorkpaperFilePath)
        {
            bool isSuccess = false;
            using (new FunctionTimer())
            {
                try
                {
                    // The two file paths are forwarded as given; the result is false when the call
                    // throws.
                    isSuccess = m_binderServices.CreateStaticWorkpaper(workpaperFilePath, staticWorkpaperFilePath);

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return isSuccess;

        }

        public void CreateKCService()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The service implementation is found by name at run time, so this library has
                    // no compile-time reference to the implementing type.
                    string serviceName = "Galdalin.KnowledgeCoach.Services.dll";
                    string className = "BinderServices";

                    Assembly assmSvc = null;
                    // The first attempt loads the assembly file from the application path.
                    string serviceAppPath = Path.Combine(WmRegistryLocalMachine.ApplicationPath, serviceName);

                    // First try the application path, then fall back to loading the assembly directly.
                    try
                    {
                        GaldalinTrace.WriteLine("Loading assembly from App Path : " + serviceAppPath);
                        // A failure here is only traced, so that the second attempt below can
                        // still run.
                        assmSvc = Assembly.LoadFrom(serviceAppPath);
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                    }

                    try
                    {
                        // Falls back to loading by assembly name, which is the file name without
                        // its extension.
                        if (assmSvc == null)
                        {
                            GaldalinTrace.WriteLine("Loading assembly Directly : " + serviceName);
                            assmSvc = Assembly.Load(Path.GetFileNameWithoutExtension(serviceName));
                        }
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                        // If the second attempt also fails, the exception is rethrown; the
                        // constructor catches it and the service stays null.
                        throw;
                    }

                    if (assmSvc != null)
                    {
                        object obj = null;

                        // GetTypes can fail with ReflectionTypeLoadException when some types
                        // cannot be loaded; that case has its own handler below.
                        Type[] svcTypes = assmSvc.GetTypes();
                        foreach (Type t in svcTypes)
                        {
                            // The type name is compared after trimming and upper-casing, so the
                            // match ignores case.
                            if (t.Name.Trim().ToUpper() == className.ToUpper())
                            {
                                // Creates an instance using the parameterless constructor. Types
                                // with the right name that do not implement IKCService are created
                                // and then skipped.
                                obj = Activator.CreateInstance(t);
                                if (obj is IKCService)
                                {
                                    // The first matching type that implements IKCService becomes
                                    // the service, and the search stops there.
                                    m_binderServices = obj as IKCService;
                                    break;
                                }
                            }
                        }

                        // If no suitable type exists, the field keeps its previous value and the
                        // problem shows up only in the trace.
                        if (m_binderServices == null)
                        {
                            GaldalinTrace.WriteLine("Class not found in Assembly : " + className);
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Assembly not loaded : " + serviceName);
                    }
                }
                catch (ReflectionTypeLoadException ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Each loader exception is traced on its own, because the outer exception does
                    // not name the types that failed.
                    if (ex.LoaderExceptions != null)
                    {
                        foreach (Exception se in ex.LoaderExceptions)
                        {
                            GaldalinTrace.WriteException(se);
                        }
                    }
                    // Rethrown after tracing so that the constructor's handler sees the failure.
                    throw;
                }

                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public void ReleaseKCService()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Release runs only when a service exists. The field still refers to the
                    // instance afterwards.
                    if (m_binderServices != null)
                    {

                        m_binderServices.ReleaseService();
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);

                }
            }
        }

        /// <summary>
        /// This will check whether the Duplicate Workpapers Exists or Not in provided Binder
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <returns>Guid of the Source Workpaper</returns>
        public bool IsDuplicateWorkpaperExists(string binderID)
        {
            bool duplicateWPExists = false;
            using (new FunctionTimer())
            {
                try
                {
                    // The binder ID is passed as given, braces included, unlike
                    // CheckAndResolveDuplicateWorkpapers, which removes them.
                    duplicateWPExists = m_binderServices.IsDuplicateWorkpaperExists(binderID);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return duplicateWPExists;
        }

        /// <summary>
        /// Check for the duplicate workpapers in the binder and deletes the duplicated ones
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <returns></returns>
        public bool CheckAndResolveDuplicateWorkpapers(string binderID)
        {
            bool duplicateWPResolved = false;
            using (new FunctionTimer())
            {
                try
                {
                    // Every brace is removed from the binder ID before the duplicates are checked
                    // and resolved.
                    binderID = binderID.Replace("{", "");
                    binderID = binderID.Replace("}", "");

                    // A result of false covers both "nothing resolved" and "call failed".
                    duplicateWPResolved = m_binderServices.CheckAndResolveDuplicateWorkpapers(binderID);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return duplicateWPResolved;
        }

        /// <summary>
        /// This will check whether the Workpaper is Associated with the Title in the registry
        /// </summary>
        /// <param name="workPaperDefinitionID">KC WorkPaperDefinition Id with guid</param>
        /// <param name="titleID">Title Id with guid</param>
        /// <returns>boolean</returns>
        public bool IsWorkpaperAssociated(string workPaperDefinitionID, string titleID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Both IDs go to the service unchanged; an exception gives false.
                    return m_binderServices.IsWorkpaperAssociated(workPaperDefinitionID, titleID);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// This function is used to KC information in XML format to the Frame Code
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">KC Binder name</param>
        /// <param name="binderPath">KCBinder path</param>
        /// <returns></returns>
        public string GetBinderDiagnosticsStatus(string binderID, string binderName, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Every brace is removed, and the current UserSecurityXml is sent along with
                    // the binder details.
                    binderID = binderID.Replace("{", "");
                    binderID = binderID.Replace("}", "");
                    string strInXmlkCDiaStatus = m_binderServices.GetBinderDiagnosticsStatus(binderID, binderName, binderPath, this.UserSecurityXml);
                    return strInXmlkCDiaStatus;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // On failure the result is an empty string, which RefreshKCInformation treats
                    // as "nothing to parse".
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Update KC information in WMToKCAPILIb
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <returns>string array</returns>
        public void RefreshKCInformation(string binderID, string binderName, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Caches the status XML even when it is empty, which makes GetKCInformation
                    // and GetWPDiagnosticsCount return their defaults until the next refresh.
                    m_KCInfoXml = GetBinderDiagnosticsStatus(binderID, binderName, binderPath);

                    //load the XML into XDocument / XElement
                    if (!string.IsNullOrEmpty(m_KCInfoXml))
                    {
                        // The XML is parsed only when it is non-empty; parse errors are traced and
                        // leave the previous parsed copy in place.
                        var stringReader = new StringReader(m_KCInfoXml);
                        m_XKCInfoXML = XElement.Load(stringReader);
                        stringReader.Close();
                        stringReader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Get diagnostic information
        /// </summary>
        /// <param name="WPGuid">Workpaper Guid</param>
        /// <returns>string</returns>
        public string GetKCInformation(string WPGuid)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Requires a cached status string and a GUID longer than two characters;
                    // otherwise the method returns an empty string.
                    if ((m_KCInfoXml != null) &&
                        (m_KCInfoXml.Length > 0) &&
                        (WPGuid.Length > 2))
                    {
                        // Braces are removed so that the GUID can be compared with the bare wid
                        // attributes.
                        WPGuid = WPGuid.Replace("{", string.Empty);
                        WPGuid = WPGuid.Replace("}", string.Empty);

                        if (m_XKCInfoXML != null)
                        {
                            GaldalinTrace.WriteLine("number of elements: " + m_XKCInfoXML.Elements("item").Count().ToString());
                            // Picks the first item whose wid attribute equals the GUID, ignoring
                            // case and surrounding spaces. An item without a wid attribute makes
                            // the lookup throw, which ends in an empty result.
                            var wpTarget = m_XKCInfoXML.Elements("item").FirstOrDefault(pred => string.Equals(pred.Attribute("wid").Value.ToString().Trim(), WPGuid.Trim(), StringComparison.CurrentCultureIgnoreCase));
                            GaldalinTrace.WriteLine("item " + (wpTarget == null ? "IS " : "NOT ") + "null");

                            // A match is returned wrapped in a diagstatus element; for example an
                            // item with wid "ab" comes back as <diagstatus><item wid="ab" ...
                            // /></diagstatus>.
                            if (wpTarget != null)
                                return string.Format("<diagstatus>{0}</diagstatus>", wpTarget.ToString());
                        }
                    }
                }

                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// This function gets the number of diagostics from given workpaper
        /// </summary>
        /// <param name="WPGuid">Workpaper GUID</param>
        /// <returns>
        /// Number of Diagnostics
        /// </returns>
        public int GetWPDiagnosticsCount(string WPGuid)
        {
            using (new FunctionTimer())
            {

                try
                {
                    string Status = string.Empty;
                    int intStatus = -1;
                    XmlDocument xmlkCColl = new XmlDocument();
                    if ((m_KCInfoXml != null) && (m_KCInfoXml.Length > 0) && (WPGuid.Length > 2))
                    {
                        // The whole cached XML is upper-cased, so element and attribute names
                        // become ITEM, WID and STATUS, and the XPath below uses those names.
                        xmlkCColl.LoadXml(m_KCInfoXml.ToUpper());
                        WPGuid = WPGuid.Replace("{", "");
                        WPGuid = WPGuid.Replace("}", "");
                        // The GUID is upper-cased too, so that it matches the upper-cased
                        // attribute values.
                        WPGuid = WPGuid.ToUpper();
                        // Example: GUID "{ab-1}" gives the XPath ITEM[@WID='AB-1'].
                        string XPath = "ITEM[@WID='" + WPGuid + "']";
                        XmlNode node = xmlkCColl.DocumentElement.SelectSingleNode(XPath);
                        if (node != null)
                        {
                            if (node.Attributes["STATUS"] != null)
                            {
                                Status = node.Attributes["STATUS"].Value.ToString();
                            }
                        }
                        // Returns the item's STATUS attribute as an integer. Example: status="3"
                        // returns 3. A missing item, a missing attribute or a non-numeric value
                        // returns -1.
                        if (int.TryParse(Status, out intStatus))
                        {
                            return intStatus;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        // Without a cached status, or with a GUID of two characters or fewer, the
                        // result is -1.
                        return -1;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    return -1;
                }
            }
        }


        /// <summary>
        /// Workpaper Diagnostic List to be used as a container for sharing the information between WMToKCAPI and UI Page
        /// </summary>
        public List<WorkpaperDiagnostic> WorkpaperDiagnosticList
        {
            get { return m_workpaperDiagnosticList; }
            set { m_workpaperDiagnosticList = value; }
        }

        /// <summary>
        /// Binder Diagnostic List to be used as a container for sharing the information between WMToKCAPI and UI Page
        /// </summary>
        public List<WorkpaperDiagnostic> BinderDiagnosticList
        {
            get { return m_binderDiagnosticList; }
            set { m_binderDiagnosticList = value; }
        }

        /// <summary>
        /// Foundation workpaper List to be used as a container for sharing the information between WMToKCAPI and UI Page
        /// </summary>
        public List<string> FoundationWorkpaperList
        {
            get { return m_foundationWorkpaperList; }
            set { m_foundationWorkpaperList = value; }
        }

        /// <summary>
        /// To delete Workpaper diagnostic from binder frame
        /// </summary>
        /// <param name="binderID">KCBinder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <param name="diagnosticDescription">Diagnostic Information</param>
        /// <returns></returns>
        public void DeleteWPDiagnosticFromBinderFrame(string binderID, string binderName, string binderPath, string workpaperGuid, string wpCaption, string diagnosticDescription)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Both IDs must be longer than two characters; otherwise nothing is deleted
                    // and no error is traced.
                    if (binderID != null && binderID.Length > 2 && workpaperGuid != null && workpaperGuid.Length > 2)
                    {
                        // Both IDs lose their first and last characters, so both must arrive
                        // braced.
                        binderID = binderID.Substring(1, binderID.Length - 2);
                        workpaperGuid = workpaperGuid.Substring(1, workpaperGuid.Length - 2);
                        // The caption, the description and the current UserSecurityXml are
                        // forwarded along with the bare IDs.
                        m_binderServices.DeleteDiagnosticFromBinderFrame(binderID, binderName, binderPath, workpaperGuid, wpCaption, diagnosticDescription, UserSecurityXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// To Delete all the Diagnostics in a given Workpaper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        public void DeleteAllDiagnosticsInWorkpaper(string binderID, string workpaperGuid)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (binderID != null && binderID.Length > 2 && workpaperGuid != null && workpaperGuid.Length > 2)
                    {
                        // Same braced-input rule as DeleteWPDiagnosticFromBinderFrame.
                        binderID = binderID.Substring(1, binderID.Length - 2);
                        workpaperGuid = workpaperGuid.Substring(1, workpaperGuid.Length - 2);
                        m_binderServices.DeleteAllDiagnosticsInWorkpaper(binderID, workpaperGuid);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Change the Signoff State of the Workpaper.
        /// </summary>
        /// <param name="BinderID">KC Binder Id with guid</param>
        /// <param name="WorkPaperInstanceID">Workpaper Id with guid</param>
        /// <param name="SignOffStatus">Status of the signoff status</param>
        public void SetWorkpaperSignOff(string BinderID, string WorkPaperInstanceID, string SignOffStatus)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if ((BinderID != null) && (BinderID.Length > 2) &&
                        (WorkPaperInstanceID != null) && (WorkPaperInstanceID.Length > 2))
                    {
                        // Both IDs lose their first and last characters, so both must arrive
                        // braced.
                        BinderID = BinderID.Substring(1, BinderID.Length - 2);
                        WorkPaperInstanceID = WorkPaperInstanceID.Substring(1, WorkPaperInstanceID.Length - 2);
                        // The second, third and fifth service arguments are passed as empty
                        // strings; the sign-off status string goes last, after the security XML.
                        m_binderServices.SetWorkpaperSignOff(BinderID, string.Empty, string.Empty, WorkPaperInstanceID, string.Empty, this.UserSecurityXml, SignOffStatus);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public int IsDiagnosticInWorkpaper(string binderID, string binderName, string binderPath, string workpaperGuid, string workPaperCaption, bool rollForwardMode)
        {
            string strInXml = string.Empty;
            using (new FunctionTimer())
            {
                try
                {
                    if ((binderID != null) && (binderID.Length > 2) &&
                        (workpaperGuid != null) && (workpaperGuid.Length > 2))
                    {
                        // The workpaper diagnostic list is cleared here and is not refilled by
                        // this method.
                        WorkpaperDiagnosticList.Clear();
                        string tmpStrBinderId = string.Empty;

                        tmpStrBinderId = binderID.Substring(1, binderID.Length - 2);
                        // Records the bare binder ID as the last binder used.
                        m_strBinderIdGuid = tmpStrBinderId;

                        workpaperGuid = workpaperGuid.Substring(1, workpaperGuid.Length - 2);
                        // Asks for the same diagnostics XML as GetWPDiagnosticsString but only
                        // counts it, without parsing.
                        strInXml = m_binderServices.GetWorkPaperDiagnosticsString(tmpStrBinderId, binderName, binderPath, workpaperGuid, workPaperCaption, UserSecurityXml);

                        if (strInXml != null && strInXml.Length > 0)
                        {
                            // The text "diadata id" is counted rather than parsed: none found
                            // gives 0, exactly one gives 1, and two or more give 2. Example:
                            // occurrences at positions 10 and 80 differ, so the result is 2.
                            if (strInXml.IndexOf("diadata id") == -1)
                            {
                                return 0;
                            }
                            else if (strInXml.IndexOf("diadata id") == strInXml.LastIndexOf("diadata id"))
                            {
                                return 1;
                            }
                            else if (strInXml.IndexOf("diadata id") != strInXml.LastIndexOf("diadata id"))
                            {
                                return 2;
                            }
                        }
                        else
                            return 0;


                    }
                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

            }
            // Rejected IDs and exceptions also end here with 0.
            return 0;
        }
         
        /// <summary>
        /// Get Workpaper Diagnostics - wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <returns>Arraylist containes Guids and Caption list</returns>
        public int GetWPDiagnosticsString(string binderID, string binderName, string binderPath, string workpaperGuid, string workPaperCaption, bool rollForwardMode)
        {
            string strInXml = string.Empty;
            using (new FunctionTimer())
            {
                try
                {
                    if ((binderID != null) && (binderID.Length > 2) &&
                        (workpaperGuid != null) && (workpaperGuid.Length > 2) &&
                        (WorkpaperDiagnosticList != null))
                    {
                        // Cleared before filling, so the index getters see only this workpaper's
                        // diagnostics.
                        WorkpaperDiagnosticList.Clear();
                        string tmpStrBinderId = string.Empty;

                        tmpStrBinderId = binderID.Substring(1, binderID.Length - 2);
                        // Records the bare binder ID as the last binder used.
                        m_strBinderIdGuid = tmpStrBinderId;

                        workpaperGuid = workpaperGuid.Substring(1, workpaperGuid.Length - 2);
                        // Both IDs arrive braced; the service gets bare IDs together with the
                        // current UserSecurityXml.
                        strInXml = m_binderServices.GetWorkPaperDiagnosticsString(tmpStrBinderId, binderName, binderPath, workpaperGuid, workPaperCaption, UserSecurityXml);

                        if (strInXml.Length > 0)
                        {
                            // Appends one entry per diadata element.
                            PopulateWPDiagnosticList(strInXml);
                        }
                       
                        // The return value is the upper bound for the GetWPDiagnostic* index
                        // calls. A null XML result throws on Length, and the method then returns
                        // 0.
                        return WorkpaperDiagnosticList.Count;
                    }
                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

            }
            return 0;
        }

        /// <summary>
        /// This function opens WorkpaperDeta store UI
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <param name="workPaperCaption">Workpaper Name</param>
        /// <param name="rollForwardMode"></param>
        public void OpenWorkpaperDataStore(string binderID, string binderName, string binderPath, string workpaperGuid, string workPaperCaption, bool rollForwardMode, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Needs IDs longer than two characters and a non-null workpaper diagnostic
                    // list before it opens anything.
                    if ((binderID != null) && (binderID.Length > 2) &&
                        (workpaperGuid != null) && (workpaperGuid.Length > 2) &&
                        (WorkpaperDiagnosticList != null))
                    {
                        string tmpStrBinderId = string.Empty;

                        tmpStrBinderId = binderID.Substring(1, binderID.Length - 2);
                        m_strBinderIdGuid = tmpStrBinderId;
                        workpaperGuid = workpaperGuid.Substring(1, workpaperGuid.Length - 2);
                        // The service gets the bare IDs and the current UserSecurityXml as its
                        // security argument.
                        m_binderServices.OpenWorkpaperDataStore(tmpStrBinderId, binderName, binderPath, workpaperGuid, workPaperCaption, UserSecurityXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
        /// <summary>
        /// This will check whether the Diagnostics is present in the binder
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        public bool IsDiagnosticInBinder(string binderID, string binderName, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    string strDiaStatus = string.Empty;
                    int intDiaStatus = 0;
                    // Reuses GetBinderDiagnosticsStatus, so the binder ID may be braced or bare.
                    string strInXmlkCDiaStatus = GetBinderDiagnosticsStatus(binderID, binderName, binderPath);
                    
                    XmlDocument xmlkCColl = new XmlDocument();
                    // An empty status string makes LoadXml throw, which is traced and returns
                    // false.
                    xmlkCColl.LoadXml(strInXmlkCDiaStatus);
                    XmlNodeList nodelist = xmlkCColl.DocumentElement.SelectNodes("item");
                    if (nodelist != null)
                    {
                        foreach (XmlElement wpCKElement in nodelist)
                        {
                            strDiaStatus = wpCKElement.GetAttribute("status");
                            if (strDiaStatus != null && strDiaStatus.Length > 0)
                            {
                                if (int.TryParse(strDiaStatus, out intDiaStatus))
                                {
                                    // Returns true at the first item whose numeric status is above
                                    // zero. Example: statuses "0", "", "2" give true at the third
                                    // item; all zeros give false.
                                    if (intDiaStatus > 0)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }

                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    return false;
                }

            }
            return false;
        }

        /// <summary>
        /// Gets WorkpaperDiagnostic type - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Worpaper Diagnostics type</returns>
        public string GetWPDiagnosticType(int index)
        {
            // Negative or too-large indexes return an empty string; the same guard protects the
            // other diagnostic getters.
            if ((index >= 0) && (WorkpaperDiagnosticList != null) && (WorkpaperDiagnosticList.Count > index))
            {
                return WorkpaperDiagnosticList[index].type;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets WorkpaperDiagnostic ID - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Worpaper Diagnostics IDs</returns>
        public string GetWPDiagnosticID(int index)
        {
            if ((index >= 0) && (WorkpaperDiagnosticList != null) && (WorkpaperDiagnosticList.Count > index))
            {
                return WorkpaperDiagnosticList[index].id;
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Gets WorkpaperDiagnostic Other Information - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Worpaper Diagnostics OtherInfo</returns>
        public string GetWPDiagnosticOtherInfo(int index)
        {
            if ((index >= 0) && (WorkpaperDiagnosticList != null) && (WorkpaperDiagnosticList.Count > index))
            {
                return WorkpaperDiagnosticList[index].otherInfo;
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Gets WorkpaperDiagnostic Description - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Worpaper Diagnostics Description</returns>
        public string GetWPDiagnosticDescription(int index)
        {
            if ((index >= 0) && (WorkpaperDiagnosticList != null) && (WorkpaperDiagnosticList.Count > index))
            {
                return WorkpaperDiagnosticList[index].description;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets binder diagnostic Description - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Binder Diagnostics type</returns>
        public string GetBinderDiagnosticType(int index)
        {
            // Reads the binder-wide list filled by GetAllDiagnosticsInBinder, sorted by type,
            // using the same range guard.
            if ((index >= 0) && (BinderDiagnosticList != null) && (BinderDiagnosticList.Count > index))
            {
                return BinderDiagnosticList[index].type;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets Workpaper Description -wrapper for IKCService
        /// </summary>
        /// <param name="index">Index in List</param>
        /// <returns>WorkpaperDiagnostics Description</returns>
        public string GetBinderDiagnosticDescription(int index)
        {
            // Description of the binder diagnostic at this sorted position; empty when out of
            // range.
            if ((index >= 0) && (BinderDiagnosticList != null) && (BinderDiagnosticList.Count > index))
            {
                return BinderDiagnosticList[index].description;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets Workpaper Name to which the diagnostic is applicable - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index in List</param>
        /// <returns>Work paper Name</returns>
        public string GetBinderDiagnosticWPName(int index)
        {
            // Caption of the workpaper the diagnostic came from, copied in by
            // PopulateDiagnosticList.
            if ((index >= 0) && (BinderDiagnosticList != null) && (BinderDiagnosticList.Count > index))
            {
                return BinderDiagnosticList[index].wpName;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get all the diagnostics associated with the binder from each work paper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuidList">Guid List</param>
        /// <param name="workPaperCaptionList">Caption List</param>
        /// <returns>Aarraylist contains Guids and Captions</returns>
        public int GetAllDiagnosticsInBinder(string binderID, string binderName, string binderPath, string workpaperGuidList, string workPaperCaptionList, bool rollForwardMode, object sender)
        {
            string strInXml = string.Empty;
            using (new FunctionTimer())
            {

                try
                {
                    // A binder ID of two characters or fewer leaves the list untouched and returns
                    // its current count.
                    if ((binderID != null) && (binderID.Length > 2))
                    {
                        if (BinderDiagnosticList != null)
                            BinderDiagnosticList.Clear();
                        // Collection runs only when all five strings are non-empty; otherwise the
                        // list stays cleared and the count is 0.
                        if ((!string.IsNullOrEmpty(binderID)) &&
                            (!string.IsNullOrEmpty(binderName)) &&
                            (!string.IsNullOrEmpty(binderPath)) &&
                            (!string.IsNullOrEmpty(workpaperGuidList)) &&
                            (!string.IsNullOrEmpty(workPaperCaptionList)))
                        {
                            // Roll-forward mode is passed on as true here, whatever the caller
                            // supplied. The sender is the background worker that reports progress.
                            PopulateBinderDiagnosticList(binderID, binderName, binderPath, workpaperGuidList, workPaperCaptionList, true, sender);
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            if (BinderDiagnosticList != null)
            {
                // The count is stored so that ProcessGettingDiagnostics can return it after the
                // form closes.
                m_binderDiagnosticCount = BinderDiagnosticList.Count;
                return BinderDiagnosticList.Count;
            }
            else
                return 0;
        }

        /// <summary>
        /// Processing all the Binder diagnostics in a seperate thread along with Proess Bar UI
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuidList">Guid List</param>
        /// <param name="workPaperCaptionList">Caption List</param>
        /// <returns>Aarraylist contains Guids and Captions</returns>
        public int ProcessGettingDiagnostics(string binderID, string binderName, string binderPath, string workpaperGuidList, string workPaperCaptionList, bool rollForwardMode)
        {
            // The form receives the binder details, the GUID and caption lists, and this object.
            ProgressGettingDiagForm processForm = new ProgressGettingDiagForm(new BinderWPInfo { BinderID = binderID, BinderName = binderName, BinderPath = binderPath, WPIDList = workpaperGuidList, WPNameList = workPaperCaptionList, rollForwardMode = rollForwardMode }, this);
            // Tells the form which method to run as its long process; the form later calls it with
            // a sender argument.
            processForm.LongProcess = this.GetAllDiagnosticsInBinder;
            processForm.ShowDialog();
            processForm.ProcessBackgroudProgress();
            // Returns the count saved by GetAllDiagnosticsInBinder, which is the previous count if
            // that method did not run to its end.
            return m_binderDiagnosticCount;
        }

        /// <summary>
        /// Security XML that is passed to most service calls. It starts as null until
        /// SetUserSecurityXml or a roll-forward call assigns it.
        /// </summary>
        public string UserSecurityXml { get; set; }

        /// <summary>
        /// The property stores the Workpaper XML and it is used for sharing information between WMToKCAPILIb and UI DatMill
        /// </summary>
        public List<string> ArWorkpaperAttribs
        {
            get { return m_arWpAtribs; }
            set { m_arWpAtribs = value; }
        }

        /// <summary>
        /// Offset for the workpapers to be used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        public int IOffset
        {
            get { return m_iOffset; }
        }

        /// <summary>
        /// Gets the Workpaper name for the given Index - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="index">Index to be requested</param>
        /// <returns>Workpaper Name</returns>
        public string GetWorkpaperName(int index)
        {
            using (new FunctionTimer())
            {
                string name = string.Empty;
                if ((null != ArWorkpaperAttribs) && (ArWorkpaperAttribs.Count > 0))
                {
                    // Entry 0 of each four-entry group is the name. An index past the end throws
                    // to the caller, because this getter has no try block.
                    name = ArWorkpaperAttribs[index * IOffset];
                }
                return name;
            }
        }
        /// <summary>
        /// Gets the Workpaper ID for the given Index - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="index">Index to be requested</param>
        /// <returns>Workpaper ID</returns>
        public string GetWorkpaperID(int index)
        {
            using (new FunctionTimer())
            {
                string id = string.Empty;
                if ((null != ArWorkpaperAttribs) && (ArWorkpaperAttribs.Count > 0))
                {
                    // Entry 1 is the instance ID, stored with braces by ParseWorkPaperXml.
                    id = ArWorkpaperAttribs[index * IOffset + 1];
                }
                return id;
            }
        }
        /// <summary>
        /// Gets the Workpaper RF Flag for the given Index - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="index">Index to be requested</param>
        /// <returns>Workpaper RF Flag</returns>
        public string GetWorkpaperRFFlag(int index)
        {
            using (new FunctionTimer())
            {
                string RFFlag = string.Empty;
                if ((null != ArWorkpaperAttribs) && (ArWorkpaperAttribs.Count > 0))
                {
                    // Entry 2 is the roll-forward type, where "1" from the XML has been turned
                    // into "5".
                    RFFlag = ArWorkpaperAttribs[index * IOffset + 2];
                }
                return RFFlag;
            }
        }
        /// <summary>
        /// Gets the Workpaper RF Retain Data Flag for the given Index - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="index">Index to be requested</param>
        /// <returns>Workpaper RF Retain Data Flag</returns>
        public string GetWorkpaperRFRetainData(int index)
        {
            using (new FunctionTimer())
            {
                string RFRDFlag = string.Empty;
                if ((null != ArWorkpaperAttribs) && (ArWorkpaperAttribs.Count > 0))
                {
                    // Entry 3 is the retain-data flag, which ParseWorkPaperXml sets to "0".
                    RFRDFlag = ArWorkpaperAttribs[index * IOffset + 3];
                }
                return RFRDFlag;
            }
        }

        /// <summary>
        /// Gets KC Workpaper id - wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperID">Workpaper Id with guid</param>
        /// <returns>Workpaper ID</returns>
        public string GetKCWorkpaperID(string binderID, string binderName, string binderPath, string workpaperID)
        {
            using (new FunctionTimer())
            {
                // The IDs are forwarded unchanged and there is no try block, so service exceptions
                // reach the COM caller.
                return m_binderServices.GetKCWorkpaperID(binderID, binderName, binderPath, workpaperID);
            }
        }

        /// <summary>
        /// Gets all workpapers created - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <returns></returns>
        public string[] GetWorkpapers()
        {
            using (new FunctionTimer())
            {
                // Returns a copy of the flat list, four entries per workpaper, or null when it is
                // empty.
                if (ArWorkpaperAttribs != null && ArWorkpaperAttribs.Count > 0)
                    return ArWorkpaperAttribs.ToArray();
                else
                    return null;
            }
        }

        /// <summary>
        /// Get the Agreement corresponding to binder for audit documentation.
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        public void OpenBinder(string binderID, string binderName, string binderPath)
        {
            GaldalinTrace.WriteLine("WMToKCAPI::OpenBinder() KCBinderID = " + binderID + ",  binderPath = " + binderPath);
            using (new FunctionTimer())
            {
                try
                {
                    // With no service loaded, the call does nothing.
                    if (null != m_binderServices)
                    {
                        // The binder ID loses its first and last characters before use.
                        string kcBinderId = binderID.Substring(1, binderID.Length - 2);

                        // Records the bare ID as the last binder used, then opens it with the
                        // current UserSecurityXml.
                        m_strBinderIdGuid = kcBinderId;
                        m_binderServices.OpenBinder(kcBinderId, binderName, binderPath, UserSecurityXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }

        }

        /// <summary>
        /// Wrapper for CreateNewWorkpapers
        /// </summary>
        /// <param name="strBinderID">KC Binder Id with guid</param>
        /// <param name="strBinderName">Title Binder Name</param>
        /// <param name="strBinderPath">KC Binder Path</param>
        /// <returns>Integer</returns>
        public int CreateWorkPapers(string strBinderID, string strBinderName, string strBinderPath)
        {
            using (new FunctionTimer())
            {
                int arrLength = 0;
                string newDwpXml = string.Empty;
                string KCBinderId = string.Empty;
                // The path is recorded before the try, so it is kept even if the call fails.
                m_strBinderPath = strBinderPath;
                try
                {
                    // Every brace is removed here, unlike CreateWorkPaper, which cuts characters
                    // by position.
                    strBinderID = strBinderID.Replace("}", "");
                    strBinderID = strBinderID.Replace("{", "");
                    m_strBinderIdGuid = strBinderID;
                    // The service creates the binder's new workpapers and returns XML describing
                    // them.
                    newDwpXml = m_binderServices.CreateNewWorkpapers(strBinderID, strBinderName, strBinderPath, UserSecurityXml);
                    // The list is cleared only once the service call has returned, and then
                    // refilled from the returned XML.
                    ArWorkpaperAttribs.Clear();
                    if (newDwpXml.Length > 0)
                    {
                        ParseWorkPaperXml(newDwpXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                // Returns the number of workpapers, entries divided by four. Example: 3 workpapers
                // give 12 entries and a result of 3.
                if (ArWorkpaperAttribs.Count > 0)
                    arrLength = ArWorkpaperAttribs.Count / 4;

                return arrLength;
            }
        }
        /// <summary>
        /// Wrapper for CreateNewWorkpapers
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="titleID">Title Id with guid</param>
        /// <param name="definitionID">KC Workpaper Id with guid</param>
        /// <returns>Integer</returns>
        public int CreateWorkPaper(string binderID, string binderName, string binderPath, string titleID, string definitionID, string databindingkey)
        {
            using (new FunctionTimer())
            {
                int arrLength = 0;
                // Cleared before the call, so a failure returns 0.
                ArWorkpaperAttribs.Clear();
                string newDwpXml = string.Empty;
                string KCBinderId = string.Empty;
                m_strBinderPath = binderPath;
                try
                {
                    // The binder ID must arrive braced, because its first and last characters are
                    // removed.
                    KCBinderId = binderID.Substring(1, binderID.Length - 2);
                    m_strBinderIdGuid = KCBinderId;
                    // The title ID, definition ID and data binding key are forwarded unchanged.
                    newDwpXml = m_binderServices.CreateNewWorkpaper(KCBinderId, binderName, binderPath, titleID, definitionID, databindingkey, UserSecurityXml);
                    if (newDwpXml.Length > 0)
                    {
                        // One new workpaper normally adds four entries, giving a return value of
                        // 1.
                        ParseWorkPaperXml(newDwpXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                if (ArWorkpaperAttribs.Count > 0)
                    arrLength = ArWorkpaperAttribs.Count / 4;
                return arrLength;
            }
        }

        /// <summary>
        /// Wrapper for CreateMissingFoundationNewWorkpapers
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="titleID">Title Id with guid</param>
        /// <returns>Integer</returns>
        public int CreateMissingFoundationWorkPapers(string binderID, string binderName, string binderPath, string titleID)
        {
            using (new FunctionTimer())
            {
                int arrLength = 0;
                // Cleared before the call, so a failure returns 0.
                ArWorkpaperAttribs.Clear();
                string newDwpXml = string.Empty;
                string KCBinderId = string.Empty;
                m_strBinderPath = binderPath;
                try
                {
                    KCBinderId = binderID.Substring(1, binderID.Length - 2);
                    m_strBinderIdGuid = KCBinderId;
                    // Asks the service to create the foundation workpapers the binder lacks for
                    // this title, and parses the XML that describes them.
                    newDwpXml = m_binderServices.CreateMissingFoundationWorkpapers(KCBinderId, binderName, binderPath, titleID, UserSecurityXml);
                    if (newDwpXml.Length > 0)
                    {
                        ParseWorkPaperXml(newDwpXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                if (ArWorkpaperAttribs.Count > 0)
                    arrLength = ArWorkpaperAttribs.Count / 4;
                return arrLength;
            }
        }

        /// <summary>
        /// Wrapper for CreateSingleWorkpaper
        /// </summary>
        /// <param name="strBinderID">KC Binder Id with guid</param>
        /// <param name="strBinderName">Title Binder Name</param>
        /// <param name="strBinderPath">KC Binder Path</param>
        /// <returns>Integer</returns>
        public string CreateNewWorkpapers(string strBinderID, string strBinderName, string strBinderPath)
        {
            string strInXml = string.Empty;
            using (new FunctionTimer())
            {
                try
                {
                    string tmpStrBinderId = string.Empty;
                    m_strBinderPath = strBinderPath;
                    // The binder ID must arrive braced; it also becomes the recorded binder ID.
                    tmpStrBinderId = strBinderID.Substring(1, strBinderID.Length - 2);
                    m_strBinderIdGuid = tmpStrBinderId;
                    // Returns the raw XML without filling ArWorkpaperAttribs, unlike
                    // CreateWorkPapers.
                    strInXml = m_binderServices.CreateNewWorkpapers(tmpStrBinderId, strBinderName, strBinderPath, UserSecurityXml);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return strInXml;
        }
        
        public bool ConvertTorreZaToKnowledgeCoachIntro(string binderID, string binderName, string binderPath, string titleID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // All IDs go through unchanged with the current UserSecurityXml; an exception
                    // returns false.
                    return m_binderServices.ConvertTorreZaToKnowledgeCoachIntro(binderID, binderName, binderPath, titleID, UserSecurityXml);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                return false;
            }
        }
        /// <summary>
        /// Calls Rollforward code from Binder code.
        /// KC Copies binder and workpapers to new binder location with same Ids.
        /// Moves V3 Workpapers to new binder location.
        /// Imports the title versions of workpapers from new binder location.
        /// </summary>
        /// <param name="sourceBinderID">KC Source Binder Id with guid</param>
        /// <param name="sourceBinderName">Title Binder Name</param>
        /// <param name="sourceBinderPath">KC Source Binder Path</param>
        /// <param name="targetBinderID">KC Target Binder Id with guid</param>
        /// <param name="targetBinderName">Title Binder Name</param>
        /// <param name="targetBinderPath">KC Target Binder Path</param>
        public void RollForwardBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath)
        {
            GaldalinTrace.WriteLine("WMToKCAPI::RollForwardBinder() KCBinderIDSource = " + sourceBinderID + ",  KCBinderIDTarget = " + targetBinderID);
            using (new FunctionTimer())
            {
                try
                {
                    // Both binder IDs must arrive braced, because their first and last characters
                    // are removed.
                    string KCBinderIDSource = sourceBinderID.Substring(1, sourceBinderID.Length - 2);
                    string KCBinderIDTarget = targetBinderID.Substring(1, targetBinderID.Length - 2);

                    // The names and paths are forwarded as given.
                    m_binderServices.RollForwardBinder(KCBinderIDSource, sourceBinderName, sourceBinderPath, KCBinderIDTarget, targetBinderName, targetBinderPath);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
        ///<summary>
        /// Update the Binder FIle after Roll Binder
        /// <param name="strBinderId">Binder Guid</param>
        /// <param name="strBinderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <returns> the count of titles that did not be successfully updated</returns>
        /// </summary>
        public int UpdateBinderAfterRollforward(string strBinderId, string strBinderName, string binderPath, string licenceXML)
        {
            using (new FunctionTimer())
            {
                int count = 0;
                try
                {
                    // Only an empty string is replaced by licenceXML; a null UserSecurityXml stays
                    // null.
                    if (UserSecurityXml == string.Empty)
                    {
                        UserSecurityXml = licenceXML;
                    }
                    // The binder ID must arrive braced. The result is the count reported by the
                    // service, or 0 on failure.
                    string tmpKCBinderID = strBinderId.Substring(1, strBinderId.Length - 2);
                    count = m_binderServices.UpdateBinderAfterRollforward(tmpKCBinderID, strBinderName, binderPath, this.UserSecurityXml);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                return count;
            }
        }

        ///<summary>
        /// Update the Binder FIle after Roll Binder
        /// <param name="strBinderId">Binder Guid</param>
        /// <param name="strBinderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="titleLstXML">title list wpLibInfo array in json format</param>
        /// <returns> the count of titles that did not be successfully updated</returns>
        /// </summary>
        public int UpdateBinderAfterRollforward(string strBinderId, string strBinderName, string binderPath, string licenceXML, string titleLstXML)
        {
            using (new FunctionTimer())
            {
                int count = 0;
                try
                {
                    // Same licence fallback as the four-argument overload.
                    if (UserSecurityXml == string.Empty)
                    {
                        UserSecurityXml = licenceXML;
                    }
                    string tmpKCBinderID = strBinderId.Substring(1, strBinderId.Length - 2);
                    // The extra title list string is forwarded unchanged to the matching service
                    // overload.
                    count = m_binderServices.UpdateBinderAfterRollforward(tmpKCBinderID, strBinderName, binderPath, this.UserSecurityXml, titleLstXML);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                return count;
            }
        }

        ///<summary>
        /// Update the Binder FIle after Roll Binder
        /// <param name="binderWpXML">Binder WP XML</param>
        /// <param name="licenceXML">Title Licence</param>
        /// <returns> The latest title version XML for the WP in the Binder</returns>
        /// </summary>

        public string GetBinderLatestTitleVersionXML(string binderWpXML, string licenceXML)
        {
            using (new FunctionTimer())
            {

                string latestTitleVersionXML = "";
                try
                {
                    // The licence may be stored as UserSecurityXml, but the service call below
                    // receives licenceXML directly.
                    if (UserSecurityXml == string.Empty)
                    {
                        UserSecurityXml = licenceXML;
                    }
                    // Returns an empty string when the call throws.
                    latestTitleVersionXML = m_binderServices.GetBinderLatestTitleVersionXML(binderWpXML, licenceXML);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                return latestTitleVersionXML;
            }
        }

        /// <summary>
        /// Wrapper for CopyBinder
        /// </summary>
        /// <param name="sourceBinderID">KC Source Binder Id with guid</param>
        /// <param name="sourceBinderName">Title Binder Name</param>
        /// <param name="sourceBinderPath">KC Source Binder Path</param>
        /// <param name="targetBinderID">KC Target Binder Id with guid</param>
        /// <param name="targetBinderName">Title Binder Name</param>
        /// <param name="targetBinderPath">KC Target Binder Path</param>
        public void CopyBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath)
        {
            GaldalinTrace.WriteLine("WMToKCAPI::CopyBinder() KCBinderIDSource = " + sourceBinderID + ",  KCBinderIDTarget = " + targetBinderID);
            using (new FunctionTimer())
            {
                try
                {
                    // Both binder IDs must arrive braced, as in RollForwardBinder.
                    string KCBinderIDSource = sourceBinderID.Substring(1, sourceBinderID.Length - 2);
                    string KCBinderIDTarget = targetBinderID.Substring(1, targetBinderID.Length - 2);

                    m_binderServices.CopyBinder(KCBinderIDSource, sourceBinderName, sourceBinderPath, KCBinderIDTarget, targetBinderName, targetBinderPath);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Displays KC Diagonsti sunnary
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        public void DisplayKCDiagnosticSummary(string binderID, string binderName, string binderIndex, string binderPath, string UserSecurityXml)
        {
            GaldalinTrace.WriteLine("WMToKCAPI::DisplayKCDiagnosticSummary()");
            using (new FunctionTimer())
            {
                try
                {
                    // Every brace is removed from the binder ID.
                    binderID = binderID.Replace("{", "");
                    binderID = binderID.Replace("}", "");

                    // The UserSecurityXml used here is the method parameter, which hides the
                    // property of the same name.
                    m_binderServices.DisplayDiagnosticSummary(binderID, binderName, binderIndex, binderPath, UserSecurityXml);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Updates KC Diagonsti summary
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="types"></param>
        public void WMRefreshDiagnosticSummary(string binderID, int types)
        {
            GaldalinTrace.WriteLine("WMToKCAPI::WMRefreshDiagnosticSummary()");
            using (new FunctionTimer())
            {
                try
                {
                    // The binder ID and the types value are passed unchanged.
                    m_binderServices.WMRefreshDiagnosticSummary(binderID, types);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Displays KC Repair Workpaper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        public void RepairKCWorkpaper(string binderID, string binderName, string binderPath, string workpaperGuid, string UserSecurityXml)
        {
            GaldalinTrace.WriteLine("WMToKCAPI::RepairWorkpaper()");
            using (new FunctionTimer())
            {
                try
                {
                    // Every brace is removed from both IDs.
                    binderID = binderID.Replace("{", "");
                    binderID = binderID.Replace("}", "");

                    workpaperGuid = workpaperGuid.Replace("{", "");
                    workpaperGuid = workpaperGuid.Replace("}", "");

                    // Locates the workpaper's document file so that its custom properties can be
                    // saved before the repair.
                    var wpFile = GetPhysicalFileBasedOnBinderPathAndWpGuid(binderPath, workpaperGuid);
                    // Saves the properties before the repair, so that the values the repair
                    // overwrites can be put back.
                    var wmRelatedCDPs = GetAllWMRelatedCDPs(wpFile);

                    // The UserSecurityXml used here is the method parameter, not the property.
                    m_binderServices.RepairWorkpaper(binderID, binderName, binderPath, workpaperGuid, UserSecurityXml);

                    // Writes the saved values back after the repair. If the repair throws, this
                    // step is skipped and the repaired file keeps whatever the repair left.
                    SetAllWMRelatedCDPs(wpFile, wmRelatedCDPs);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        private string GetPhysicalFileBasedOnBinderPathAndWpGuid(string binderPath, string workPaperGuid)
        {
            var wpFile = string.Empty;
            try
            {
                // Braces are added back where missing, because the file names use the braced GUID.
                workPaperGuid = workPaperGuid.StartsWith("{") ? workPaperGuid : "{" + workPaperGuid;
                workPaperGuid = workPaperGuid.EndsWith("}") ? workPaperGuid : workPaperGuid + "}";

                // Example: binderPath "B" and GUID "abc" give "B\{abc}.docx".
                wpFile = Path.Combine(binderPath, workPaperGuid + ".docx");
                if (!File.Exists(wpFile))
                {
                    // If the .docx file is missing, the .xlsx name is returned without checking
                    // that it exists; callers check existence themselves.
                    wpFile = Path.Combine(binderPath, workPaperGuid + ".xlsx");
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return wpFile;
        }

        private Dictionary<string, string> GetAllWMRelatedCDPs(string fileName)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            try
            {
                // A missing file returns an empty dictionary, so nothing is written back later.
                if (File.Exists(fileName))
                {
                    // Properties are read in a fixed order. A failure on any read other than
                    // _KCRefreshContent stops the reading, and later keys are missing from the
                    // result.
                    result.Add("Version", m_binderServices.GetCustomDataProperty(fileName, "Version", CDPTypes.NumberInteger).ToString());
                    result.Add("Solution ID", m_binderServices.GetCustomDataProperty(fileName, "Solution ID", CDPTypes.Text).ToString());

                    // _KCRefreshContent is read in its own try, so a file without it still yields
                    // the remaining properties.
                    try
                    {
                        result.Add("_KCRefreshContent", m_binderServices.GetCustomDataProperty(fileName, "_KCRefreshContent", CDPTypes.NumberInteger).ToString());
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                    }

                    // The remaining properties are all read as text.
                    result.Add("_HasBeenSignedOff", m_binderServices.GetCustomDataProperty(fileName, "_HasBeenSignedOff", CDPTypes.Text).ToString());
                    result.Add("UseRFSetting", m_binderServices.GetCustomDataProperty(fileName, "UseRFSetting", CDPTypes.Text).ToString());
                    result.Add("keepResponses", m_binderServices.GetCustomDataProperty(fileName, "keepResponses", CDPTypes.Text).ToString());
                    result.Add("ResetResponses", m_binderServices.GetCustomDataProperty(fileName, "ResetResponses", CDPTypes.Text).ToString());
                    result.Add("mergePriorRowCustomization", m_binderServices.GetCustomDataProperty(fileName, "mergePriorRowCustomization", CDPTypes.Text).ToString());
                    result.Add("KeepAuditProgam", m_binderServices.GetCustomDataProperty(fileName, "KeepAuditProgam", CDPTypes.Text).ToString());
                    result.Add("KeepCustomProgram", m_binderServices.GetCustomDataProperty(fileName, "KeepCustomProgram", CDPTypes.Text).ToString());
                    result.Add("KeepModifications", m_binderServices.GetCustomDataProperty(fileName, "KeepModifications", CDPTypes.Text).ToString());
                    result.Add("_AssemblyName", m_binderServices.GetCustomDataProperty(fileName, "_AssemblyName", CDPTypes.Text).ToString());
                    result.Add("_AssemblyLocation", m_binderServices.GetCustomDataProperty(fileName, "_AssemblyLocation", CDPTypes.Text).ToString());
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return result;
        }

        private void SetAllWMRelatedCDPs(string fileName, Dictionary<string, string> cdps)
        {
            try
            {
                // A missing file means nothing is written.
                if (File.Exists(fileName))
                {
                    foreach (var cdp in cdps)
                    {
                        // The key is trimmed and upper-cased only to choose the property type; the
                        // original key is what gets written.
                        var cdpTypeKey = cdp.Key.Trim().ToUpper();
                        // Version and _KCRefreshContent were read as integers, so they are
                        // converted back with Convert.ToInt32. A non-numeric value throws and
                        // stops the remaining writes.
                        if (cdpTypeKey == "VERSION" ||
                            cdpTypeKey == "_KCREFRESHCONTENT")
                            m_binderServices.SetCustomDataProperty(fileName, cdp.Key, Convert.ToInt32(cdp.Value), CDPTypes.NumberInteger);
                        else
                            m_binderServices.SetCustomDataProperty(fileName, cdp.Key, cdp.Value, CDPTypes.Text);
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// This function is used to open a work paper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <param name="workpaperName">Workpaper Name</param>
        /// <param name="bRollForwardMode">Only written to the trace</param>
        /// <param name="xmlLicense">TitleLicense XML</param>

        public void OpenWorkPaper(string binderID, string binderName, string binderPath, string workpaperGuid, string workpaperName, string workpaperExtension, bool bRollForwardMode, string xmlLicense)
        {
            GaldalinTrace.WriteLine("WMToKCAPI::OpenWorkPaper() bRollForwardMode = " + bRollForwardMode.ToString());
            using (new FunctionTimer())
            {
                try
                {
                    // Both IDs must arrive braced, because their first and last characters are
                    // removed.
                    binderID = binderID.Substring(1, binderID.Length - 2);
                    workpaperGuid = workpaperGuid.Substring(1, workpaperGuid.Length - 2);
                    // The service gets the bare IDs, the name and the current UserSecurityXml; the
                    // extension and license arguments are not forwarded.
                    m_binderServices.OpenWorkpaper(binderID, binderName, binderPath, workpaperGuid, workpaperName, UserSecurityXml);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// This functions updates the Binder for the given Workpaper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        public void UpdateBinder(string binderID, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Needs a loaded service and an ID of at least two characters. A two-character
                    // input such as "{}" passes and yields an empty ID.
                    if (m_binderServices != null && binderID.Length > 1)
                    {
                        string tmpBinderID = binderID.Substring(1, binderID.Length - 2);
                        // The second service argument is passed as an empty string.
                        m_binderServices.UpdateBinder(tmpBinderID, string.Empty, binderPath, UserSecurityXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// This function updates the workpaper in Binder File
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workPaperInstanceID">KC Workpaper instance Id with guid</param>
        public void UpdateWorkpaper(string binderID, string binderPath, string workPaperInstanceID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Same guard as UpdateBinder; braces are then removed everywhere.
                    if (m_binderServices != null && binderID.Length > 1)
                    {
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        // Records the bare ID and the path as the last binder used.
                        m_strBinderIdGuid = binderID;
                        m_strBinderPath = binderPath;

                        workPaperInstanceID = workPaperInstanceID.Replace("{", "");
                        workPaperInstanceID = workPaperInstanceID.Replace("}", "");

                        // The instance ID also has every brace removed before it is forwarded.
                        m_binderServices.UpdateWorkpaper(binderID, string.Empty, binderPath, workPaperInstanceID, this.UserSecurityXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// This function is used to sync workpaper with updated Title Version
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        public void ApplyTemplateChanges(string binderID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Requires a loaded service and an ID of at least two characters.
                    if (m_binderServices != null && binderID.Length > 1)
                    {
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        m_strBinderIdGuid = binderID;
                        // Sends the bare ID and the current UserSecurityXml.
                        m_binderServices.ApplyTemplateChanges(binderID, this.UserSecurityXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// This function is used to close binder
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        public void CloseBinder(string binderID)
        {
            // The raw binder ID is included in the timer label.
            using (new FunctionTimer("WMToKCAPI::CloseBinder() KCBinderID = " + binderID))
            {
                try
                {
                    if (null != m_binderServices)
                    {
                        // Every brace is removed before the binder is closed.
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        m_binderServices.CloseBinder(binderID);
                    }

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// This function is used to close binder and to restart KC Service
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="restartServiceIfNoBinderOpen">Flag to determine the KC Service has to be restarted</param>
        public void CloseBinderAndRestartService(string binderID, bool restartServiceIfNoBinderOpen)
        {
            using (new FunctionTimer("KCBinderID = " + binderID + "restartServiceIfNoBinderOpen = " + restartServiceIfNoBinderOpen.ToString()))
            {
                try
                {
                    if (null != m_binderServices)
                    {
                        // With the flag false, a two-argument CloseBinder(binderID, false) is
                        // invoked by reflection on the concrete service type. With it true, the
                        // one-argument CloseBinder of this class is used, which removes braces
                        // itself.
                        if (!restartServiceIfNoBinderOpen)
                        {
                            binderID = binderID.Replace("{", "");
                            binderID = binderID.Replace("}", "");
                            object[] args = new object[2];
                            args[0] = binderID;
                            args[1] = false;
                            // InvokeMember chooses the overload at run time from the two
                            // arguments; if the type has no such method, the exception is traced.
                            m_binderServices.GetType().InvokeMember("CloseBinder", BindingFlags.InvokeMethod, null, m_binderServices, args);
                        }
                        else
                            CloseBinder(binderID);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }


        /// <summary>
        /// This function is used to delete the workpaper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workPaperInstanceIDs">KC Workpaper instance Ids with guid</param>
        public void DeleteWorkpaper(string binderID, string binderPath, string workPaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Requires a loaded service and an ID of at least two characters.
                    if (m_binderServices != null && binderID.Length > 1)
                    {
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        // Braces are removed only from an instance string longer than one
                        // character. Example: "{a},{b}" becomes "a,b".
                        if (workPaperInstanceIDs.Length > 1)
                        {
                            workPaperInstanceIDs = workPaperInstanceIDs.Replace("{", "");
                            workPaperInstanceIDs = workPaperInstanceIDs.Replace("}", "");
                        }

                        // The second service argument is passed as an empty string, together with
                        // the current UserSecurityXml.
                        m_binderServices.DeleteWorkPaper(binderID, string.Empty, binderPath, workPaperInstanceIDs, UserSecurityXml);

                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
        /// <summary>
        /// This will delete the workpaper from the selected Workpaper properties dialog box
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workPaperInstanceIDs">KC Workpaper instance Ids with guid</param>
        public void DeleteWorkpaperFromSWP(string binderID, string binderPath, string workPaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_binderServices != null && binderID.Length > 1)
                    {
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        if (workPaperInstanceIDs.Length > 1)
                        {
                            workPaperInstanceIDs = workPaperInstanceIDs.Replace("{", "");
                            workPaperInstanceIDs = workPaperInstanceIDs.Replace("}", "");
                        }

                        // Same conversion as DeleteWorkpaper; only the service method differs.
                        m_binderServices.DeleteWorkPaperFromSelectedWorkpaperProperties(binderID, string.Empty, binderPath, workPaperInstanceIDs, this.UserSecurityXml);

                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
       /// <summary>
       /// This function Deletes the Binder File
       /// </summary>
       /// <param name="binderID">KC Binder Id with guid</param>
       /// <param name="binderPath">KC Binder Path</param>
        public void DeleteBinder(string binderID, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Requires a loaded service and an ID of at least two characters.
                    if (m_binderServices != null && binderID.Length > 1)
                    {
                        string KCBinderId = string.Empty;
                        // The binder ID loses its first and last characters, so it must arrive
                        // braced.
                        KCBinderId = binderID.Substring(1, binderID.Length - 2);
                        m_binderServices.DeleteBinder(KCBinderId, binderPath);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Creates a single assembly instance - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="titleID">Title Id with guid</param>
        /// <param name="definitionID">KC Workpapers Id with guid</param>
        /// <returns> return created  workpapers xml</returns>
        public string CreateSingleWorkpaper(string binderID, string binderName, string binderPath, string titleID, string definitionID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // With no service loaded, the method returns an empty string.
                    if (m_binderServices != null)
                    {
                        int arrLength = 0;
                        // Braces are removed from the binder and title IDs; the definition ID is
                        // passed as given.
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");

                        titleID = titleID.Replace("{", "");
                        titleID = titleID.Replace("}", "");

                        // Uses the overload without a data binding key.
                        string newDwpXml = m_binderServices.CreateNewWorkpaper(binderID, binderName, binderPath, titleID, definitionID, UserSecurityXml);
                        // The list is refilled from the returned XML, so the Get* index calls see
                        // this workpaper.
                        ArWorkpaperAttribs.Clear();
                        if (newDwpXml.Length > 0)
                        {
                            ParseWorkPaperXml(newDwpXml);
                        }
                        if (ArWorkpaperAttribs.Count > 0)
                            arrLength = ArWorkpaperAttribs.Count / 4;
                        // Returns the XML itself, not a count.
                        return newDwpXml;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                return string.Empty;
            }
        }

        public void SetUserSecurityXml(string securityXml)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The raw XML is stored first, so it is kept even if parsing below fails.
                    UserSecurityXml = securityXml;

                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(securityXml);

                    // Each child of the root other than titles is a right. Its name maps to its
                    // text parsed as a boolean; Boolean.Parse accepts "true" or "false" in any
                    // case and throws on anything else, which stops the parsing.
                    foreach (XmlNode child in xmlDocument.DocumentElement.ChildNodes)
                    {
                        if (!child.Name.Equals("titles"))
                        {
                            m_UserSecurityDictionary[child.Name] = Boolean.Parse(child.InnerText);
                        }
                    }

                    // Title licences are keyed by the titleid attribute text with the haslicence
                    // flag. A missing titles element throws after the rights are stored.
                    XmlNode titleNode = xmlDocument.DocumentElement.SelectSingleNode("titles");
                    foreach (XmlNode titleChild in titleNode.SelectNodes("title"))
                    {
                        m_UserSecurityDictionary[titleChild.Attributes["titleid"].Value] = Boolean.Parse(titleChild.Attributes["haslicence"].Value);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void SetBinderInformation(string binderID, string engagementInfoXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Does nothing when no service is loaded.
                    if (m_binderServices != null)
                    {
                        // Every brace is removed; the engagement XML is forwarded unchanged.
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        m_binderServices.SetBinderInformation(binderID, engagementInfoXML);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void SetEngagementInformation(string engagementInfoXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_binderServices != null)
                    {
                        // Forwarded only when a service exists.
                        m_binderServices.SetEngagementInformation(engagementInfoXML);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }


        public string GetTitleVersions()
        {
            var strInXml = string.Empty;
            try
            {
           
                // Returns the service string, or an empty string on failure.
                strInXml = m_binderServices.GetTitleVersions();

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return strInXml;
        }

        private void PopulateTitleInfo(string strInXml)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Cleared first, so empty XML leaves no titles and a parse failure leaves the
                    // ones read so far.
                    titleInfos.Clear();
                    if (strInXml != null && strInXml.Length > 0)
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(strInXml);
                        // Core titles are read first, so index 0 is the first core title when
                        // there is one.
                        XmlNode nodeCorewptTitles = xmlDocument.DocumentElement.SelectSingleNode("corewptitles");
                        if (nodeCorewptTitles != null)
                        {
                            foreach (XmlNode nodeCorewptTitle in nodeCorewptTitles.SelectNodes("title"))
                            {
                                // Each title element becomes a record marked core; the release
                                // date attribute is stored in melrilixReleaseDate.
                                var titleInfo = new TitleInfo
                                {
                                    core = true,
                                    melrilixReleaseDate = ((XmlElement)nodeCorewptTitle).GetAttribute("cchreleasedate"),
                                    dateApproved = ((XmlElement)nodeCorewptTitle).GetAttribute("dateapproved"),
                                    dateCreated = ((XmlElement)nodeCorewptTitle).GetAttribute("datecreated"),
                                    dateReleased = ((XmlElement)nodeCorewptTitle).GetAttribute("datereleased"),
                                    liceseId = ((XmlElement)nodeCorewptTitle).GetAttribute("liceseid"),
                                    name = ((XmlElement)nodeCorewptTitle).GetAttribute("name"),
                                    status = ((XmlElement)nodeCorewptTitle).GetAttribute("status"),
                                    titleId = ((XmlElement)nodeCorewptTitle).GetAttribute("titleid"),
                                    version = ((XmlElement)nodeCorewptTitle).GetAttribute("version"),
                                    year = ((XmlElement)nodeCorewptTitle).GetAttribute("year"),
                                };
                                titleInfos.Add(titleInfo);
                            }
                        }

                        // Non-core titles follow the core ones and are marked core = false.
                        XmlNode nodeNonCorewptTitles = xmlDocument.DocumentElement.SelectSingleNode("noncorewptitles");
                        if (nodeNonCorewptTitles != null)
                        {
                            foreach (XmlNode nodeNonCorewptTitle in nodeNonCorewptTitles.SelectNodes("title"))
                            {
                                var titleInfo = new TitleInfo
                                {
                                    core = false,
                                    melrilixReleaseDate = ((XmlElement)nodeNonCorewptTitle).GetAttribute("cchreleasedate"),
                                    dateApproved = ((XmlElement)nodeNonCorewptTitle).GetAttribute("dateapproved"),
                                    dateCreated = ((XmlElement)nodeNonCorewptTitle).GetAttribute("datecreated"),
                                    dateReleased = ((XmlElement)nodeNonCorewptTitle).GetAttribute("datereleased"),
                                    liceseId = ((XmlElement)nodeNonCorewptTitle).GetAttribute("liceseid"),
                                    name = ((XmlElement)nodeNonCorewptTitle).GetAttribute("name"),
                                    status = ((XmlElement)nodeNonCorewptTitle).GetAttribute("status"),
                                    titleId = ((XmlElement)nodeNonCorewptTitle).GetAttribute("titleid"),
                                    version = ((XmlElement)nodeNonCorewptTitle).GetAttribute("version"),
                                    year = ((XmlElement)nodeNonCorewptTitle).GetAttribute("year"),
                                };
                                titleInfos.Add(titleInfo);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void GetTitleName(out string name, out string melrilixRelease, out string year, out string version)
        {
            var core = false;
            // Reads title number 0, which GetBinderTitleInfo fills with the first core title when
            // there is one.
            GetTitleNameByNum(0, out name, out melrilixRelease, out year, out version, out core);
        }

        public void GetTitleNameByNum(int titleNum, out string name, out string melrilixRelease, out string year, out string version, out bool core)
        {
            // titleNum must be zero or more; a number at or beyond Count returns empty strings and
            // core = false.
            if (titleInfos.Count > titleNum)
            {
                name = titleInfos[titleNum].name;
                melrilixRelease = titleInfos[titleNum].melrilixReleaseDate;
                year = titleInfos[titleNum].year;
                version = titleInfos[titleNum].version;
                core = titleInfos[titleNum].core;
            }
            else
            {
                name = string.Empty;
                melrilixRelease = string.Empty;
                year = string.Empty;
                version = string.Empty;
                core = false;
            }
        }

        public string GetTitleID()
        {
            // Returns the ID of the first title, or an empty string when no titles are loaded.
            if (titleInfos.Count > 0)
            {
                return titleInfos[0].titleId;
            }
            return string.Empty;
        }

        public int GetBinderTitleInfo(string binderID)
        {
            string strInvKCBinderId = string.Empty;
            string strInXml = string.Empty;
            try
            {
                // The binder ID must arrive braced.
                strInvKCBinderId = binderID.Substring(1, binderID.Length - 2);
                strInXml = m_binderServices.GetBinderTitleInfo(strInvKCBinderId);
                // Replaces the title records with those parsed from the service XML.
                PopulateTitleInfo(strInXml);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            // Returns the number of titles loaded. If the call fails before parsing, the earlier
            // list and its count remain.
            return titleInfos.Count;
        }

        public int GetWorkpaperTitleInfo(string binderID, string wpInstanceID)
        {
            string strInvKCBinderId = string.Empty;
            string strInvKCWPId = string.Empty;
            string strInXml = string.Empty;

            try
            {
                // Both IDs must arrive braced.
                strInvKCBinderId = binderID.Substring(1, binderID.Length - 2);
                strInvKCWPId = wpInstanceID.Substring(1, wpInstanceID.Length - 2);
                strInXml = m_binderServices.GetWorkpaperTitleInfo(strInvKCBinderId, strInvKCWPId);
                // The list is replaced only when the service returns non-empty XML.
                if (strInXml != null && strInXml.Length > 0)
                {
                    titleInfos.Clear();
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(strInXml);
                    XmlElement node = xmlDocument.DocumentElement;
                    if (node != null)
                    {
                        // The single root element becomes one record; core keeps its default
                        // value.
                        var titleInfo = new TitleInfo
                        {
                            melrilixReleaseDate = node.GetAttribute("cchreleasedate"),
                            dateApproved = node.GetAttribute("dateapproved"),
                            dateCreated = node.GetAttribute("datecreated"),
                            dateReleased = node.GetAttribute("datereleased"),
                            liceseId = node.GetAttribute("liceseid"),
                            name = node.GetAttribute("name"),
                            status = node.GetAttribute("status"),
                            titleId = node.GetAttribute("titleid"),
                            version = node.GetAttribute("version"),
                            year = node.GetAttribute("year"),
                        };
                        titleInfos.Add(titleInfo);
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            // Returns 1 whenever the service returned non-empty XML, even if parsing that XML
            // failed, and 0 otherwise.
            return (strInXml != null && strInXml.Length > 0) ? 1 : 0;
        }

        public void SyncWorkpaperFromPersistentToVolatile(string binderID, string wpInstanceID)
        {
            string strInvKCBinderId = string.Empty;
            string strInvKCWPId = string.Empty;

            try
            {
                // Both IDs must arrive braced before being forwarded.
                strInvKCBinderId = binderID.Substring(1, binderID.Length - 2);
                strInvKCWPId = wpInstanceID.Substring(1, wpInstanceID.Length - 2);
                m_binderServices.SyncWorkpaperFromPersistentToVolatile(strInvKCBinderId, strInvKCWPId);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// This function Resolves the Conflicts with the binder
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        public void ResolveConflicts(string binderID, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Requires a loaded service and an ID of at least two characters.
                    if (m_binderServices != null && binderID.Length > 1)
                    {
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        // Records the bare ID and the path, then forwards them with an empty
                        // second argument and the current UserSecurityXml.
                        m_strBinderIdGuid = binderID;
                        m_strBinderPath = binderPath;
                        m_binderServices.ResolveConflicts(binderID, string.Empty, binderPath, UserSecurityXml);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void UpdateNewFoundationTitleIDInBinder(string binderID, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_binderServices != null && binderID.Length > 1)
                    {
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        // Records the bare ID and the path; the service gets an empty second
                        // argument.
                        m_strBinderIdGuid = binderID;
                        m_strBinderPath = binderPath;
                        m_binderServices.UpdateNewFoundationTitleIDInBinder(binderID, string.Empty, binderPath);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// This functions Loads Workpatper DataStore - wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        public void LoadAllWorkpaperDataStore(string binderID, string binderName, string binderPath, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Binder IDs of two characters or fewer are ignored.
                    if ((binderID != null) && (binderID.Length > 2))
                    {
                        string tmpStrBinderId = string.Empty;
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");

                        // The licence XML passed in is forwarded; UserSecurityXml is not used
                        // here.
                        m_binderServices.LoadAllWorkpaperDataStore(binderID, binderName, binderPath, licenceXML);
                    }

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

            }
        }

        /// <summary>
        /// This functions Checks for the existing of Workpapers in Binder - wrapper for IKCSer
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="workPaperGuid">KC Workpaper instance id</param>
        /// <returns>boolean</returns>
        public bool IsWorkpaperDataExists(string binderID, string workPaperGuid)
        {
            bool isExists = false;
            using (new FunctionTimer())
            {
                try
                {
                    if ((binderID != null) && (binderID.Length > 2))
                    {
                        string tmpStrBinderId = string.Empty;
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");

                        // A null workpaper GUID throws here, and the method returns false.
                        workPaperGuid = workPaperGuid.Replace("{", "");
                        workPaperGuid = workPaperGuid.Replace("}", "");
                        
                        isExists = m_binderServices.IsWorkpaperDataExists(binderID, workPaperGuid);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

            }
            return isExists;
        }

        /// <summary>
        /// This function saves the workpaper - wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="workPaperGuid">Workpaper instance Id wiht guid</param>
        public void SaveWorkpaperChanges(string binderID, string workPaperGuid)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if ((binderID != null) && (binderID.Length > 2))
                    {
                        string tmpStrBinderId = string.Empty;
                        // Both IDs have every brace removed before the save is forwarded.
                        binderID = binderID.Replace("{", "");
                        binderID = binderID.Replace("}", "");
                        workPaperGuid = workPaperGuid.Replace("{", "");
                        workPaperGuid = workPaperGuid.Replace("}", "");
                        m_binderServices.SaveWorkpaperChanges(binderID, workPaperGuid);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// This function refreshes a binder at binder porfolio
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        public void RefreshBinderForBinderPortfolio(string binderID, string binderName, string binderPath, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if ((binderID != null) && (binderID.Length > 2))
                    {
                        // Trim removes braces only at the ends. Example: "{a}" becomes "a}" and
                        // then "a".
                        binderID = binderID.Trim(new char[] { '{' });
                        binderID = binderID.Trim(new char[] { '}' });
                        m_binderServices.RefreshBinderForBinderPortfolio(binderID, binderName, binderPath, licenceXML);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void DeleteExtensionDLL(string titleID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // A null or empty title ID is ignored.
                    if (!string.IsNullOrEmpty(titleID))
                    {
                        m_binderServices.DeleteExtensionDLL(titleID);
                    }

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        #endregion

        #region Private Helper Functions

        // We need to convert the xml into a string array
        // that we are serving up. 
        private void ParseWorkPaperXml(string sWorkpaperXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    string rfFlags;
                    XmlDocument xmlDocument = new XmlDocument();
                    // Invalid XML throws before anything is added, so the list keeps a multiple of
                    // four entries.
                    xmlDocument.LoadXml(sWorkpaperXML);
                    // Reads the root element's wpdefn children in document order; that order fixes
                    // the workpaper indexes.
                    XmlNodeList nodelist = xmlDocument.DocumentElement.SelectNodes("wpdefn");
                    if (nodelist != null)
                    {
                        foreach (XmlElement wpElement in nodelist)
                        {
                            // Entries are appended; callers clear the list beforehand.
                            ArWorkpaperAttribs.Add(wpElement.GetAttribute("wpname"));
                            // The instance ID is stored with braces added, to match the form COM
                            // callers use.
                            rfFlags = string.Format("{0}{1}{2}", "{", wpElement.GetAttribute("instanceid"), "}");
                            ArWorkpaperAttribs.Add(rfFlags);
                            rfFlags = wpElement.GetAttribute("rftype");
                            // A roll-forward type of "1" becomes "5"; other values, and "" when
                            // the attribute is missing, are kept.
                            if (string.Compare("1", rfFlags, true) == 0)
                            {
                                rfFlags = "5";
                            }
                            ArWorkpaperAttribs.Add(rfFlags);
                            // The fourth entry is "0". Example: wpname="Plan" instanceid="abc"
                            // rftype="1" adds "Plan", "{abc}", "5", "0".
                            rfFlags = "0";
                            ArWorkpaperAttribs.Add(rfFlags);
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }

        }

        private string GetTitleLicense(string xmlLicense, string file)
        {
            using (new FunctionTimer())
            {
                string titleLicense = string.Empty;
                try
                {
                    // An empty license falls back to the stored UserSecurityXml.
                    if (xmlLicense.Length <= 0)
                        xmlLicense = UserSecurityXml;
                    if (xmlLicense.Length > 0)
                    {
                        if (File.Exists(file))
                        {
                            XmlDocument xmlDocument = new XmlDocument();
                            xmlDocument.LoadXml(xmlLicense);
                            // Reads the document's CDP_TitleID property to find the matching
                            // licence entry.
                            string titleID = m_binderServices.GetCustomDataProperty(file, "CDP_TitleID", CDPTypes.Text) as string;

                            if (xmlDocument.DocumentElement != null)
                            {
                                // Title elements under the root are compared by their ID
                                // attribute, ignoring case; the first match wins.
                                foreach (XmlElement nodeLicenseTitle in xmlDocument.DocumentElement.SelectNodes("Title"))
                                {
                                    if (string.Compare(nodeLicenseTitle.GetAttribute("ID"), titleID, true) == 0)
                                    {
                                        // Returns the matching Title's inner XML wrapped in a
                                        // License element, or an empty string when there is no
                                        // match.
                                        titleLicense = "<License>" + nodeLicenseTitle.InnerXml + "</License>";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                return titleLicense;
            }
        }

        public bool UserHasRight(string groupRightName)
        {
            bool hasRight = false;

            using (new FunctionTimer(groupRightName))
            {
                try
                {
                    // An unknown right name throws KeyNotFoundException, which is traced and gives
                    // false.
                    hasRight = m_UserSecurityDictionary[groupRightName];
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return hasRight;
        }

        public bool UserHasLicense(Guid titleID)
        {
            bool hasLicense = false;
            using (new FunctionTimer(titleID.ToString("B")))
            {
                try
                {
                    // The key is Guid.ToString(), which is lower-case with hyphens and no braces,
                    // so the titleid values must use that exact text to match.
                    hasLicense = m_UserSecurityDictionary[titleID.ToString()];
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }

            return hasLicense;
        }

        /// <summary>
        /// Gets the Workpaper diagnostics for the given WP and populated the corresponding list
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <param name="workPaperCaption">KC Workpaper Name</param>
        private void GetWPDiagnosticList(string binderID, string binderName, string binderPath, string workpaperGuid, string workPaperCaption, bool rollForwardMode)
        {
            string strInXml = string.Empty;
            using (new FunctionTimer())
            {
                try
                {
                    if ((binderID != null) && (binderID.Length > 2) &&
                        (workpaperGuid != null) && (workpaperGuid.Length > 2))
                    {
                        // Clears the single-workpaper list, although the results go into the
                        // binder list.
                        WorkpaperDiagnosticList.Clear();
                        string tmpStrBinderId = string.Empty;

                        // Both IDs must arrive braced. An ID of two characters or fewer is
                        // skipped, and that workpaper adds nothing.
                        tmpStrBinderId = binderID.Substring(1, binderID.Length - 2);
                        m_strBinderIdGuid = tmpStrBinderId;
                        workpaperGuid = workpaperGuid.Substring(1, workpaperGuid.Length - 2);
                        strInXml = m_binderServices.GetWorkPaperDiagnosticsString(tmpStrBinderId, binderName, binderPath, workpaperGuid, workPaperCaption, UserSecurityXml);

                        if (strInXml.Length > 0)
                        {
                            // The results are appended to BinderDiagnosticList, tagged with the
                            // caption, so that list grows across workpapers.
                            PopulateDiagnosticList(strInXml, workPaperCaption);
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

            }
        }

        /// <summary>
        /// Logic to process and populate the Binder Diagonstic list in a seperate thread
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuidList">Guid List</param>
        /// <param name="workPaperCaptionList">Caption List</param>
        private void PopulateBinderDiagnosticList(string binderID, string binderName, string binderPath, string workpaperGuidList, string workPaperCaptionList, bool rollForwardMode, object sender)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (BinderDiagnosticList != null)
                        BinderDiagnosticList.Clear();
                    // GUIDs are separated by commas and captions by '|'; the i-th caption belongs
                    // to the i-th GUID.
                    string[] wpGuids = workpaperGuidList.Split(',');
                    // There must be at least as many captions as GUIDs; otherwise the loop throws,
                    // and the partial list is left unsorted.
                    string[] wpCaptions = workPaperCaptionList.Split('|');
                    int wpKount = 0;

                    // Collection runs only when the sender is a BackgroundWorker; any other sender
                    // leaves the list empty.
                    System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
                    int totalWPCount = 0;
                    if (wpGuids != null)
                    {
                        // One step is added to the GUID count. Example: 3 GUIDs give a total of 4.
                        totalWPCount = wpGuids.Length + 1;
                    }
                    int progressCount = -1;
                    if (worker != null)
                    {
                        // First reports -1 with the total as state; progressCount then becomes 0.
                        worker.ReportProgress(progressCount++, totalWPCount);
                        // With a total of 4 this reports (1 * 100) / 4 = 25 percent and the
                        // message "Creating KC binder...".
                        worker.ReportProgress(((progressCount = progressCount + 1) * 100) / totalWPCount, "Creating KC binder...");
                        foreach (string desc in wpGuids)
                        {
                            // Workpapers are read one after another on the worker's thread, and no
                            // progress is reported inside this loop.
                            GetWPDiagnosticList(binderID, binderName, binderPath, desc, wpCaptions[wpKount], true);
                            wpKount++;
                        }
                        // With a total of 4 this reports (2 * 100) / 4 = 50 percent and the
                        // message "Completed".
                        worker.ReportProgress(((progressCount = progressCount + 1) * 100) / totalWPCount, "Completed");
                        if (BinderDiagnosticList != null)
                        {
                            // Sorts by type using string CompareTo. List.Sort is not stable, so
                            // diagnostics of equal type may change their relative order.
                            BinderDiagnosticList.Sort(delegate(WorkpaperDiagnostic p1, WorkpaperDiagnostic p2) { return p1.type.CompareTo(p2.type); });
                        }
                    }
                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

            }
        }

        /// <summary>
        /// This function populates the diagnostic list - called internally
        /// </summary>
        /// <param name="strInXml">Source xml</param>
        private void PopulateWPDiagnosticList(string strInXml)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Null or empty XML adds nothing; callers clear the list before calling.
                    if (strInXml != null && strInXml.Length > 0)
                    {
                        XmlDocument xmlKCDiag = new XmlDocument();

                        xmlKCDiag.LoadXml(strInXml);
                        // Reads the root element's diadata children, taking their type, desc, id
                        // and oi attributes.
                        XmlNodeList nodelist = xmlKCDiag.DocumentElement.SelectNodes("diadata");
                        WorkpaperDiagnostic wkpaperDiagnosticOut = new WorkpaperDiagnostic();
                        foreach (XmlElement kcDiagXML in nodelist)
                        {
                            wkpaperDiagnosticOut.type = kcDiagXML.GetAttribute("type");
                            wkpaperDiagnosticOut.description = kcDiagXML.GetAttribute("desc");
                            wkpaperDiagnosticOut.id = kcDiagXML.GetAttribute("id");
                            wkpaperDiagnosticOut.otherInfo = kcDiagXML.GetAttribute("oi");
                            if (WorkpaperDiagnosticList != null)
                            {
                                // Appends to WorkpaperDiagnosticList, which GetWPDiagnostic* read
                                // by index.
                                WorkpaperDiagnosticList.Add(wkpaperDiagnosticOut);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

            }
        }



        /// <summary>
        /// This function populates the diagnostic list - called internally
        /// </summary>
        /// <param name="strInXml">Source xml</param>
        /// <param name="workPaperCaption">Workpaper caption</param>
        private void PopulateDiagnosticList(string strInXml, string workPaperCaption)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (strInXml != null && strInXml.Length > 0)
                    {
                        XmlDocument xmlKCDiag = new XmlDocument();

                        xmlKCDiag.LoadXml(strInXml);
                        XmlNodeList nodelist = xmlKCDiag.DocumentElement.SelectNodes("diadata");
                        WorkpaperDiagnostic wkpaperDiagnosticOut = new WorkpaperDiagnostic();
                        foreach (XmlElement kcDiagXML in nodelist)
                        {
                            
                            wkpaperDiagnosticOut.type = kcDiagXML.GetAttribute("type");
                            wkpaperDiagnosticOut.description = kcDiagXML.GetAttribute("desc");
                            wkpaperDiagnosticOut.id = kcDiagXML.GetAttribute("id");
                            wkpaperDiagnosticOut.otherInfo = kcDiagXML.GetAttribute("oi");
                            // The same as PopulateWPDiagnosticList, plus the caption, so binder
                            // views can show which workpaper each entry came from.
                            wkpaperDiagnosticOut.wpName = workPaperCaption;
                            if (BinderDiagnosticList != null)
                            {
                                // Appends to BinderDiagnosticList, which grows across the
                                // workpapers of one collection.
                                BinderDiagnosticList.Add(wkpaperDiagnosticOut);
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

            }
        }

        public void SetBinderIDCDPToAllPhysicalWorkpapers(string binderID, string binderName, string binderPath)
        {
            var sb = new StringBuilder();
            // The arguments are written into the timer label so that they appear with the timing.
            sb.AppendLine(string.Format("binderID: {0}", binderID));
            sb.AppendLine(string.Format("binderName: {0}", binderName));
            sb.AppendLine(string.Format("binderPath: {0}", binderPath));

            using (new FunctionTimer(sb.ToString()))
            {
                try
                {
                    // The binder ID must arrive braced.
                    var kcBinderId = binderID.Substring(1, binderID.Length - 2);
                    m_binderServices.SetBinderIDCDPToAllPhysicalWorkpapers(kcBinderId, binderName, binderPath);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // Rethrows, so failures here reach the COM caller, unlike most methods of this
                    // class.
                    throw;
                }
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose of any allocated resources
        /// </summary>
        public void Dispose()
        {
            // Disposes the managed parts, then stops the finalizer from running again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Give the object a chance to dispose of any allocated resources
        /// </summary>
        protected void Dispose(bool disposing)
        {
            // A second call does nothing.
            if (!m_disposed)
            {
                // Managed objects are touched only on explicit Dispose, not from the finalizer.
                if (disposing)
                {
                    //Release Managed Objects here
                    if (components != null)
                        components.Dispose();
                }
                m_disposed = true;
            }
        }
        #endregion



    }


}
