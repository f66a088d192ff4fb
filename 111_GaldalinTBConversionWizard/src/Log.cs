/*
 * Writes pipe-delimited rows to the ILogStream held in the shared static LogStream, one row per
 * call. LogInit writes a 19-column header. Session methods put a label and value in the first two
 * columns, binder methods put theirs in the third and fourth, and LogTB fills Success_Failure
 * onward for each trial balance. Every method goes through WriteEntry, which opens the stream,
 * writes one line and closes it again, so LogStream must be assigned before any call. Apart from
 * LogFini, the bool results report whether WriteEntry managed to write the line.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

using Galdalin.Engagement.Commands;

using DBAccessLib;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Caching;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Services;

namespace Galdalin.TB.Conversion.Wizard {
   /// <remarks>
   /// Main log class
   /// </remarks>
   class Log {
     /// <summary>
     /// Shared by every method. It is null until a caller assigns it, and while it is null every
     /// write returns false without raising an error.
     /// </summary>
     static public ILogStream LogStream = null;


   /// <summary>
   /// Write a line to the log.
   /// </summary>
   /// <param name="_line">string</param>
     public static bool WriteEntry (string _line) {
       // Starts true and is cleared on each failure path, so it ends true only when a stream is
       // present, opens and accepts the line.
       bool success = true;

       // log the line
       if (LogStream != null) {
         // Opening and closing around each line means that with FileLogStream every row is
         // appended and flushed to the file before the call returns, and the file is not held open
         // between rows. With FileLogStream, Open returns false if its writer is still open from
         // an earlier Open.
         if (LogStream.Open()) {
           // The write result becomes the return value, but Close still runs when the write
           // reports failure.
           success = LogStream.WriteLine(_line);
           LogStream.Close();
         }
         else {
           // Close is skipped here because Open did not succeed, for example when FileLogStream
           // could not create its StreamWriter.
           success = false;
         }
       }
       else {
         success = false;
       }

       return success;
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogInit()
   /// </summary>
   /// <returns></returns>
     public static bool LogInit  () {
       // Header row of 19 column names joined by 18 pipes. The other methods place their values at
       // fixed positions among these columns.
       bool success = WriteEntry("Session_Info"
                             + "|"
                             + "Session_Values"
                             + "|"
                             + "Selection_Criteria"
                             + "|"
                             + "Criteria_Values"
                             + "|"
                             + "Success_Failure"
                             + "|"
                             + "Failure_Reason"
                             + "|"
                             + "Client_ID"
                             + "|"
                             + "Client_Name"
                             + "|"
                             + "Client_GUID"
                             + "|"
                             + "Binder_ID"
                             + "|"
                             + "Binder_Name"
                             + "|"
                             + "Binder_GUID"
                             + "|"
                             + "Period_End_Date"
                             + "|"
                             + "TB_Index"
                             + "|"
                             + "TB_Name"
                             + "|"
                             + "TB_Doc_GUID"
                             + "|"
                             + "Date_Time_Stamp"
                             + "|"
                             + "Trial_Balances_Successful"
                             + "|"
                             + "Trial_Balances_Failed");


       return success;
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogFini()
   /// </summary>
   /// <returns></returns>
     public static bool LogFini() {
       // Has nothing to finish, because WriteEntry closes the stream after every line, and it
       // always reports success.
       return true;
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogConversionStarted()
   /// </summary>
   /// <returns></returns>
     public static bool LogConversionStarted() {
       // "Conversion started:" lands in Session_Info and the local time in Session_Values,
       // followed by empty padding fields. Concatenating the DateTime uses its default ToString
       // format for the current culture.
       return WriteEntry("Conversion started:|" + DateTime.Now + "|||||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogLoginName(string)
   /// </summary>
   /// <param name="_login_name">string</param>
   /// <returns></returns>
     public static bool LogLoginName(string _login_name) {
       return WriteEntry("Login name:|" + _login_name + "|||||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogComputerName(string)
   /// </summary>
   /// <param name="_computer_name">string</param>
   /// <returns></returns>
     public static bool LogComputerName(string _computer_name) {
       return WriteEntry("Computer name:|" + _computer_name + "|||||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogTBsCount(int)
   /// </summary>
   /// <param name="_count">int</param>
   /// <returns></returns>
     public static bool LogTBsCount(int _count) {
       return WriteEntry("Trial balances to be processed:|" + _count.ToString() + "|||||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderStatus(string)
   /// </summary>
   /// <param name="_status">string</param>
   /// <returns></returns>
     public static bool LogBinderStatus(string _status) {
       // Two leading empty fields skip the session columns, so the label lands in
       // Selection_Criteria and the value in Criteria_Values. For example, _status "Open" gives
       // "||Status:|Open" followed by padding pipes. The binder methods below use the same layout.
       return WriteEntry("||Status:|" + _status + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderDateRange(string)
   /// </summary>
   /// <param name="_date_range">string</param>
   /// <returns></returns>
     public static bool LogBinderDateRange(string _date_range) {
       return WriteEntry("||Date range:|" + _date_range + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderStartDate(string)
   /// </summary>
   /// <param name="_start_date">string</param>
   /// <returns></returns>
     public static bool LogBinderStartDate(string _start_date) {
       return WriteEntry("||Start date:|" + _start_date + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderEndDate(string)
   /// </summary>
   /// <param name="_end_date">string</param>
   /// <returns></returns>
     public static bool LogBinderEndDate(string _end_date) {
       return WriteEntry("||End date:|" + _end_date + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderType(string)
   /// </summary>
   /// <param name="_type">string</param>
   /// <returns></returns>
     public static bool LogBinderType(string _type) {
       return WriteEntry("||Type:|" + _type + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderLeadPartner(string)
   /// </summary>
   /// <param name="_lead_partner">string</param>
   /// <returns></returns>
     public static bool LogBinderLeadPartner(string _lead_partner) {
       return WriteEntry("||Lead partner:|" + _lead_partner + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderClientGroup(string)
   /// </summary>
   /// <param name="_client_group">string</param>
   /// <returns></returns>
     public static bool LogBinderClientGroup(string _client_group) {
       return WriteEntry("||Client group:|" + _client_group + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderClient(string)
   /// </summary>
   /// <param name="_client">string</param>
   /// <returns></returns>
     public static bool LogBinderClient(string _client) {
       return WriteEntry("||Client:|" + _client + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogBinderCFRName(string)
   /// </summary>
   /// <param name="_cfr_name">string</param>
   /// <returns></returns>
     public static bool LogBinderCFRName(string _cfr_name) {
       return WriteEntry("||Central file room:|" + _cfr_name + "|||||||||||||||");
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Log.LogTB(string, string, string, string, string, string, string, string, string, string, string, string, int, int)
   /// </summary>
   /// <param name="_success_failure">string</param>
   /// <param name="_failure_reason">string</param>
   /// <param name="_client_id">string</param>
   /// <param name="_client_name">string</param>
   /// <param name="_client_guid">string</param>
   /// <param name="_binder_id">string</param>
   /// <param name="_binder_name">string</param>
   /// <param name="_binder_guid">string</param>
   /// <param name="_period_end_date">string</param>
   /// <param name="_tb_index">string</param>
   /// <param name="_tb_name">string</param>
   /// <param name="_tb_guid">string</param>
   /// <param name="_trial_balances_successful">int</param>
   /// <param name="_trial_balances_failed">int</param>
   /// <returns></returns>
     public static bool LogTB (string _success_failure, string _failure_reason, string _client_id, string _client_name, string _client_guid, string _binder_id, string _binder_name, string _binder_guid, string _period_end_date, string _tb_index, string _tb_name, string _tb_guid, int _trial_balances_successful, int _trial_balances_failed) {
       // replace line breaks in the failure reason with spaces
       string temp = _failure_reason;

       // The "\r\n" pairs are replaced first so each pair becomes a single space: "Disk\r\nfull"
       // turns into "Disk full", while replacing "\r" first would leave two spaces. The next two
       // lines then catch any lone \r or \n, which keeps the row on one physical line.
       // _failure_reason must not be null, since Replace is called on it.
       temp = temp.Replace("\r\n", " ");
       temp = temp.Replace("\r", " ");
       temp = temp.Replace("\n", " ");

       // Four leading empty fields skip the session and selection columns, so _success_failure
       // lands in Success_Failure and the remaining 14 fields follow in header order through
       // Trial_Balances_Failed. Those fields include a timestamp taken at write time rather than
       // passed in.
       bool success = WriteEntry("||||"
                            + _success_failure
                            + "|"
                            + temp
                            + "|"
                            + _client_id
                            + "|"
                            + _client_name
                            + "|"
                            + _client_guid
                            + "|"
                            + _binder_id
                            + "|"
                            + _binder_name
                            + "|"
                            + _binder_guid
                            + "|"
                            + _period_end_date
                            + "|"
                            + _tb_index
                            + "|"
                            + _tb_name
                            + "|"
                            + _tb_guid
                            + "|"
                            + DateTime.Now.ToString()
                            + "|"
                            + _trial_balances_successful.ToString()
                            + "|"
                            + _trial_balances_failed.ToString());


       return success;
     }
  }
}
