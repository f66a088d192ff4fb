using Galdalin.CommonLibrary.Tracing;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;


namespace Galdalin.KnowledgeCoach.Interface
{
    /// <Summary>
    /// Specialization of the Stopwatch class.
    /// </Summary>
    public class Watch : Stopwatch
    {
        #region Flags

        /// <summary>
        /// When set, only top-level timings (nesting depth 1) are added to the shared total.
        /// </summary>
        public bool DoTotal;

        #endregion

        #region Static Members

        /// <summary>
        /// Static, so every Watch instance writes to one shared log and one shared total. Nothing
        /// here is synchronized across threads.
        /// </summary>
        private static long TotalTime = 0;
        private static StringBuilder LogData = null;
        private static StringBuilder LogSpace = null;
        private static String LogInfo = string.Empty;

        #endregion

        #region Static Methods

        /// <summary>
        /// Clears the data collected
        /// </summary>
        public static void ClearFlush()
        {
            TotalTime = 0;//Just to make sure

            if (LogData != null)
                LogData.Clear();

            if (LogSpace != null)
                LogSpace.Clear();
        }

        #endregion

        public void Start(string info,bool doTotal)
        {
            DoTotal = doTotal;
            this.Start(info);
        }

        /// <summary>
        /// Start the Watch Task
        /// </summary>
        public void Start(string info)
        {
            //Create the toggle buffer
            if (LogSpace == null)
                LogSpace = new StringBuilder();

            //Create the LogData buffer
            if (LogData == null)
                LogData = new StringBuilder();

            // Each Start adds one space of indent and each Stop removes one. Nested timings are
            // therefore indented by depth, and Start and Stop must be paired.
            LogSpace.Append(" ");
            //If the Info is empty dont join this Info
            if (!string.IsNullOrEmpty(info))
                LogData.Append(LogSpace.ToString() + info + Environment.NewLine);

            //Start the Timer
            this.Reset();
            this.Start();
        }

        /// <summary>
        /// Finish the Watch.
        /// </summary>
        public void Stop(string info)
        {
            //Stop the Task
            this.Stop();//Stopwatch

            //Stop the Task and record the Time Elapsed
            if (this.ElapsedMilliseconds > 0 && !string.IsNullOrEmpty(info))
            {
                // A length of 1 or less means this is the outermost watch, so nested times are not
                // counted twice.
                if (DoTotal == true && LogSpace.Length <= 1)
                    TotalTime = TotalTime + this.ElapsedMilliseconds;

                LogData.Append(LogSpace.ToString() + info + this.ElapsedMilliseconds.ToString() + Environment.NewLine);
            }

            // Calling Stop(string) without a matching Start throws here, because LogSpace is null
            // or empty.
            LogSpace.Remove(LogSpace.Length - 1, 1);
        }

        /// <Summary>
        /// Flush the Data out to a file.
        /// </Summary>
        public static void FlushDataToFile()
        {
            // Throws if nothing was started since LogData is still null. The file is replaced on
            // every flush, and the collected data is cleared afterwards.
            LogData.Append("TOTAL : " + TotalTime.ToString() + Environment.NewLine);
            if (File.Exists(@"C:\mmm.txt"))
                File.Delete(@"C:\mmm.txt");

            File.WriteAllText(@"C:\mmm.txt", LogData.ToString());
            ClearFlush();
        }

    }
}
