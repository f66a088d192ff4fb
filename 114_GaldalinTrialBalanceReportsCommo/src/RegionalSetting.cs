using System;
using System.Globalization;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    /// <summary>
    /// Process-wide settings object, built once on first access and reused, so changes to the
    /// registry or the Windows culture made later are not seen.
    /// </summary>
    public class RegionalSetting
    {
        private static RegionalSetting m_Settings;
        private string m_DateTimeFormat;
        private LocaleSetting m_Locale;
        private string m_WMLocale;

        public static RegionalSetting Settings
        {
            [ExceptionTrace]
            get
            {
                return CreateSettingObject();
            }
        }

        [ExceptionTrace]
        private RegionalSetting()
        { }

        [ExceptionTrace]
        private static RegionalSetting CreateSettingObject()
        {            
            // The null check has no lock, so two threads that arrive first together can each build
            // and load an instance, and the last one assigned wins.
            if (m_Settings == null)
            {
                m_Settings = new RegionalSetting();
                m_Settings.SetFormat();
            }

            return m_Settings;
        }

        #region Properties

        public string DateTimeFormat
        {
            [ExceptionTrace]
            get
            {
                return m_DateTimeFormat;
            }
        }

        public LocaleSetting RegionalLocaleSetting
        {
            [ExceptionTrace]
            get
            {
                return m_Locale;
            }
        }
        public string WMLocale
        {
            [ExceptionTrace]
            get
            {
                return m_WMLocale;
            }
        }
        #endregion

        #region Methods
        [ExceptionTrace]
        private void SetFormat()
        {
            // The order matters: the registry locale has to be loaded before the regional mapping
            // switches on it, and that call dereferences m_WMLocale.
            GetRegistryValue();
            GetRegionalSettingsValue();
            GetDateFormat();
        }

        [ExceptionTrace]
        public void GetRegistryValue()
        {
            m_WMLocale = GetRegistryValue("Locale");
            // A missing key or an absent registry key falls back to EN-US; an empty value stays
            // empty and matches no locale below.
            if (m_WMLocale == null)
                m_WMLocale = Locale.ENGLISHUS;
        }
        [ExceptionTrace]
        private void GetRegionalSettingsValue()
        {
            try
            {
                int windowsCanadaLCID = CultureInfo.CurrentCulture.LCID;

                // The comparison ignores case and surrounding spaces, so " en-ca" maps the same as
                // "EN-CA"; an unmatched value leaves m_Locale at its default.
                switch (m_WMLocale.ToUpper().Trim())
                {
                    case Locale.ENGLISHUS:
                        m_Locale = LocaleSetting.EnglishUS;
                        break;

                    case Locale.ENGLISHAUS:
                        m_Locale = LocaleSetting.EnglishAUS;
                        break;

                    case Locale.ENGLISHCANADA:
                        m_Locale = LocaleSetting.EngilshCanada;

                        //3084 is the LCID for Canada French. If the LCID is 3084, then
                        //this means that WM Locale tag is set to EN-CA which stands for English Canada,                        
                        // and the Windows Canada is set to French (Canada). This can happen because not all
                        // the environment are set to French (Canada) even if Canada has French language as
                        // official language.
                        //To handle this case, we need to change the m_Locale to French (Canada) and the correct
                        //format for this region will be set accordingly.

                        if (windowsCanadaLCID == Locale.FRENCHCANADALCID)
                        {
                            m_Locale = LocaleSetting.CanadaFrench;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Get the Date Time format from Windows regional settings.
        /// </summary>
        [ExceptionTrace]
        private void GetDateFormat(bool bShortDate = true)
        {
            try
            {
                // get the Date format from Windows regional settings.
                m_DateTimeFormat = "mm/dd/yy";
                string dateTimeFormat = string.Empty;

                if (bShortDate)
                {
                    dateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; 
                }  
                else
                {
                    dateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
                }

                // Any "0" characters in the culture pattern are stripped, and a pattern that ends
                // up empty falls back to "mm/dd/yy".
                m_DateTimeFormat = dateTimeFormat.Replace("0", "");

                if (string.IsNullOrEmpty(m_DateTimeFormat))
                {
                    m_DateTimeFormat = "mm/dd/yy";
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        [ExceptionTrace]
        private string GetRegistryValue(string key)
        {
            string sValue = null;
            // Opened read-only under HKLM; if the subkey is missing, null is returned rather than
            // an error.
            using (Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeys.WM, false))
            {
                if (regKey != null)
                    sValue = Galdalin.CommonLibrary.RegistryHelper.GetStringSafely(regKey, key, "");
            }
            return sValue;
        }
        #endregion

    }
}
