/*
 * Reads and writes named Trial Balance options through AutoAppProxy.GetTBSetting and SetTBSetting,
 * each key at OptionLocation.eOptionLFR; the binder-keyed TBLink insert setting goes through the
 * separate TBLink calls. Booleans are stored as the text "true" or "false" and read back through
 * GetTBSettingAsBoolean, which applies a per-key default when nothing is stored. Other values are
 * passed through as strings or converted to an int. For the tickmark folder, an unset value is
 * replaced by a default path.
 */
using System;
using Galdalin.Engagement.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    ///     Encapsulates the methods needed to get the settings from the registry and the Trial Balance management pages
    /// </summary>
    public static class TBSettings
    {
        #region "Boolean manipulators



        /// <summary>
        /// An empty stored value yields defaultIfNotFound; any other text is true only if it equals
        /// "true" ignoring case, so "TRUE" gives true while "1" or "yes" give false. A null from
        /// the proxy passes the empty check and compares as false, not as the default.
        /// </summary>
        internal static bool GetTBSettingAsBoolean(string sKey, OptionLocation eLoc, bool defaultIfNotFound)
        {
            bool functionReturnValue = defaultIfNotFound;

            string s = AutoAppProxy.GetTBSetting(sKey, eLoc);
            if (s != string.Empty)
            {
                functionReturnValue = string.Compare(s, "true", true) == 0;
            }

            return functionReturnValue;
        }

        public static void SetTBSettingAsBoolean(string sKey, OptionLocation eLoc, bool sValue)
        {
            // Writes lowercase text that GetTBSettingAsBoolean reads back as the same value.
            AutoAppProxy.SetTBSetting(sKey, eLoc, sValue ? "true" : "false");
        }

        #endregion

        #region "get and set routines"
        #region "Auto-refresh:
        public static bool GetAutoRefresh()
        {

            return GetTBSettingAsBoolean("AUTO_REFRESH", OptionLocation.eOptionLFR, true);
        }
        #endregion

        #region "AutoRefreshOnPrint:
        /// <summary>
        /// The refresh getters differ in defaults: auto refresh and the print refresh warning
        /// default to true, auto refresh on print to false.
        /// </summary>
        public static bool GetAutoRefreshOnPrint()
        {

            return GetTBSettingAsBoolean("AUTO_REFRESH_ON_PRINT", OptionLocation.eOptionLFR, false);
        }
        #endregion

        #region "PrintRefreshWarning:
        public static bool GetPrintRefreshWarning()
        {

            return GetTBSettingAsBoolean("CEM_PRINT_REFRESH_WARNING", OptionLocation.eOptionLFR, true);
        }
        #endregion


        #region "Update Toolbar Call Back ID:
        public static void SetUpdateToolbar(string sValue)
        {
            // The value is stored as given, with no boolean conversion.
            AutoAppProxy.SetTBSetting("UpdateToolbar", OptionLocation.eOptionLFR, sValue);
        }
        #endregion

        #region "TBLinkDecimalPlaces:
        public static int GetiTBLinkDecimalPlaces()
        {
            // The stored text goes through GaldalinConvert.ToInt32; what an absent or non-numeric
            // value turns into is up to that converter.
            return Galdalin.CommonLibrary.GaldalinConvert.ToInt32(AutoAppProxy.GetTBSetting("iTBLinkDecimalPlaces", OptionLocation.eOptionLFR));
        }

        public static void SetiTBLinkDecimalPlaces(int sValue)
        {
            // Stored as the int's text so GetiTBLinkDecimalPlaces can convert it back.
            AutoAppProxy.SetTBSetting("iTBLinkDecimalPlaces", OptionLocation.eOptionLFR, sValue.ToString());
        }
        #endregion

        #region "MillerFootnotePath:
        public static string GetMillerFootNotesPath()
        {

            // Returns the stored text unchanged, with no default when unset.
            return AutoAppProxy.GetTBSetting("MILLER_FOOTNOTES_DIR", OptionLocation.eOptionLFR);
        }

        public static void SetMillerFootNotesPath(string sValue)
        {
            AutoAppProxy.SetTBSetting("MILLER_FOOTNOTES_DIR", OptionLocation.eOptionLFR, sValue);
        }
        #endregion

        #region "CalcSum:
        public static bool GetCalculateSum()
        {

            return GetTBSettingAsBoolean("CALCULATE_SUM", OptionLocation.eOptionLFR, false);
        }
        public static void SetCalculateSum(bool sValue)
        {

            SetTBSettingAsBoolean("CALCULATE_SUM", OptionLocation.eOptionLFR, sValue);
        }
        #endregion

        #region "ShowPostOutOfBalanceJE:
        public static bool GetShowPostOutOfBalanceJE()
        {

            return GetTBSettingAsBoolean("PROMPT_OUT_OF_BALANCE_JE", OptionLocation.eOptionLFR, false);
        }
        public static void SetShowPostOutOfBalanceJE(bool sValue)
        {

            SetTBSettingAsBoolean("PROMPT_OUT_OF_BALANCE_JE", OptionLocation.eOptionLFR, sValue);
        }
        #endregion

        #region "TickmarkPath:
        public static string GetTickmarkPath()
        {
            var sActualFolder = AutoAppProxy.GetTBSetting("TICKMARK_DIR", OptionLocation.eOptionLFR);
            // A null or empty setting falls back to the Tickmark folder under
            // WmRegistryLocalMachine.ApplicationPath; a stored folder is returned as is, without
            // checking that it exists.
            string path = string.IsNullOrEmpty(sActualFolder)
                ? System.IO.Path.Combine(WmRegistryLocalMachine.ApplicationPath, "Tickmark")
                : sActualFolder;

            return path;
        }

        public static void SetTickmarkPath(string sValue)
        {
            AutoAppProxy.SetTBSetting("TICKMARK_DIR", OptionLocation.eOptionLFR, sValue);
        }
        #endregion

        #region "ACC GRP Template
        public static string GetAGtmplPath()
        {
            // No fallback here, unlike GetTickmarkPath; an unset value comes back as whatever the
            // proxy returns.
            return AutoAppProxy.GetTBSetting("ACC_GRP_PACKAGE_DIR", OptionLocation.eOptionLFR);
        }
        #endregion
        #region "Tick Mark Toolbar:

        public static string GetTickmarkToolbarSettingForWord()
        {
           
            // bool.ToString gives "True" or "False" with a capital first letter, unlike the
            // lowercase text the setter stores; an unset value gives "False".
            return GetTBSettingAsBoolean("SHOW_TICKMARK_TOOLBAR_WORD", OptionLocation.eOptionLFR, false).ToString();
        }
        public static void SetTickmarkToolbarSettingForWord(bool sValue)
        {

            SetTBSettingAsBoolean("SHOW_TICKMARK_TOOLBAR_WORD", OptionLocation.eOptionLFR, sValue);
        }

        public static string GetTickmarkToolbarSettingForExcel()
        {
            
            // Same conversion as the Word variant: "True" or "False", defaulting to "False".
            return GetTBSettingAsBoolean("SHOW_TICKMARK_TOOLBAR_EXCEL", OptionLocation.eOptionLFR, false).ToString();
        }
        public static void SetTickmarkToolbarSettingForExcel(bool sValue)
        {

            SetTBSettingAsBoolean("SHOW_TICKMARK_TOOLBAR_EXCEL", OptionLocation.eOptionLFR, sValue);
        }
        #endregion

        #region "Configured Insert TBLinks"

        public static void SetTBLinkInsertSetting(string binderGuid, string sXML)
        {
            // Stored per binder GUID; the setter names no key, while the getter reads key
            // TBLINK_INSERT_SETTING for that binder.
            AutoAppProxy.SetTBLinkSetting(binderGuid, sXML);
        }

        public static string GetTBLinkInsertSetting(string binderGuid)
        {

            return AutoAppProxy.GetTBLinkSetting(binderGuid, "TBLINK_INSERT_SETTING");
        }

        #endregion

        #endregion

    }
}
