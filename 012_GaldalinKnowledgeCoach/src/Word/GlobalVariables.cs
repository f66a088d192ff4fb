/*
 * Groups state flags, timers, and the content control and cell data captured for a menu click. The
 * constructor turns keyboard shortcut processing on and clears the other flags and references.
 * RefreshCompleted, Timer and UpdateCellTimer are not set there, so they start as false and
 * DateTime.MinValue.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word {
    public class GlobalVariables {

        public GlobalVariables() {
            this.CellDataForMenuClick = null;
            ContentControlForMenuClick = null;
            CellDataElementSelectionIDs = null;
            CellTabbed = false;
            ContentControlentered = false;
            IsFloatieWarningMsgShowing = false;
            ProcessKeyboardShortcut = true;
            FloatieDisplaying = false;
        }

        public bool ProcessKeyboardShortcut { get; set; }
        public bool FloatieDisplaying { get; set; }

        public bool IsFloatieWarningMsgShowing { get; set; }
        public Galdalin.KnowledgeCoach.Word.ElementSelection CellDataElementSelectionIDs { get; set; }
        public bool CellTabbed { get; set; }
        public bool RefreshCompleted { get; set; }
        public Galdalin.KnowledgeCoach.DataObjects.CellData CellDataForMenuClick { get; set; }
        public bool ContentControlentered { get; set; }
        public DateTime Timer { get; set; }
        public DateTime UpdateCellTimer { get; set; }
        public ContentControl ContentControlForMenuClick { get; set; }

        /// <summary>
        /// Writes FloatieDisplaying, IsFloatieWarningMsgShowing and RefreshCompleted to the trace,
        /// each under the label given in its string.
        /// </summary>
        internal void TraceFloatieState() {
            GaldalinTrace.WriteLine(string.Concat("blnFlotieDisplaying: ",FloatieDisplaying.ToString()));
            GaldalinTrace.WriteLine(string.Concat("IsFloatieWarningMsgShowing: ",IsFloatieWarningMsgShowing.ToString()));
            GaldalinTrace.WriteLine(string.Concat("m_refreshCompleted: ",RefreshCompleted.ToString()));
        }
    }
}
