// Stand-in for the vendor's grid library: the view appearances and the invalid-value event that 029 (EvteVio)'s
// field map grid sets and handles.
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>Raised for each key the grid processes, before the grid acts on it.</summary>
        public event KeyEventHandler ProcessGridKey;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            KeyEventHandler handler = ProcessGridKey;
            if (handler != null && msg.Msg == 0x0100)
            {
                KeyEventArgs e = new KeyEventArgs(keyData);
                handler(this, e);
                if (e.Handled) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridViewAppearances
    {
        private readonly AppearanceObject[] m_more = new AppearanceObject[21];
        private AppearanceObject Get(int i) { return m_more[i] ?? (m_more[i] = new AppearanceObject()); }

        public AppearanceObject ColumnFilterButton { get { return Get(0); } }
        public AppearanceObject ColumnFilterButtonActive { get { return Get(1); } }
        public AppearanceObject DetailTip { get { return Get(2); } }
        public AppearanceObject Empty { get { return Get(3); } }
        public AppearanceObject EvenRow { get { return Get(4); } }
        public AppearanceObject FilterCloseButton { get { return Get(5); } }
        public AppearanceObject FilterPanel { get { return Get(6); } }
        public AppearanceObject FixedLine { get { return Get(7); } }
        public AppearanceObject FooterPanel { get { return Get(8); } }
        public AppearanceObject GroupButton { get { return Get(9); } }
        public AppearanceObject GroupFooter { get { return Get(10); } }
        public AppearanceObject GroupPanel { get { return Get(11); } }
        public AppearanceObject GroupRow { get { return Get(12); } }
        public AppearanceObject HeaderPanel { get { return Get(13); } }
        public AppearanceObject HideSelectionRow { get { return Get(14); } }
        public AppearanceObject HorzLine { get { return Get(15); } }
        public AppearanceObject OddRow { get { return Get(16); } }
        public AppearanceObject Preview { get { return Get(17); } }
        public AppearanceObject RowSeparator { get { return Get(18); } }
        public AppearanceObject VertLine { get { return Get(19); } }
    }

    public partial class GridView
    {
        /// <summary>The name of the paint scheme; the plain grid draws with its own.</summary>
        public string PaintStyleName { get; set; }

        /// <summary>Closes the cell editor without posting its value.</summary>
        public void HideEditor() { CloseEditor(); }

        public event InvalidValueExceptionEventHandler InvalidValueException;

        /// <summary>Lets the InvalidValueException handlers say how a rejected cell value is reported.</summary>
        public InvalidValueExceptionEventArgs RaiseInvalidValueException(System.Exception exception, string errorText)
        {
            InvalidValueExceptionEventArgs e = new InvalidValueExceptionEventArgs(exception, errorText);
            InvalidValueExceptionEventHandler handler = InvalidValueException;
            if (handler != null) handler(this, e);
            return e;
        }
    }
}
