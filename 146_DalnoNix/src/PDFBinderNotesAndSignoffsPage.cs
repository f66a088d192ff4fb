/*
 * A wizard page of report options for signoffs and notes, where four note-related checkboxes
 * depend on the notes checkbox. On load it moves every content control up by the gap between
 * label2 and the title, then fills all captions from the wizard's resource manager. Checking the
 * notes box enables the dependent boxes and checks the team notes box; unchecking it disables them
 * and clears team notes, open items and next period notes. The page sets the wizard banner text
 * when it becomes active.
 */
using Galdalin.Engagement.DataAccess;
using Galdalin.Wizard.Lib;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DalnoNix
{
    public partial class PDFBinderNotesAndSignoffsPage : GaldalinInteriorWizardPage
    {
        /// <summary>
        /// Null when the hosting wizard is not a PDFBinderPkgWizard, in which case the resource
        /// lookups in Load end in the catch and are only traced.
        /// </summary>
        public PDFBinderPkgWizard TheWizard { get { return this.Wizard as PDFBinderPkgWizard; } }


        // ***********************************************************************
        // CONSTRUCTORS
        // ***********************************************************************
        #region CONSTRUCTORS

        public PDFBinderNotesAndSignoffsPage()
        {
            // A failure in InitializeComponent is traced and swallowed, leaving a partly built
            // page.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        #endregion //Constructors



        // ***********************************************************************
        // EVENTS
        // ***********************************************************************
        #region EVENTS

        private void BinderNotesAndSignoffs_Load(object sender, EventArgs e)
        {
            try
            {
                int offset = 0;
                // For example, label2's designer Y of 66 with a title at Y 10 gives an offset of
                // 56, so label2 lands at 10 and nextPeriodNotes_checkBox moves from 220 to 164.
                offset = this.label2.Location.Y - this.m_titleLabel.Location.Y; //Difference between title and label2 ctrls
                this.m_headerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.m_headerPanel.Size = this.MinimumSize;

                // Every control shifts by the same amount, so the designer spacing, 21 pixels
                // between checkbox rows, is kept.
                this.label2.Location = new Point(this.label2.Location.X, this.label2.Location.Y - offset);
                this.signoff_checkBox.Location = new Point(this.signoff_checkBox.Location.X, this.signoff_checkBox.Location.Y - offset);
                this.notes_checkBox.Location = new Point(this.notes_checkBox.Location.X, this.notes_checkBox.Location.Y - offset);
                this.excludeCleared_checkBox.Location = new Point(this.excludeCleared_checkBox.Location.X, this.excludeCleared_checkBox.Location.Y - offset);
                this.label3.Location = new Point(this.label3.Location.X, this.label3.Location.Y - offset);
                this.teamNotes_checkBox.Location = new Point(this.teamNotes_checkBox.Location.X, this.teamNotes_checkBox.Location.Y - offset);
                this.openItems_checkBox.Location = new Point(this.openItems_checkBox.Location.X, this.openItems_checkBox.Location.Y - offset);
                this.nextPeriodNotes_checkBox.Location = new Point(this.nextPeriodNotes_checkBox.Location.X, this.nextPeriodNotes_checkBox.Location.Y - offset);

                // Captions are set after the move; with AutoSize on, each control then resizes to
                // its localized text in place.
                label2.Text = TheWizard.DataManager.ResManager.GetString("CTRL_LBL_IF_APPLICABLE");
                signoff_checkBox.Text = TheWizard.DataManager.ResManager.GetString("CTRL_CHECKBOX_SIGNOFFS_REPORT");
                notes_checkBox.Text = TheWizard.DataManager.ResManager.GetString("CTRL_CHECKBOX_NOTES_REPORT");
                excludeCleared_checkBox.Text = TheWizard.DataManager.ResManager.GetString("CTRL_CHECKBOX_EXCLUDE_CLEARED");
                label3.Text = TheWizard.DataManager.ResManager.GetString("CTRL_LBL_NOTES_TYPES_TO_INCLUDE");
                teamNotes_checkBox.Text = TheWizard.DataManager.ResManager.GetString("CTRL_CHECKBOX_TEAM_NOTES");
                openItems_checkBox.Text =  TheWizard.DataManager.ResManager.GetString("CTRL_CHECKBOX_OPEN_ITEMS");
                nextPeriodNotes_checkBox.Text = TheWizard.DataManager.ResManager.GetString("CTRL_CHECKBOX_NOTES_NEXT_PERIOD");
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Loads our custom controls with others on the page
        /// </summary>
        protected override bool OnSetActive()
        {
            // Unlike the index view page, no SetWizardButtons call is made here; only the banner
            // text changes.
            this.TheWizard.BannerText = this.TheWizard.DataManager.ResManager.GetString("STR_BANNER_TXT_BINDER_NOTES_AND_SIGNOFFS_PAGE");
            return base.OnSetActive();
        }

        /// <summary>
        /// This method gets called when the Back or Next button is pressed.
        /// You should incorporate all data collection and validation here.
        /// You should also restore the "m_titleLabel" Label to its original location.
        /// </summary>
        /// <returns>
        /// Return FALSE to remain on this page.
        /// Return TRUE to proceed to the next page.
        /// </returns>
        protected override bool OnKillActive()
        {
            return base.OnKillActive();
        }

        #endregion //Events


        // ***********************************************************************
        // METHODS
        // ***********************************************************************
        #region METHODS

    #endregion //Methods


        


        // ***********************************************************************
        // CONTROL EVENTS
        // ***********************************************************************
        #region CONTROL EVENTS

        private void NotesSummaryReport_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only notes_checkBox is wired to this handler in the designer, so sender is that
                // box; any other sender would make box null and the first Enabled assignment throw
                // into the catch.
                CheckBox box = sender as CheckBox;

                // The four dependent boxes start disabled in the designer and follow the notes
                // box's checked state from here on.
                this.excludeCleared_checkBox.Enabled = box.Checked;
                this.teamNotes_checkBox.Enabled = box.Checked;
                this.openItems_checkBox.Enabled = box.Checked;
                this.nextPeriodNotes_checkBox.Enabled = box.Checked;

                // Team notes mirrors the notes box in both directions, while open items and next
                // period notes are only ever cleared here, never set.
                this.teamNotes_checkBox.Checked = box.Checked;
                // excludeCleared_checkBox keeps its checked state when the notes box is cleared;
                // it is only disabled.
                if (box.Checked == false)
                {
                    this.openItems_checkBox.Checked = false;
                    this.nextPeriodNotes_checkBox.Checked = false;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }



        #endregion //Control Events

    }


}
