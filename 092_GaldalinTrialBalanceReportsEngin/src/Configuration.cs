/*
 * Reads two large-stream settings from a key under HKEY_LOCAL_MACHINE during static
 * initialization, through the private constructor that the Instance field runs. One setting lands
 * in a static property that callers can overwrite later; the other goes into
 * LargeStreamFactory.DefaultLargeStreamType. Each read opens the key on its own and logs and
 * swallows any exception, so one failing read leaves its setting unchanged without stopping the
 * other.
 */
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    public class Configuration
    {
        #region Singleton
        /// <summary>
        /// Building this instance during static field initialization is what triggers both registry
        /// reads.
        /// </summary>
        static private Configuration Instance = new Configuration();
        #endregion

        #region Public Configuration Settings
        public static bool UseLargeStreamFactory
        {
            get => useLargeStreamsFactory;
            set => useLargeStreamsFactory = value;
        }

        /// <summary>
        /// Stays false when the key is absent or reading it throws, because no assignment happens
        /// then.
        /// </summary>
        static private bool useLargeStreamsFactory;

        #endregion

        #region Constructors

        private Configuration()
        {
            InitializeUseLargeStreamFactory();

            InitializeDefaultLargeStreamType();
        }

        #endregion

        #region Initializers

        /// <summary>
        /// Initialize UseLargeStreamFactory
        /// </summary>
        static private void InitializeUseLargeStreamFactory()
        {
            try
            {
                using (var wmKey = Registry.LocalMachine.OpenSubKey(RegKeys.WM, false))
                {
                    if (wmKey != null)
                    {
                        // The value true is passed as the fallback for a missing or unreadable
                        // LargeStreamFactory value.
                        UseLargeStreamFactory = RegistryHelper.GetBoolSafely(wmKey, "LargeStreamFactory", true);
                    }
                }
            }
            catch (System.Exception error)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
            }
        }

        /// <summary>
        /// Reads LargeStreamType setting and updates LargeStreamFactory.DefaultLargeStreamType
        /// </summary>
        static private void InitializeDefaultLargeStreamType()
        {
            try
            {
                using (var wmKey = Registry.LocalMachine.OpenSubKey(RegKeys.WM, false))
                {
                    if (wmKey != null)
                    {
                        string type = RegistryHelper.GetStringSafely(wmKey, "LargeStreamType", "");
                        LargeStreamFactory.LargeStreamType enumType = default(LargeStreamFactory.LargeStreamType);
                        // Empty, unparsable or default-valued text keeps the factory's current
                        // default; Enum.TryParse also accepts numeric strings.
                        if (System.Enum.TryParse(type, out enumType) && enumType != default(LargeStreamFactory.LargeStreamType))
                        {
                            LargeStreamFactory.DefaultLargeStreamType = enumType;
                        }
                    }
                }
            }
            catch (System.Exception error)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
            }
        }

        #endregion
    }
}
