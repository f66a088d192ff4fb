using System;
using System.Reflection;
using System.Resources;
 
namespace DCDReportLib
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GaldalinResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GaldalinResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DCDReportLib.GaldalinResources", typeof(GaldalinResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DSCSA Standalone.
        /// </summary>
        internal static string APPLICATION_TITLE {
            get {
                return ResourceManager.GetString("APPLICATION_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Finalized Transactions.
        /// </summary>
        internal static string CHECK_INCLUDE_FINALIZED {
            get {
                return ResourceManager.GetString("CHECK_INCLUDE_FINALIZED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ColdClose {
            get {
                object obj = ResourceManager.GetObject("ColdClose", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ColdHelp {
            get {
                object obj = ResourceManager.GetObject("ColdHelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ColdPrint {
            get {
                object obj = ResourceManager.GetObject("ColdPrint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ColdSetupPrint {
            get {
                object obj = ResourceManager.GetObject("ColdSetupPrint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archived.
        /// </summary>
        internal static string DCD_REPORT_ARCHIVED {
            get {
                return ResourceManager.GetString("DCD_REPORT_ARCHIVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finalized.
        /// </summary>
        internal static string DCD_REPORT_FINALIZED {
            get {
                return ResourceManager.GetString("DCD_REPORT_FINALIZED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In Process.
        /// </summary>
        internal static string DCD_REPORT_INPROCESS {
            get {
                return ResourceManager.GetString("DCD_REPORT_INPROCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Finalized.
        /// </summary>
        internal static string DCD_REPORT_UNFINALIZED {
            get {
                return ResourceManager.GetString("DCD_REPORT_UNFINALIZED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to get data from the database.
        /// </summary>
        internal static string FAILED_TO_GET_DB_DATA {
            get {
                return ResourceManager.GetString("FAILED_TO_GET_DB_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to launch EXCEL.
        /// </summary>
        internal static string FAILED_TO_LAUNCH_EXCEL {
            get {
                return ResourceManager.GetString("FAILED_TO_LAUNCH_EXCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap HotClose {
            get {
                object obj = ResourceManager.GetObject("HotClose", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap HotHelp {
            get {
                object obj = ResourceManager.GetObject("HotHelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap HotPrint {
            get {
                object obj = ResourceManager.GetObject("HotPrint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap HotSetupPrint {
            get {
                object obj = ResourceManager.GetObject("HotSetupPrint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The system has detected the following items that require your attention.
        /// 1)  There are expiring items in the Main Drug Cabinet.
        /// 2)  There are overdue items in the Main Drug Cabinet.to confirm.
        /// 3)  There are expiring items in the OR Suite.
        /// 4)  There are overdue items in the OR Suite.
        ///
        ///You will be receiving an email notification for these items requiring your attention..
        /// </summary>
        internal static string LOGIN_ALERT_TEXT {
            get {
                return ResourceManager.GetString("LOGIN_ALERT_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnDemand Alert.
        /// </summary>
        internal static string LOGIN_ALERT_TITLE {
            get {
                return ResourceManager.GetString("LOGIN_ALERT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save the currently selected filters as the default OnDemand Report selections for all Pharmacy users?.
        /// </summary>
        internal static string MSG_ADMIN_SAVE_FILTERS {
            get {
                return ResourceManager.GetString("MSG_ADMIN_SAVE_FILTERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to connect to shared OnDemand server.
        /// </summary>
        internal static string MSG_FAILED_CONNECT_SERVER_SHARED {
            get {
                return ResourceManager.GetString("MSG_FAILED_CONNECT_SERVER_SHARED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no saved report available. The report must be generated before attempting to run a saved report..
        /// </summary>
        internal static string MSG_FAILED_RPRT_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_FAILED_RPRT_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no saved report available. The report must be generated before attempting to run a saved report..
        /// </summary>
        internal static string MSG_FAILED_RPRT_NOT_FOUND_WM {
            get {
                return ResourceManager.GetString("MSG_FAILED_RPRT_NOT_FOUND_WM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading central drug control data. Please wait..
        /// </summary>
        internal static string MSG_LOAD_CFR_RPRT {
            get {
                return ResourceManager.GetString("MSG_LOAD_CFR_RPRT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrieving saved report.
        ///Data is being saved at {0} {1}. Please wait..
        /// </summary>
        internal static string MSG_LOAD_SCHED_RPRT_MUST_WAIT {
            get {
                return ResourceManager.GetString("MSG_LOAD_SCHED_RPRT_MUST_WAIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export You can change this setting by going to Utilities &gt; System Options &gt; General Settings.
        ///	..
        /// </summary>
        internal static string MSG_LOAD_SCHED_RPRT_MUST_WAIT_2 {
            get {
                return ResourceManager.GetString("MSG_LOAD_SCHED_RPRT_MUST_WAIT_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The saved report retrieval process was unable to locate information in the LOG_REPORT table..
        /// </summary>
        internal static string MSG_MISSING_SCHED_TASK_LOG_INFO {
            get {
                return ResourceManager.GetString("MSG_MISSING_SCHED_TASK_LOG_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected filters don&apos;t produce any data. Please, change the filters..
        /// </summary>
        internal static string MSG_NO_BINDERS_MEET_CRITERIA {
            get {
                return ResourceManager.GetString("MSG_NO_BINDERS_MEET_CRITERIA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No binder found. Report not available..
        /// </summary>
        internal static string NO_BINDER_FOUND {
            get {
                return ResourceManager.GetString("NO_BINDER_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0: Mm/dd/yyyy} (Report date is more than a week old).
        /// </summary>
        internal static string RADIO_RUN_CENTRAL_REPORT {
            get {
                return ResourceManager.GetString("RADIO_RUN_CENTRAL_REPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run Local Report.
        /// </summary>
        internal static string RADIO_RUN_LOCAL_REPORT {
            get {
                return ResourceManager.GetString("RADIO_RUN_LOCAL_REPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0: Mm/dd/yyyy} (Central report generation is disabled).
        /// </summary>
        internal static string RADIO_VIEW_CENTRAL_REPORT {
            get {
                return ResourceManager.GetString("RADIO_VIEW_CENTRAL_REPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0: dddd, MMMM dd, yyyy}.
        /// </summary>
        internal static string RADIO_VIEW_SCHEDULED_REPORT {
            get {
                return ResourceManager.GetString("RADIO_VIEW_SCHEDULED_REPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        internal static string STR_FILEHDR_ALL_BINDERS {
            get {
                return ResourceManager.GetString("STR_FILEHDR_ALL_BINDERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Binders.
        /// </summary>
        internal static string STR_FILEHDR_BINDERTYPES {
            get {
                return ResourceManager.GetString("STR_FILEHDR_BINDERTYPES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date of report run.
        /// </summary>
        internal static string STR_FILEHDR_DATEOFRPRT {
            get {
                return ResourceManager.GetString("STR_FILEHDR_DATEOFRPRT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date Range.
        /// </summary>
        internal static string STR_FILEHDR_DATERANGE {
            get {
                return ResourceManager.GetString("STR_FILEHDR_DATERANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drug Control Utility.
        /// </summary>
        internal static string STR_FILEHDR_DCD {
            get {
                return ResourceManager.GetString("STR_FILEHDR_DCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Date.
        /// </summary>
        internal static string STR_FILEHDR_ENDDATE {
            get {
                return ResourceManager.GetString("STR_FILEHDR_ENDDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Finalized Binders.
        /// </summary>
        internal static string STR_FILEHDR_FINALIZED_BINDERS {
            get {
                return ResourceManager.GetString("STR_FILEHDR_FINALIZED_BINDERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        internal static string STR_FILEHDR_NO {
            get {
                return ResourceManager.GetString("STR_FILEHDR_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Date Range Selected.
        /// </summary>
        internal static string STR_FILEHDR_NODATERANGE {
            get {
                return ResourceManager.GetString("STR_FILEHDR_NODATERANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only for Drug Control Utility.
        /// </summary>
        internal static string STR_FILEHDR_ONLY_DCD_BINDERS {
            get {
                return ResourceManager.GetString("STR_FILEHDR_ONLY_DCD_BINDERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period End.
        /// </summary>
        internal static string STR_FILEHDR_PERIODEND {
            get {
                return ResourceManager.GetString("STR_FILEHDR_PERIODEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retention Date.
        /// </summary>
        internal static string STR_FILEHDR_RETENTION {
            get {
                return ResourceManager.GetString("STR_FILEHDR_RETENTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Date.
        /// </summary>
        internal static string STR_FILEHDR_STARTDATE {
            get {
                return ResourceManager.GetString("STR_FILEHDR_STARTDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Year End.
        /// </summary>
        internal static string STR_FILEHDR_YEAREND {
            get {
                return ResourceManager.GetString("STR_FILEHDR_YEAREND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        internal static string STR_FILEHDR_YES {
            get {
                return ResourceManager.GetString("STR_FILEHDR_YES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CodeName:.
        /// </summary>
        internal static string STR_REPORT_LABEL_GENERATED {
            get {
                return ResourceManager.GetString("STR_REPORT_LABEL_GENERATED", resourceCulture);
            }
        }
    }
}
