/*
 * A COM-visible append-mode text log that is opened once, written line by line, and then closed or
 * disposed. The _open flag gates writing and closing. Open, Close and WriteLine report failure by
 * returning false instead of throwing, so callers must check the result.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Galdalin.CommonLibrary.Office
{
    [ComVisible(true)]
    [Guid("6AF57641-2B44-4800-AB2F-91CE30B8F5E3")]
	public class Log : ILog, IDisposable
	{
        protected string Filename;
        protected StreamWriter LogWriter;
        /// <summary>
        /// True between a successful Open and the next Close, which makes repeated Open or Close
        /// calls no-ops.
        /// </summary>
        private bool _open = false;
        private bool _disposed = false;

		public Log()
		{
            Filename = string.Empty;
		}

        public virtual bool Open(string fileName, bool insertDate = true)
		{
			try
			{
				if(!_open)
				{
					// The ArgumentNullException is caught below, so an empty name makes Open
					// return false.
					if(string.IsNullOrEmpty(fileName))
                        { throw new ArgumentNullException("fileName"); }
                    // With insertDate, the year and the zero-padded month and day are appended;
                    // for example, month 3 and day 9 give 0309 after the year, followed by .log.
                    Filename = insertDate ? 
                        string.Format("{0}_{1}{2}{3}.log",fileName,DateTime.Today.Year,DateTime.Today.Month.ToString().PadLeft(2,'0'),DateTime.Today.Day.ToString().PadLeft(2,'0')) : 
                        fileName;
                    // Appends to an existing file; if creation fails, _open stays false.
                    LogWriter = new StreamWriter(Filename, true);
					_open = true;
				}
				// Also returns true when the log is already open, keeping the earlier file and
				// ignoring fileName.
				return true;
			}
			catch { return false; }
		}

        public virtual bool Close()
		{
			try
			{
				if(_open)
				{
					LogWriter.Close();
					_open = false;
				}
				return true;
			}
			catch { return false; }
		}

        public virtual bool WriteLine(string strLine)
		{
			try
			{
				if(!_open) { throw new Exception("Call Open(filename) method before WriteLine()"); }
				LogWriter.WriteLine(strLine);
				// Flushing after every line puts each entry in the file without waiting for Close.
				LogWriter.Flush();
				return true;
			}
			catch { return false; }
		}

        public virtual bool WriteLine(string strFormat, params object[] args)
        {
            try
            {
                if (!_open) { throw new Exception("Call Open(filename) method before WriteLine()"); }
                LogWriter.WriteLine(strFormat,args);
                LogWriter.Flush();
                return true;
            }
            catch { return false; }
        }

        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex) { throw; }

        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!_disposed)
                {
                    if (disposing)
                    {
                        if (LogWriter != null)
                        {
                            // Resets _open through Close before the writer is disposed.
                            Close();
                            LogWriter.Dispose();
                            LogWriter = null;
                        }
                        if (Filename != null)
                        {
                            Filename = string.Empty;
                            Filename = null;
                        }
                    }


                    _disposed = true;
                }
            }
            catch (Exception ex) { throw; }
        }
	}

}
