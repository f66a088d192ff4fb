// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): the push button and the editor members that
// 088 (MasterListsLib) calls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A push button: a plain WinForms button.</summary>
    public partial class SimpleButton : Button
    {
        public bool ShowToolTips { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class SimpleButton
    {
        private readonly DevExpress.Utils.AppearanceObject m_appearance = new DevExpress.Utils.AppearanceObject();

        /// <summary>The button's colours: applied to the WinForms button where the options say so.</summary>
        public DevExpress.Utils.AppearanceObject Appearance { get { return m_appearance; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_appearance.Options.UseBackColor) BackColor = m_appearance.BackColor;
            if (m_appearance.Options.UseForeColor) ForeColor = m_appearance.ForeColor;
            base.OnPaint(e);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public DevExpress.Utils.HorzAlignment GlyphAlignment { get; set; }
    }
}
