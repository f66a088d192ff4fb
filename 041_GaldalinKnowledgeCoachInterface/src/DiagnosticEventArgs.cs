/*
 * Mouse event arguments extended with a diagnostic's type, its other information and its
 * drill-down data. A handler therefore gets both the click details and the diagnostic context.
 */
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class DiagnosticEventArgs : MouseEventArgs
    {
        #region Fields

        /// <summary>
        /// The fields start as empty strings and a fresh DrillDownActionData, so the getters return
        /// non-null values until a caller assigns null.
        /// </summary>
        private string diagnosticType = string.Empty;
        private string otherInformation = string.Empty;
		private DrillDownActionData drillDownActionData = new DrillDownActionData();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor taking the mouse event values.
        /// </summary>
        /// <param name="button">Button which is clicked.</param>
        /// <param name="click">Click type</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="delta">delta</param>
        public DiagnosticEventArgs(MouseButtons button, int click, int x, int y, int delta)
            : base(button, click, x, y, delta)
        {
        }

        /// <summary>
        /// For raising the event without a real mouse action: no button, zero clicks, position (0,
        /// 0) and zero wheel delta.
        /// </summary>
        public DiagnosticEventArgs()
            : base(MouseButtons.None, 0, 0, 0, 0)
        {
        }

        #endregion

        #region Properties

        public string DiagnosticType
        {
            get { return diagnosticType; }
            set { diagnosticType = value; }
        }

        public string OtherInformation
        {
            get { return otherInformation; }
            set { otherInformation = value; }
        }

        public DrillDownActionData DrillDownActionData
        {
            get { return drillDownActionData; }
            set { drillDownActionData = value; }
        }

		#endregion
    }
}
