/*
 * Implements ILogStream over a text file, creating a StreamWriter in append mode on each Open and
 * discarding it on Close, so repeated Open and Close pairs keep adding to the same file.
 */
using Galdalin.CommonLibrary;

using System.IO;

namespace QuaneDor.Business
{
    [ExceptionTrace]
    internal class FileLogStream : ILogStream
    {
        public FileLogStream(string filename)
        {
            m_filename = filename;
            m_tw = null;
        }
        #region "ILogStream"
        [ExceptionDiscard(false)]
        public virtual bool Open()
        {
            // Only one writer exists at a time: a second Open before Close returns false and keeps
            // the existing writer.
            if (m_tw == null)
            {
                m_tw = new StreamWriter(m_filename, true);
                return true;
            }
            return false;
        }
        public virtual bool Close()
        {
            bool ret = true;

            if(m_tw != null)
            {
                m_tw.Close();
                m_tw = null;
            }
            else
                ret = false;

            return ret;
        }
        public virtual bool WriteLine(string line)
        {
            bool ret = true;

            // Writing without a prior successful Open returns false.
            if (m_tw != null)
                m_tw.WriteLine(line);
            else
                ret = false;

            return ret;
        }
        #endregion
        protected string m_filename;
        protected TextWriter m_tw;
    }
}
