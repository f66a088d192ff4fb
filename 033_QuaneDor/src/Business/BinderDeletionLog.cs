/*
 * Writes a plain-text record of a binder deletion run to whatever stream is assigned to LogStream.
 * Every Log method builds one line and hands it to WriteEntry. WriteEntry opens the stream, writes
 * the line and closes it again, so nothing stays open between entries. Each call reports false
 * when no stream is set or the stream refuses to open, and otherwise passes on the result of the
 * write.
 */
using System;

using Galdalin.CommonLibrary;

namespace QuaneDor.Business
{
    [ExceptionTrace]
    internal class BinderDeletionLog
    {
        /// <summary>
        /// Must be assigned before logging; while it is null every entry is dropped and false is
        /// returned.
        /// </summary>
        public static ILogStream LogStream = null;

        public static bool WriteEntry(string line)
        {
            bool ret = true;

            if (LogStream != null)
            {
                // A failed Open returns false without writing or calling Close; with FileLogStream
                // this happens when a writer is already open.
                if (LogStream.Open())
                {
                    ret = LogStream.WriteLine(line);
                    LogStream.Close();
                }
                else
                    ret = false;
            }
            else
                ret = false;

            return ret;
        }

        public static bool LogInit()
        {
            // Writes an empty line, leaving a blank line ahead of the run's entries.
            return WriteEntry("");
        }
        public static bool LogFini()
        {
            // Writes nothing and always reports success, even when no stream is set.
            return true;
        }

        public static bool LogConversionStarted()
        {
            return WriteEntry("Deletion started:\t" + DateTime.Now.ToString());
        }
        public static bool LogLoginName(string loginName)
        {
            return WriteEntry("Login name:\t" + loginName);
        }
        public static bool LogComputerName(string computerName)
        {
            return WriteEntry("Computer name:\t" + computerName);
        }
        public static bool LogBinderCount(int count)
        {
            return WriteEntry("Binders to be deleted :\t" + count.ToString());
        }
        public static bool LogBinderInclude(string include)
        {
            return WriteEntry("\tInclude:\t" + include);
        }
        public static bool LogBinderDateRange(string dateRange)
        {
            return WriteEntry("\tDate range:\t" + dateRange);
        }
        public static bool LogBinderStartDate(string startDate)
        {
            return WriteEntry("\tStart date:\t" + startDate);
        }
        public static bool LogBinderEndDate(string endDate)
        {
            return WriteEntry("\tEnd date:\t" + endDate);
        }
        public static bool LogBinderDeletion(string successFailure,string failureReason,
                                            string clientName,string clientId,string clientGuid,string clientDeleted,
                                            string binderName, string binderId, string binderGuid,string periodEndDate,
                                            string bindersDeleted,string bindersFailedToBeDelete,string clientFoldersDeleted,string clientFoldersFailedToBeDeleted)
        {            
            // A null reason becomes empty, and line breaks become spaces so the entry stays on one
            // line; CRLF is replaced before a lone CR or LF, so "a\r\nb" yields "a b" rather than
            // "a  b".
            failureReason = (failureReason ?? "").Replace("\r\n", " ");
            failureReason = failureReason.Replace("\r", " ");
            failureReason = failureReason.Replace("\n", " ");
            // The Failure_Reason field is left out entirely when the cleaned reason is empty or
            // whitespace, and the timestamp is taken when the line is written.
            return  WriteEntry("\t\t" + successFailure + " - " 
            + (String.IsNullOrWhiteSpace(failureReason)?"":String.Format("Failure_Reason: {0}\t",failureReason))
            + "Client_Name: " + clientName + "\tClient_ID: " + clientId 
            + "\tClient_GUID: " + clientGuid + "\tClient_Deleted: " + clientDeleted           
            + "\tBinder_Name: " + binderName + "\tBinder_ID: " + binderId
            + "\tBinder_GUID: " + binderGuid 
            + "\tPeriod_End_Date: " + periodEndDate 
            + "|Date_Time_Stamp: " + DateTime.Now.ToString()
            + "\tBinders_Deleted: " + bindersDeleted
            + "\tBinders_Failed_to_be_delete: " + bindersFailedToBeDelete
            + "\tClient_Folders_Deleted: " + clientFoldersDeleted
            + "\tClient_Folders_Failed_to_be_deleted: " + clientFoldersFailedToBeDeleted
            );
        }
    }
}
