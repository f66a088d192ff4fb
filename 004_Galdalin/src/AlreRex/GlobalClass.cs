/*
 * Holds static state shared by the scan: the report file name and folder, which are built from the
 * registry's AppPath value, and the list of orphan folders the scan finds.
 */
using System.Collections;

namespace AlreRex
{
    static class GlobalClass
    {
        private static string m_strLogFileName = "";
		private static string m_strLogPath = "";

        /// <summary>
        /// When the key exists, each call rebuilds both values from AppPath, so a caller can append
        /// a timestamp to strLogFileName without earlier suffixes piling up.
        /// </summary>
        public static void GetAppPathFromKey()
        {
            string strRegPath = string.Format( "Software\\SelvarenEngagement30\\Admin" );
            using ( var keyRoot = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( strRegPath ) )
            {
                if ( keyRoot != null )
                {
                    m_strLogFileName = keyRoot.GetValue( "AppPath" ).ToString();
                }
            }

            m_strLogPath = m_strLogFileName + "\\Utilities";
            m_strLogFileName = m_strLogFileName + "\\Utilities\\Engagement Binder Folder Scan Report ";
        }


        //ArrayList for storing orphan binders found on deleted binder check.
        public static ArrayList OrphanList = new System.Collections.ArrayList();


        public static string strLogFileName
        {
            get
            {
                return m_strLogFileName;
            }
            set
            {
                m_strLogFileName = value;
            }
        }

		public static string strLogPath
		{
			get
			{
				return m_strLogPath;
			}

			set
			{
				m_strLogPath = value;
			}
		}
    }
}
