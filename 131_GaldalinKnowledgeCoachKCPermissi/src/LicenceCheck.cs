/*
 * Decides which program modules and user actions the current licence allows, and keeps the answers
 * in static fields shared by every instance. SetupLicence1 reads an XML licence model from
 * resources, compares the flags each module requires against the supplied KCLicense and the
 * current title, and stores one pass/fail value per module ID. IsLicenceAvailable1 then answers
 * from that dictionary, unless a registry value forces every module to be available. The CanUser*1
 * and CheckUserRight1 methods read user rights straight from the stored licence, and
 * CheckIfAnyTitleHasKBALicense1 checks a comma-separated title list against a licence passed in.
 * SetupLicence1 must run before the other checks, or they return false.
 */
using System;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Galdalin.CommonLibrary;

namespace Galdalin.KnowledgeCoach.KCPermissions
{
    /// <summary>
    /// The instance methods only forward to the static versions, so every instance reads and
    /// changes the same licence state.
    /// </summary>
    public class LicenceCheck : ILicenceCheck
    {
        /// <summary>
        /// Pass/fail result per module ID. It is filled by SetupLicence1, and null means setup has
        /// not run or was reset.
        /// </summary>
        private static Dictionary<KCLicenceCheckModule, bool> m_ModuleLicences;
        /// <summary>
        /// Registry override that makes IsLicenceAvailable1 return true for any module. It is only
        /// meaningful once LicenseIsAlwaysAvailableSet is true.
        /// </summary>
        private static bool LicenseIsAlwaysAvailable;
        private static bool LicenseIsAlwaysAvailableSet;
        /// <summary>
        /// Licence passed to the last setup call. The user-right methods read it directly.
        /// </summary>
        private static KCLicense m_licenceAvailable;

        public bool IsLicenseSetup()
        {
            return IsLicenseSetup1();
        }

        public void ResetLicence()
        {
            ResetLicence1();
        }
        public void SetupLicence(KCLicense licenceAvailable, string titleID)
        {
            SetupLicence1(licenceAvailable, titleID);
        }

        public bool IsLicenceAvailable(KCLicenceCheckModule moduleID)
        {
            return IsLicenceAvailable1(moduleID);
        }
        public bool IsLicenceAvailable(KCLicenceCheckModule moduleID, bool bShowMessage)
        {
            return IsLicenceAvailable1(moduleID, bShowMessage);
        }


        public bool CanUserAcceptReject()
        {
            return CanUserAcceptReject1();
        }

        public bool CanUserSignoff()
        {
            return CanUserSignoff1();
        }

        public bool CanUserDeleteDiagnostics()
        {
            return CanUserDeleteDiagnostics1();
        }

        public bool CanUserOverrideRollForwardSettings()
        {
            return CanUserOverrideRollForwardSettings1();
        }

        public bool CanKeepProgramStepSignOff()
        {
            return CanKeepProgramStepSignOff1();
        }

        public bool CheckUserRight(UserRights userRight)
        {
            return CheckUserRight1(userRight);
        }

        public bool CheckIfAnyTitleHasKBALicense(KCLicense licenceAvailable, string allTitlesWithCommaSeparated, bool showMessage)
        {
            return CheckIfAnyTitleHasKBALicense1(licenceAvailable, allTitlesWithCommaSeparated, showMessage);
        }
        public static bool IsLicenseSetup1()
        {
            return m_licenceAvailable != null;
        }

        /// <summary>
        /// Drops the module matrix so the next SetupLicence1 call rebuilds it. m_licenceAvailable
        /// is kept, so IsLicenseSetup1 still returns true after a reset.
        /// </summary>
        public static void ResetLicence1()
        {
            try
            {
                if (m_ModuleLicences != null)
                {
                    m_ModuleLicences.Clear();
                }
                m_ModuleLicences = null;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Builds the module matrix once. Any later call returns at the first check until
        /// ResetLicence1 sets the dictionary back to null. If an exception is thrown partway
        /// through, it is logged, and the dictionary keeps the entries added so far. Because the
        /// dictionary is no longer null, later calls also return early.
        /// </summary>
        public static void SetupLicence1(KCLicense licenceAvailable, string titleID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_ModuleLicences != null)
                    {
                        return;
                    }

                    // The licence is stored before the XML is parsed, so the user-right methods
                    // work even if the model cannot be read.
                    m_licenceAvailable = licenceAvailable;
                    XmlDocument licenceModelDOM = new XmlDocument();
                    KCLicenceCheckModule moduleID = KCLicenceCheckModule.None;
                    // Holds the flags that the current module requires, not the licence the user
                    // actually has. The same object is reused for every module element.
                    KCLicense onlyLicenceToCheck = new KCLicense();
                    bool bCheckKBALicence = false;

                    if (m_ModuleLicences == null)
                        m_ModuleLicences = new Dictionary<KCLicenceCheckModule, bool>();
                    m_ModuleLicences.Clear();

                    // An empty or whitespace-only model leaves the dictionary empty.
                    // IsLicenceAvailable1 then returns false for every module unless the registry
                    // override is on.
                    if (Resources.Licence_Model.Trim() != String.Empty)
                    {
                        licenceModelDOM.LoadXml(Resources.Licence_Model);
                        foreach (XmlElement licenceModule in licenceModelDOM.DocumentElement.SelectNodes("module"))
                        {
                            //main checks
                            moduleID = (KCLicenceCheckModule)CommonFunctions.GetIntSafely(licenceModule.GetAttribute("id"), 0);
                            onlyLicenceToCheck.IsKCInstalled = CommonFunctions.GetBoolSafely(licenceModule.GetAttribute("checkkcinstalled"),
                                                                                             onlyLicenceToCheck.IsKCInstalled);
                            onlyLicenceToCheck.IsModuleLicence = CommonFunctions.GetBoolSafely(licenceModule.GetAttribute("checkmodulelicence"),
                                                                                               onlyLicenceToCheck.IsModuleLicence);
                            bCheckKBALicence = CommonFunctions.GetBoolSafely(licenceModule.GetAttribute("checkkbatitlelicence"),
                                                                             bCheckKBALicence);
                            onlyLicenceToCheck.IsFirmPurchasedOneLicence = CommonFunctions.GetBoolSafely(licenceModule.GetAttribute("checkisfirmpurchasedonelicence"),
                                                                                                         onlyLicenceToCheck.IsFirmPurchasedOneLicence);

                            //runtime check
                            bool bPass = true;
                            if (onlyLicenceToCheck.IsFirmPurchasedOneLicence)
                            {
                                if (!licenceAvailable.IsFirmPurchasedOneLicence)
                                {
                                    bPass = false;
                                }
                            }

                            if (onlyLicenceToCheck.IsKCInstalled)
                            {
                                if (!licenceAvailable.IsKCInstalled)
                                {
                                    bPass = false;
                                }
                            }

                            if (onlyLicenceToCheck.IsModuleLicence)
                            {
                                if (!licenceAvailable.IsModuleLicence)
                                {
                                    bPass = false;
                                }
                            }

                            // The KBA result is ANDed with the other checks, so it can only turn a
                            // pass into a fail. If the title is not in IsKBATitleLicence, bPass
                            // keeps its value and the method only writes the known titles to the
                            // trace log.
                            if (bCheckKBALicence)
                            {
                                //KBA licence is checked against the present title
                                if (licenceAvailable.IsKBATitleLicence.ContainsKey(titleID.Trim().ToUpper()))
                                {
                                    bPass = bPass && licenceAvailable.IsKBATitleLicence[titleID.Trim().ToUpper()];
                                }
                                else
                                {
                                    GaldalinTrace.WriteLine("Title ID : " + titleID + " licence is not passed from Enagement. See Trace log for more details");
                                    GaldalinTrace.WriteLine("Workpaper Title ID : " + titleID);
                                    GaldalinTrace.WriteLine("Titles passed from Engagement.");
                                    foreach (KeyValuePair<string, bool> subPair in licenceAvailable.IsKBATitleLicence)
                                    {
                                        GaldalinTrace.WriteLine(subPair.Key + " : " + subPair.Value.ToString());
                                    }                                    
                                }
                            }

                            //need to make sure some programer is not messing up with XML file
                            //and giving same module ID twice
                            if (!m_ModuleLicences.ContainsKey(moduleID))
                            {
                                m_ModuleLicences.Add(moduleID, bPass);
                            }
                            else
                            {
                                GaldalinTrace.WriteLine("WARNING !!!! Licence for module " + moduleID.ToString() + " repeated in xml file");
                            }
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("WARNING !!!! Licence xml file not valid or not available.");
                    }
                    return;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public static bool IsLicenceAvailable1(KCLicenceCheckModule moduleID)
        {
            return IsLicenceAvailable1(moduleID, false);
        }

        /// <summary>
        /// Returns the stored pass/fail value for the module. It returns false if the module is not
        /// in the matrix, if setup never ran, or if any exception occurs. The error dialog appears
        /// only when bShowMessage is true and the module is present with a false value. A missing
        /// module is only logged, even when bShowMessage is true.
        /// </summary>
        public static bool IsLicenceAvailable1(KCLicenceCheckModule moduleID, bool bShowMessage)
        {
            try
            {
                bool bModuleNeed = false;

                try
                {
                    // The registry is read at most once per process. The flag is set before the
                    // read, so a failing read is not retried, and the override stays off.
                    if (!LicenseIsAlwaysAvailableSet)
                    {
                        LicenseIsAlwaysAvailableSet = true;
                        
                        Object registryValue = RegistryHelper.GetStringSafely(RegKeys.HKCU_WM, "KCLicenseIsAlwaysAvailable", "false");
                        if (registryValue != null)
                        {
                            LicenseIsAlwaysAvailable = CommonFunctions.GetBoolSafely(registryValue.ToString(), false);
                        }
                    }
                    if(LicenseIsAlwaysAvailable)
                    {
                        return true;
                    }
                }
                catch
                { }

                if (m_ModuleLicences != null)
                {
                    if (m_ModuleLicences.TryGetValue(moduleID, out bModuleNeed))
                    {
                        if (bShowMessage && bModuleNeed == false)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_LicenseError"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return bModuleNeed;
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("License for Module ID " + moduleID.ToString() + " is not available. This needs to be there in KC licence matrix xml. See log for more details after this message.");
                        foreach (KeyValuePair<KCLicenceCheckModule, bool> subPair in m_ModuleLicences)
                        {
                            GaldalinTrace.WriteLine("Module ID : " + subPair.Key.ToString() + ", IsLicense : " + subPair.Value.ToString());
                        }
                    }
                }
                else
                {
                    GaldalinTrace.WriteLine("Module licence matrix is NULL, it is due to LicenceCheck.SetupLicence() has returned error was never called.");
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Shows an error dialog when the right is missing, then returns the right. If no licence
        /// has been set up, reading the null m_licenceAvailable throws, the exception is logged,
        /// and the method returns false without a dialog. The other CanUser*1 methods and
        /// CanKeepProgramStepSignOff1 follow the same pattern.
        /// </summary>
        public static bool CanUserAcceptReject1()
        {
            try
            {
                if (!m_licenceAvailable.CanUserAcceptReject)
                {
                    MessageBox.Show("You do not have sufficient rights to Accept/Reject customization.  Please contact your ProSystem fx Engagement administrator for assistance.", "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return m_licenceAvailable.CanUserAcceptReject;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static bool CanUserSignoff1()
        {
            try
            {
                if (!m_licenceAvailable.CanUserSignOff)
                {
                    MessageBox.Show("You do not have sufficient rights to Sign Off.  Please contact your ProSystem fx Engagement administrator for assistance.", "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return m_licenceAvailable.CanUserSignOff;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static bool CanUserDeleteDiagnostics1()
        {
            try
            {
                if (!m_licenceAvailable.CanUserDeleteDiagnostics)
                {
                    MessageBox.Show("You do not have sufficient rights to delete diagnostics. Please contact your ProSystem fx Engagement administrator for assistance.", "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return m_licenceAvailable.CanUserDeleteDiagnostics;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static bool CanUserOverrideRollForwardSettings1()
        {
            try
            {
                if (!m_licenceAvailable.CanUserOverrideRollForwardSettings)
                {
                    MessageBox.Show("You do not have sufficient rights to override response roll forward setting. Please contact your ProSystem fx Engagement administrator for assistance.", "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return m_licenceAvailable.CanUserOverrideRollForwardSettings;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static bool CanKeepProgramStepSignOff1()
        {
            try
            {
                if (!m_licenceAvailable.CanKeepProgramStepSignOff)
                {
                    MessageBox.Show("You do not have sufficient rights to keep program steps sign off. Please contact your ProSystem fx Engagement administrator for assistance.", "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return m_licenceAvailable.CanKeepProgramStepSignOff;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the same rights as the CanUser*1 methods but never shows a dialog. It also
        /// covers CanUserCreateWP. Any UserRights value not listed here returns false, as does a
        /// missing licence, through the catch.
        /// </summary>
        public static bool CheckUserRight1(UserRights userRight)
        {
            try
            {
                switch (userRight)
                {
                    case UserRights.CanUserAcceptReject:
                        return m_licenceAvailable.CanUserAcceptReject;
                    case UserRights.CanUserDeleteDiagnostics:
                        return m_licenceAvailable.CanUserDeleteDiagnostics;
                    case UserRights.CanUserOverrideRollForwardSettings:
                        return m_licenceAvailable.CanUserOverrideRollForwardSettings;
                    case UserRights.CanUserSignoff:
                        return m_licenceAvailable.CanUserSignOff;
                    case UserRights.CanKeepProgramStepSignOff:
                        return m_licenceAvailable.CanKeepProgramStepSignOff;
                    case UserRights.CanUserCreateWP:
                        return m_licenceAvailable.CanUserCreateWP;
                    default:
                        return false;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Uses the licence passed in rather than the stored one, and does not touch the module
        /// matrix. The list is split on commas without trimming, so "A, B" checks "A" and " B". The
        /// loop stops at the first title that has a KBA licence. A null or empty list counts as
        /// licensed. An exception leaves the result false, for example when licenceAvailable is
        /// null and the list is not empty.
        /// </summary>
        public static bool CheckIfAnyTitleHasKBALicense1(KCLicense licenceAvailable, string allTitlesWithCommaSeparated, bool showMessage)
        {
            bool bLicence = false;
            try
            {
                if (!String.IsNullOrEmpty(allTitlesWithCommaSeparated))
                {
                    foreach (string preTitle in allTitlesWithCommaSeparated.Split(new char[] { ',' }))
                    {
                        if (licenceAvailable.IsKBATitleLicenceAvailable(preTitle))
                        {
                            bLicence = true;
                            break;
                        }
                    }
                }
                else
                {
                    //this is wps with no titles and they should work
                    bLicence = true;
                }

                // The dialog appears only when no title passed and the caller asked for it. On an
                // exception, no dialog is shown.
                if (bLicence == false && showMessage)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_LicenseError"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return bLicence;
        }
    }

}
