/*
 * Writes diagnostic entries to a log file under a configured output path when logging is on, and
 * always forwards each entry to the native WriteIAMLog export. User name, output path and the on
 * flag are static fields, so the setters on any Utils instance change the behavior of every
 * instance. They must be set before WriteLog for entries to land in the intended file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WKIAM
{
	public class Utils
	{
		public Utils()
		{
		}

        [DllImport( "NetBrg24.dll", EntryPoint = "WriteIAMLog", CallingConvention = CallingConvention.Cdecl )]
        public static extern void WriteIAMLog( String strLog );


        public void WriteLog( Object method,
                              String strLogMsg,
                              bool bCritical )
        {
            String strLogFileName = String.Empty;
            String strDebugLogFileName = String.Empty;
            String strSeverity = "ALL";

            if ( m_bLogOn )
            {
                if ( !String.IsNullOrEmpty(m_strUserName) )
                {
                    // SetUserName uppercases the name, so user abc logs to
                    // <output>\CCHIAM_ABC.log; with neither user name nor output path set, the
                    // name becomes \CCHIAMDebug.log.
                    strLogFileName = String.Format( @"{0}\CCHIAM_{1}.log", m_strOutputPath, m_strUserName );
                }
                else
                {
                    strLogFileName = String.Format( @"{0}\CCHIAMDebug.log", m_strOutputPath );
                }
                
                try
                {
                    // Append mode with FileShare.ReadWrite lets other open handles coexist with
                    // this writer; only IOException is caught, and it is shown in a message box.
                    using ( StreamWriter sw = new System.IO.StreamWriter( new FileStream(strLogFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite) ) )
                    {
                        // method must not be null, since ToString is called on it.
                        sw.WriteLine( String.Format( "{0} - Method: {1}", DateTime.Now,
                                                            method.ToString() ) );

                        sw.WriteLine( strLogMsg );
                        sw.WriteLine( "" );
                    }
                }
                catch ( IOException ioe )
                {
                    MessageBox.Show( "Write to Log file, " + strLogFileName + ", Error:" + ioe.Message );
                }
            }

            if ( bCritical )
            {
                strSeverity = "Error";
            }

            // This runs whether or not file logging is on; severity is ALL unless bCritical makes
            // it Error.
            WriteIAMLog( String.Format( "<IAMMessage type=\"{0}\" Data=\"{1}\"/>", strSeverity, strLogMsg ) );

        }


        public void DeleteLogFile()
        {
            String LogFileName = "";
            
            if ( String.IsNullOrEmpty( m_strLogFileName ) )
            {
                // An empty m_strLogFileName makes the target <output>\<USER>.log, using the
                // uppercased user name.
                LogFileName = String.Format( @"{0}\{1}.log", m_strOutputPath, m_strUserName );
            }
            else
            {
                LogFileName = String.Format( @"{0}\{1}", m_strOutputPath, m_strLogFileName );
            }
            if ( File.Exists( LogFileName ) )
            {
                File.Delete( LogFileName );
            }
        }


		public void SetUserName( String strUserName )
		{
			// A null name throws here, because ToUpper is called on it directly.
			m_strUserName = strUserName.ToUpper();
		}

		
        public void SetLogOn( bool bLogOn )
		{
			m_bLogOn = bLogOn;
		}

		public void SetOutputPath( String strOutPath )
		{
			m_strOutputPath = strOutPath;
		}
	
		static String m_strUserName = "";
		static String m_strOutputPath = "";
		static String m_strLogFileName = "";
		static bool m_bLogOn = false;
	}
}
