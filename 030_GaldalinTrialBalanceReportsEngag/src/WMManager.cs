/*
 * Wraps a GaldalinEngagement.AutoApp automation object behind static helpers that read period
 * dates, insert and check workpapers, resolve trial-balance identifiers and read logon details.
 * Callers may pass GUID strings with or without braces, and GetWMCompatibleGuid rewraps each one
 * in exactly one pair of braces before it reaches AutoApp. GetLongLFR, GetBinderGUID and
 * GetWorkpaperGUID strip braces from what they return. The four period-date methods share one
 * lazily created AutoApp held in a static field, while every other AutoApp call builds a fresh
 * instance. Most failures are traced and rethrown, but the two path parsers trace and return an
 * empty string instead.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Interfaces;
using System.IO;
using Galdalin.Engagement.DataAccess;


namespace Galdalin.TrialBalance.Reports.Engagement
{
    [ExceptionTrace]
    public class WMManager
    {
        /// <summary>
        /// Shared by CPEDate, CPBDate, PPBDate and PPEDate through GetAutoApp, and stays null until
        /// the first of them runs.
        /// </summary>
        private static GaldalinEngagement.AutoApp m_objAutoApp;

        /// <summary>
        /// Creates the AutoApp only on the first call and returns the same instance afterwards, so
        /// a constructor failure surfaces here, is traced and is rethrown to the date method.
        /// </summary>
        public static GaldalinEngagement.AutoApp GetAutoApp()
        {
            try
            {

                if (m_objAutoApp == null)
                    m_objAutoApp = new GaldalinEngagement.AutoApp();


                return m_objAutoApp;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string CPEDate(string binderGuid)
        {
            // The timer is disposed when control leaves this block, on both the return path and
            // the rethrow path.
            using (new FunctionTimer())
            {
                string date = string.Empty;
                try
                {
                    GaldalinEngagement.AutoApp objAuto = GetAutoApp();

                    // The binder GUID is brought to braced form before the AutoApp call, the same
                    // step the other three date methods take.
                    binderGuid = GetWMCompatibleGuid(binderGuid);
                    date = objAuto.CPEDATE(binderGuid);

                    return date;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public static string CPBDate(string binderGuid)
        {
            using (new FunctionTimer())
            {
                string date = string.Empty;
                try
                {
                    GaldalinEngagement.AutoApp objAuto = GetAutoApp();

                    binderGuid = GetWMCompatibleGuid(binderGuid);
                    date = objAuto.CPBDATE(binderGuid);

                    return date;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public static string PPBDate(string binderGuid, short periodNo)
        {
            using (new FunctionTimer())
            {
                string date = string.Empty;
                try
                {
                    GaldalinEngagement.AutoApp objAuto = GetAutoApp();

                    binderGuid = GetWMCompatibleGuid(binderGuid);
                    // periodNo is passed through unchanged, and this code puts no range on it.
                    date = objAuto.PPBDATE(binderGuid, periodNo);

                    return date;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public static string PPEDate(string binderGuid, short periodNo)
        {
            using (new FunctionTimer())
            {
                string date = string.Empty;
                try
                {
                    GaldalinEngagement.AutoApp objAuto = GetAutoApp();

                    binderGuid = GetWMCompatibleGuid(binderGuid);
                    date = objAuto.PPEDATE(binderGuid, periodNo);

                    return date;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }


        public static string InsertWorkpaper(string filePath, string binderGuid, string tabGuid, string wpName, string wpIndex, WorkpaperTypeInFund wptype, int options = -1)
        {
            string path = string.Empty;
            try
            {
                GaldalinEngagement.AutoApp objAuto = new GaldalinEngagement.AutoApp();
                binderGuid = GetWMCompatibleGuid(binderGuid);
                tabGuid = GetWMCompatibleGuid(tabGuid);
                // TBTemplate is sent to AutoApp as TB, so both types reach InsertWorkpaper as the
                // same integer, while any other type is passed as its own enum value.
                if (wptype == WorkpaperTypeInFund.TBTemplate)
                    wptype = WorkpaperTypeInFund.TB;
                path = objAuto.InsertWorkpaper(filePath, binderGuid, tabGuid, wpName, wpIndex, (int)wptype, -1);// We pass -1 as the option parameter which is the default
                return path;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static bool IsWorkpaperUniqueNoMessage(string binderGuid, string wpName, string wpIndex)
        {
            bool result = false;
            try
            {
                GaldalinEngagement.AutoApp objAuto = new GaldalinEngagement.AutoApp();
                // Only the binder GUID is normalized here, and wpName and wpIndex go to AutoApp
                // exactly as given.
                binderGuid = GetWMCompatibleGuid(binderGuid);
                result = objAuto.IsWorkpaperUniqueNoMessage(binderGuid, wpName, wpIndex);

                return result;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the GUID wrapped in exactly one pair of braces, because every brace is removed
        /// first, so 'abc' and '{abc}' both become '{abc}'. Null or empty input returns an empty
        /// string with no braces, and callers then pass that empty value on to AutoApp.
        /// </summary>
        private static string GetWMCompatibleGuid(string guid)
        {
            try
            {
                if (string.IsNullOrEmpty(guid))
                    return string.Empty;
                guid = guid.Replace("{", "").Replace("}", "");
                return "{" + guid + "}";
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string GetTrialBalanceGuid(string binderGuid, string tbWPGuid)
        {
            string wpguid = string.Empty;
            try
            {
                GaldalinEngagement.AutoApp objAuto = new GaldalinEngagement.AutoApp();
                // Both GUIDs are braced inline before the lookup, and the AutoApp result is
                // returned without trimming.
                wpguid = objAuto.GetTrialBalanceGUID(GetWMCompatibleGuid(binderGuid), GetWMCompatibleGuid(tbWPGuid));

                return wpguid;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string GetTBGuidBasedOnGlobalTBId(string binderGuid, string tbGlobalId)
        {
            string wpguid = string.Empty;
            try
            {
                GaldalinEngagement.AutoApp objAuto = new GaldalinEngagement.AutoApp();
                // Two lookups happen here. The global trial-balance id is first resolved to a
                // document GUID, and that GUID is then passed to GetTrialBalanceGuid. Rewrapping
                // the already-braced values on the next line changes nothing, since the
                // normalization gives the same result when applied twice.
                string tbActualGuid = GetTBDocGuidbasedOnGlobalTbGuid(GetWMCompatibleGuid(binderGuid), GetWMCompatibleGuid(tbGlobalId));
                wpguid = GetTrialBalanceGuid(GetWMCompatibleGuid(binderGuid), GetWMCompatibleGuid(tbActualGuid));

                return wpguid;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string GetTBDocGuidbasedOnGlobalTbGuid(string binderGuid, string tbglobalGuid)
        {
            string wpguid = string.Empty;
            try
            {
                GaldalinEngagement.AutoApp objAuto = new GaldalinEngagement.AutoApp();
                // The AutoApp result is returned as AutoApp gives it, with no brace trimming.
                wpguid = objAuto.WPRefTBGUIDtoGUID(GetWMCompatibleGuid(binderGuid), GetWMCompatibleGuid(tbglobalGuid));

                return wpguid;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string GetLongLFR()
        {

            string lfr = string.Empty;
            try
            {
                GaldalinEngagement.AutoApp objAuto = new GaldalinEngagement.AutoApp();
                // TrimStart and TrimEnd remove every leading '{' and trailing '}', so a result
                // like '{x}' comes back as 'x'.
                lfr = objAuto.GetLogonLFR().TrimStart('{').TrimEnd('}');
                return lfr;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the name of the folder that directly holds the workpaper file. For 'C:\A\BC\f.x'
        /// the last backslash is at 7, so posBackSlash is 8. The previous backslash within
        /// 'C:\A\BC' is at 4, and Substring(5, 8 - 4 - 2) yields 'BC'.
        /// </summary>
        public static string GetBinderGUID(string wpPath)
        {
            string guidBinder = string.Empty;
            try
            {
                guidBinder = "";
                int posBackSlash = 0;
                int posBackSlashPrev = 0;
                int posDotExt = wpPath.Length;
                if (!String.IsNullOrEmpty(wpPath))
                {
                    posBackSlash = wpPath.LastIndexOf("\\") + 1;
                    if (posBackSlash > 0) posBackSlashPrev = wpPath.Substring(0, posBackSlash - 1).LastIndexOf("\\");
                }
                if (posBackSlash > 0)
                {
                    guidBinder = wpPath.Substring(posBackSlashPrev + 1, posBackSlash - posBackSlashPrev - 2);
                }

                // Only a 38-character name, the length of a braced GUID, is kept. Otherwise
                // guidBinder becomes null, the trim on the next line throws, and the catch returns
                // an empty string. A path with no backslash takes the same route, because
                // guidBinder stays empty.
                if (guidBinder.Length != 38) guidBinder = null;
                return guidBinder.TrimStart('{').TrimEnd('}');
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return "";
            }
        }

        public static string GetWorkpaperGUID(string wpPath)
        {
            try
            {
                // Uses the file name without its extension as the workpaper GUID, so '{wp}.xls'
                // gives 'wp'. Any failure is traced and an empty string is returned rather than
                // rethrown.
                return Path.GetFileNameWithoutExtension(wpPath).TrimStart('{').TrimEnd('}');
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return "";
            }
        }

        public static string GetAppPath()
        {
            // Reads the path from DBAccessMgr without touching AutoApp, and it is the only member
            // here with no try/catch tracing.
            return DBAccessMgr.ApplicationPath;
        }

        public static string GetLogOnComputerName()
        {
            string logOnComputerName = string.Empty;
            try
            {
                GaldalinEngagement.AutoApp objAuto = new GaldalinEngagement.AutoApp();
                // The computer name is returned as AutoApp gives it, with no brace trimming as in
                // GetLongLFR.
                logOnComputerName = objAuto.GetLogonComputerName();
                return logOnComputerName;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static bool IsWorkpaperFrozen(string binderGuid, string wpGuid)
        {
            bool result = false;
            try
            {
                GaldalinEngagement.AutoApp objAuto = new GaldalinEngagement.AutoApp();
                // Both GUIDs are braced before the frozen-state query, and an empty input reaches
                // AutoApp as an empty string.
                binderGuid = GetWMCompatibleGuid(binderGuid);
                wpGuid = GetWMCompatibleGuid(wpGuid);
                result = objAuto.IsWorkpaperFrozen(binderGuid, wpGuid);
                return result;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
