using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary.Office
{
    /// <summary>
    /// Interface represents log operations like writing to a log file, closing it 
    /// </summary>
    [ComVisible(true)]
    [Guid("6ABCB40F-B9A3-4344-BDDD-F4D413494021")]
    public interface ILog
    {
        /// <summary>
        /// Tries to open file and create if it does not exist
        /// </summary>
        /// <param name="fileName">Log file name</param>
        /// <param name="insertDate">Indicates that date will be inserted to log file</param>
        /// <returns>true if opened successfully otherwise false</returns>
        [ComVisible(true)]
        bool Open(string fileName, bool insertDate = true);

        /// <summary>
        /// Tires to close the log file
        /// </summary>
        /// <returns>true false</returns>
        [ComVisible(true)]
        bool Close();

        /// <summary>
        /// Logs/Writes a string to the log file
        /// </summary>
        /// <param name="strLine">A string to be written to the log file</param>
        /// <returns>true if logged successfully otherwise false</returns>
        [ComVisible(true)]
        bool WriteLine(string strLine);

        /// <summary>
        /// Logs/Writes a formatted string to the log file
        /// </summary>
        /// <param name="strFormat">A string to be formatted along with paramter specifed in the second paramter</param>
        /// /// <param name="args">An array of objects to be formatted into string</param>
        /// <returns>true if logged successfully otherwise false</returns>
        [ComVisible(true)]
        bool WriteLine(string strFormat, params object[] args);

        /// <summary>
        /// Disposes the resources held
        /// </summary>
        void Dispose();
    }
}
