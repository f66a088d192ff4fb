/*
 * Maps per-file activity flags onto named mutexes so one piece of code can mark a file as busy
 * with a given operation and other code can test that mark. Each Set method joins an operation
 * prefix with the filename, passes the result through MutexHelper.PurifyMutexName and returns the
 * Mutex from MutexHelper.AcquireMutexImmediately. The matching Is method builds the same name and
 * reports true when MutexHelper.IsMutexAvailable says it is not available. A Set and Is pair must
 * share one prefix, or the test never sees the flag.
 */
using System.Threading;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

namespace Galdalin.TorreZa.Common {
    public static class KtMutexHelper
    {
        // Mutex Prefixes
        private static readonly string m_strGeneratingTemplate = "now_generating_template ";
        /// <summary>
        /// The trailing space on each per-file prefix separates it from the filename in the
        /// combined name, e.g. "inswp " + "Book1.xlsx" gives "inswp Book1.xlsx" before
        /// PurifyMutexName runs.
        /// </summary>
        private static readonly string m_strValidatingSilently = "now_validating_silently ";
        private static readonly string m_strInsertWPPrefix = "inswp ";
        private static readonly string m_strRepairingSilently = "now_repairing_silently ";
        /// <summary>
        /// Used unchanged as a whole mutex name by IsEngagementRunning, with no filename appended
        /// and no PurifyMutexName step.
        /// </summary>
        private static readonly string m_strWMMutex = "{7FC705EC-E9E9-4E04-B776-9E3DE0C334A4}";
        private static readonly string m_strStandAlonePreviewTemplate = "prvtmp ";
        /// <summary>
        /// Likewise a fixed, unprefixed name checked only by IsInsertExcelWorkpaper; nothing in
        /// this class acquires it or the GUID name.
        /// </summary>
        private static readonly string m_strInsertWPForExcel = "inswpexcelfromwm";
        private static readonly string m_strVSTOEventsDisabled = "vsto_events_disabled ";

        #region Static Methods
        /// <summary>
        /// The caller keeps the returned Mutex; IsGeneratingTemplate for the same filename reads
        /// the same purified name. The FunctionTimer scope is keyed by the filename and ends once
        /// the acquire call returns.
        /// </summary>
        public static Mutex SetGeneratingTemplate(string strFilename) {
            using (new FunctionTimer(strFilename)) { return MutexHelper.AcquireMutexImmediately(MutexHelper .PurifyMutexName(m_strGeneratingTemplate + strFilename)); }
        }

        /// <summary>
        /// Acquires nothing; it only negates IsMutexAvailable for the name SetGeneratingTemplate
        /// builds, and the other Is methods follow the same pattern with their own prefixes.
        /// </summary>
        public static bool IsGeneratingTemplate(string strFilename) {
            return !MutexHelper.IsMutexAvailable(MutexHelper.PurifyMutexName(m_strGeneratingTemplate + strFilename));
        }

        public static Mutex SetValidatingSilently(string strFilename) {
            using (new FunctionTimer(strFilename)) { return MutexHelper.AcquireMutexImmediately(MutexHelper .PurifyMutexName(m_strValidatingSilently + strFilename)); }
        }

        public static bool IsValidatingSilently(string strFilename) {
            return !MutexHelper.IsMutexAvailable(MutexHelper.PurifyMutexName(m_strValidatingSilently + strFilename));
        }

        public static Mutex SetRepairingSilently(string strFilename) {
            using (new FunctionTimer(strFilename)) { return MutexHelper.AcquireMutexImmediately(MutexHelper .PurifyMutexName(m_strRepairingSilently + strFilename)); }
        }

        public static bool IsRepairingSilently (string strFilename) {
            return !MutexHelper .IsMutexAvailable (MutexHelper .PurifyMutexName (m_strRepairingSilently  + strFilename ));
        }

        public static Mutex SetInsertWorkpaper(string strFilename) {
            using (new FunctionTimer(strFilename)) { return MutexHelper.AcquireMutexImmediately(MutexHelper .PurifyMutexName(m_strInsertWPPrefix + strFilename)); }
        }

        public static bool IsInsertWorkpaper (string strFilename) {
            return !MutexHelper .IsMutexAvailable (MutexHelper .PurifyMutexName (m_strInsertWPPrefix  + strFilename ));
        }

        public static Mutex SetStandAlonePreviewTemplate(string strFilename) {
            using (new FunctionTimer(strFilename)) { return MutexHelper.AcquireMutexImmediately(MutexHelper .PurifyMutexName(m_strStandAlonePreviewTemplate + strFilename)); }
        }

        public static bool IsStandAlonePreviewTemplate(string strFilename) {
            return !MutexHelper.IsMutexAvailable(MutexHelper.PurifyMutexName(m_strStandAlonePreviewTemplate + strFilename));
        }

        public static Mutex SetVSTOEventsDisabled(string strFilename) {
            using (new FunctionTimer(strFilename)) { return MutexHelper.AcquireMutexImmediately(MutexHelper .PurifyMutexName(m_strVSTOEventsDisabled + strFilename)); }
        }

        public static bool IsVSTOEventsDisabled(string strFilename) {
            return !MutexHelper.IsMutexAvailable(MutexHelper.PurifyMutexName(m_strVSTOEventsDisabled + strFilename));
        }

        public static bool IsEngagementRunning() {
            return !MutexHelper.IsMutexAvailable(m_strWMMutex);
        }

        public static bool IsInsertExcelWorkpaper() {
            return !MutexHelper.IsMutexAvailable(m_strInsertWPForExcel);
        }

        #endregion
    }
}
