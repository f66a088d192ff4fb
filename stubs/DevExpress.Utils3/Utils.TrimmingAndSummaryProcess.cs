// Stand-in for the vendor's utilities library (DevExpress.Utils): how text that does not fit is cut, which the trial
// balance UI's grids (129) set on their header appearance.
namespace DevExpress.Utils
{
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public partial class TextOptions
    {
        public Trimming Trimming { get; set; }
    }
}

namespace DevExpress.Utils
{
    /// <summary>When a grid cell's editor opens: on mouse down, mouse up, click or double click.</summary>
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }
}

namespace DevExpress.Data
{
    /// <summary>The stage a custom summary is calculated in: started, a row added in, or finished.</summary>
    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    public partial class CustomSummaryEventArgs
    {
        /// <summary>The summary item being calculated.</summary>
        public object Item { get; set; }
        public CustomSummaryProcess SummaryProcess { get; set; }
    }
}
