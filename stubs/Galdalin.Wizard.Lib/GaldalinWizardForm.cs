// Stands in for Galdalin.Wizard.Lib.GaldalinWizardForm: a form whose child pages are shown one at a time,
// moved through with Back/Next and closed with Finish/Cancel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SMS.Windows.Forms;

namespace Galdalin.Wizard.Lib
{
    public class GaldalinWizardForm : Form
    {
        protected Panel panel1TopBanner;
        protected Label labelBannerText;
        protected PictureBox pictureBanner;
        protected Button m_backButton;
        protected Button m_nextButton;
        protected Button m_cancelButton;
        protected Button m_finishButton;
        protected GroupBox m_separator;
        private int m_selectedIndex = -1;

        public GaldalinWizardForm()
        {
            panel1TopBanner = new Panel { Dock = DockStyle.Top, Height = 54, BackColor = SystemColors.Highlight };
            labelBannerText = new Label { AutoSize = true, Location = new Point(12, 16) };
            pictureBanner = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.StretchImage };
            panel1TopBanner.Controls.Add(labelBannerText);
            panel1TopBanner.Controls.Add(pictureBanner);
            m_backButton = new Button { Text = "< &Back", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            m_nextButton = new Button { Text = "&Next >", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            m_cancelButton = new Button { Text = "Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            m_finishButton = new Button { Text = "&Finish", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Visible = false };
            m_separator = new GroupBox { Height = 2, Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            m_backButton.Click += (s, e) => PressButton(WizardButton.Back);
            m_nextButton.Click += (s, e) => PressButton(WizardButton.Next);
            m_finishButton.Click += (s, e) => PressButton(WizardButton.Finish);
            m_cancelButton.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { panel1TopBanner, m_backButton, m_nextButton, m_cancelButton, m_finishButton, m_separator });
            CancelButton = m_cancelButton;
        }

        /// <summary>Lays out the button row and shows the first page once every Load handler has run, so pages that a
        /// handler adds count.</summary>
        protected override void OnLoad(EventArgs e)
        {
            // The form that derives places Back and Next; Cancel stands to the right of Next in that row, the
            // separator line just above it.
            m_cancelButton.Location = new Point(m_nextButton.Right + 12, m_nextButton.Top);
            m_separator.Location = new Point(0, m_nextButton.Top - 12);
            base.OnLoad(e);
            if (m_selectedIndex < 0 && PagesList.Count > 0) ActivatePage(0);
        }

        public Image BannerImage
        {
            get { return pictureBanner.Image; }
            set { pictureBanner.Image = value; }
        }

        public string BannerText
        {
            get { return labelBannerText.Text; }
            set { labelBannerText.Text = value; }
        }

        /// <summary>The wizard's pages in the order they were added to Controls.</summary>
        public List<GaldalinWizardPage> PagesList
        {
            get { return Controls.OfType<GaldalinWizardPage>().ToList(); }
        }

        public int SelectedIndex => m_selectedIndex;

        public void SetWizardButtons(WizardButton buttons)
        {
            m_backButton.Enabled = (buttons & WizardButton.Back) != 0;
            m_nextButton.Enabled = (buttons & WizardButton.Next) != 0;
            bool finish = (buttons & (WizardButton.Finish | WizardButton.DisabledFinish)) != 0;
            m_finishButton.Visible = finish;
            m_finishButton.Enabled = (buttons & WizardButton.Finish) != 0;
            m_nextButton.Visible = !finish;
            if (finish) AcceptButton = m_finishButton; else AcceptButton = m_nextButton;
        }

        public void SetFinishText(string text)
        {
            m_finishButton.Text = text;
        }

        /// <summary>Runs the current page's handler for the button; Back/Next move by one page unless the
        /// page names another page, Finish closes the wizard with OK when the page agrees.</summary>
        public void PressButton(WizardButton button)
        {
            List<GaldalinWizardPage> pages = PagesList;
            if (m_selectedIndex < 0 || m_selectedIndex >= pages.Count) return;
            GaldalinWizardPage page = pages[m_selectedIndex];
            if (button == WizardButton.Finish)
            {
                if (page.DoWizardFinish())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                return;
            }
            string target = button == WizardButton.Next ? page.DoWizardNext() : page.DoWizardBack();
            if (target == GaldalinWizardPage.NoPageChange) return;
            // NextPage and PreviousPage are both "": the button pressed tells which is meant.
            int index = target == "" ? m_selectedIndex + (button == WizardButton.Next ? 1 : -1)
                : pages.FindIndex(p => p.Name == target);
            if (index < 0 || index >= pages.Count) return;
            if (!page.DoKillActive()) return;
            ActivatePage(index);
        }

        private void ActivatePage(int index)
        {
            List<GaldalinWizardPage> pages = PagesList;
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].Visible = i == index;
            }
            m_selectedIndex = index;
            GaldalinWizardPage page = pages[index];
            page.Location = new Point(0, panel1TopBanner.Height);
            page.DoSetActive();
        }
    }
}
