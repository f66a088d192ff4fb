/*
 * Appends lines to a per-session log file. GetNewSessionEvents picks a file under the
 * application's Logs folder. LogEvent writes either the given text or, when the text is empty, a
 * calling method's name followed by the passed values.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class SessionEvents : IDisposable
    {
        string m_SessionFileName = string.Empty;
        public SessionEvents(string fileName)
        {
            m_SessionFileName = fileName;
        }

        public void LogEvent(string binderID, string text, object[] values)
        {
            try
            {
                // An empty file name turns logging off. Every failure, such as a locked file, is
                // traced rather than thrown.
                if (m_SessionFileName != string.Empty)
                {
                    if (string.IsNullOrEmpty(text))
                    {
                        StackTrace t = new StackTrace();
                        StackFrame f = null;
                        if (t.FrameCount >= 2)
                        {
                            // Frame 0 is LogEvent and frame 1 is its caller, so frame 2 names the
                            // method that called that caller.
                            f = t.GetFrame(2);
                        }
                        if (f != null)
                        {
                            var st = t.GetFrame(2).GetMethod();
                            if (st != null)
                            {
                                StringBuilder builder = new StringBuilder();
                                builder.Append(st.Name + " : ");
                                // The loop starts at index 1, so values[0] is never written. For
                                // example, values {a, b, c} from a method named Load give "Load :
                                // b, c, " and a newline. A null array or a null entry throws, and
                                // the exception is traced.
                                for (int number = 1; number < values.Length; number++)
                                {
                                    builder.Append(values[number].ToString() + ", ");
                                }
                                builder.Append(Environment.NewLine);
                                File.AppendAllText(m_SessionFileName, builder.ToString());
                            }
                        }
                    }
                    else
                    {
                        // Non-empty text is appended as is, without an added newline.
                        File.AppendAllText(m_SessionFileName, text);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        public static SessionEvents GetNewSessionEvents(string binderID)
        {
            try
            {
                string path1 = Path.Combine(CommonFunctions.GetAppPath(), "Logs");

                if (!Directory.Exists(path1))
                {
                    Directory.CreateDirectory(path1);
                }

                // The file name is binderID, an underscore, the local time in MMM_dd_yyyy_H_mm_ss
                // form, and .log. The file is not created until the first LogEvent. Two sessions
                // for one binder started in the same second share a file. If the folder cannot be
                // created, the method traces the error and returns null.
                return (new SessionEvents(Path.Combine(path1, binderID + "_" + System.DateTime.Now.ToString("MMM_dd_yyyy_H_mm_ss") + ".log")));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }


        public void Dispose()
        {
        }
    }
}
