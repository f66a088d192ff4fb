// Stands in for the page classes of Galdalin.Wizard.Lib: a page the wizard activates and asks before it
// moves on; interior pages carry a header (title, subtitle, picture), exterior pages a watermark, a welcome
// text and a rich text box.
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.Wizard.Lib
{
    public class GaldalinWizardPage : UserControl
    {
        public const string NextPage = "";
        public const string PreviousPage = "";
        public const string NoPageChange = null;

        public GaldalinWizardPage()
        {
            Size = new Size(622, 370);
        }

        public GaldalinWizardForm Wizard => ParentForm as GaldalinWizardForm;

        protected virtual bool OnSetActive() { return true; }
        protected virtual bool OnKillActive() { return true; }
        protected virtual string OnWizardNext() { return NextPage; }
        protected virtual string OnWizardBack() { return PreviousPage; }
        protected virtual bool OnWizardFinish() { return true; }

        internal bool DoSetActive() { return OnSetActive(); }
        internal bool DoKillActive() { return OnKillActive(); }
        internal string DoWizardNext() { return OnWizardNext(); }
        internal string DoWizardBack() { return OnWizardBack(); }
        internal bool DoWizardFinish() { return OnWizardFinish(); }
    }

    public class GaldalinInteriorWizardPage : GaldalinWizardPage
    {
        public Panel m_headerPanel;
        public Label m_titleLabel;
        public Label m_subtitleLabel;
        public PictureBox m_headerPicture;
        public GroupBox m_headerSeparator;

        public GaldalinInteriorWizardPage()
        {
            m_headerPanel = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = SystemColors.Window };
            m_titleLabel = new Label { AutoSize = true, Location = new Point(20, 10) };
            m_subtitleLabel = new Label { AutoSize = true, Location = new Point(40, 30) };
            m_headerPicture = new PictureBox { Size = new Size(48, 48), Location = new Point(560, 8) };
            m_headerSeparator = new GroupBox { Height = 2, Dock = DockStyle.Top };
            Controls.AddRange(new Control[] { m_titleLabel, m_subtitleLabel, m_headerPicture, m_headerSeparator, m_headerPanel });
        }
    }

    public class GaldalinExteriorWizardPage : GaldalinWizardPage
    {
        public Label m_titleLabel;
        public PictureBox m_watermarkPicture;
        protected TextBox textBoxWelcomeText;
        protected RichTextBox richTextBox1;
        protected CheckBox checkBoxDoNotShow;

        public GaldalinExteriorWizardPage()
        {
            m_titleLabel = new Label { AutoSize = true, Location = new Point(180, 16) };
            m_watermarkPicture = new PictureBox { Dock = DockStyle.Left, Width = 164 };
            textBoxWelcomeText = new TextBox { Multiline = true, ReadOnly = true, Location = new Point(180, 50), Size = new Size(400, 200) };
            richTextBox1 = new RichTextBox { ReadOnly = true, Location = new Point(180, 260), Size = new Size(400, 80) };
            checkBoxDoNotShow = new CheckBox { AutoSize = true, Location = new Point(180, 340), Visible = false };
            Controls.AddRange(new Control[] { m_titleLabel, m_watermarkPicture, textBoxWelcomeText, richTextBox1, checkBoxDoNotShow });
        }
    }
}
