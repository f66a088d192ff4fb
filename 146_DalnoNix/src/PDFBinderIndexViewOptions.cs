/*
 * A wizard page that lets the user pick which binder index columns to include, using a checked
 * list whose items come from a range of the eBinderViewColumns enum. On load it fills captions and
 * images from the wizard's resource manager, seeds the profile combo with a single entry, moves
 * its controls up to close the gap below the title, and then builds the column list. Each column
 * becomes a CheckedItem stored both locally and in the wizard DataManager's
 * BinderIndexViewOptionsList. The ItemCheck handler keeps that shared list in step with the list
 * box by position. The select and deselect buttons work through SetItemChecked, so they update the
 * shared list through that same handler.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.DataAccess;
using Galdalin.Wizard.Lib;
using DalnoNix.Resources;
using SMS.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Security.Policy;
using System.Windows.Forms;
using WMToKCAPILib;

namespace DalnoNix
{
    public partial class PDFBinderIndexViewOptions : GaldalinInteriorWizardPage
    {
        /// <summary>
        /// Resolves to null when the hosting wizard is not a PDFBinderPkgWizard; every resource and
        /// data lookup below goes through it, so the handlers wrapped in try blocks would then only
        /// trace the resulting exception.
        /// </summary>
        public PDFBinderPkgWizard TheWizard { get { return this.Wizard as PDFBinderPkgWizard; } }

        /// <summary>
        /// Holds the same CheckedItem objects as BinderIndexViewOptionsList and is attached to
        /// checkedListBox1.Tag once the list is built.
        /// </summary>
        List<CheckedItem> binderColumnsList = new List<CheckedItem>();
        /// <summary>
        /// Data source of comboBox1; Load adds its only entry, a profile named with the
        /// STR_DATA_NONE resource string.
        /// </summary>
        List<SavedProfile> savedProfilesList = new List<SavedProfile>();

        // ***********************************************************************
        // CONSTRUCTORS
        // ***********************************************************************
        #region CONSTRUCTORS

        public PDFBinderIndexViewOptions()
        {
            // A failure here is traced and swallowed, so the page is still constructed with
            // whatever controls were created before the exception.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion //Constructors




        // ***********************************************************************
        // EVENTS
        // ***********************************************************************
        #region EVENTS

        private void BinderIndexView_Load(object sender, EventArgs e)
        {
            try
            {

                int offset = 0;
                // The gap between label2 and the title becomes the amount every content control is
                // moved up; for example, label2 at its designer Y of 62 and a title at Y 10 give
                // an offset of 52, moving checkedListBox1 from 100 to 48.
                offset = this.label2.Location.Y - this.m_titleLabel.Location.Y; //Difference between title and select Profile ctrls
                this.m_headerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.m_headerPanel.Size = this.MinimumSize;

                // Texts are set before the controls move so that the help picture's X, taken below
                // from label2's auto-sized width, matches the localized caption.
                label2.Text = TheWizard.DataManager.ResManager.GetString("CTRL_LBL_SELECT_PROFILE");
                label3.Text = TheWizard.DataManager.ResManager.GetString("CTRL_LBL_SELECT_COLUMNS");
                selectAll_button.Image = Resources.ResourceFile1.select_all_16;
                selectAll_button.ImageAlign = ContentAlignment.BottomLeft;
                selectAll_button.TextImageRelation = TextImageRelation.ImageBeforeText;
                selectAll_button.Text = TheWizard.DataManager.ResManager.GetString("CTRL_CHECKBOX_SELECT_ALL");
                deselectAll_button.Image = Resources.ResourceFile1.deselect_all_16;
                deselectAll_button.ImageAlign = ContentAlignment.BottomLeft;
                deselectAll_button.TextImageRelation = TextImageRelation.ImageBeforeText;
                deselectAll_button.Text = TheWizard.DataManager.ResManager.GetString("CTRL_CHECKBOX_DESELECT_ALL");

                SavedProfile	saveProf = new SavedProfile();
                saveProf.Name = TheWizard.DataManager.ResManager.GetString("STR_DATA_NONE");
                this.savedProfilesList.Add(saveProf);
                // Binding happens after the entry is added; DisplayMember shows Name while
                // FullName serves as the selected value.
                this.comboBox1.DataSource = this.savedProfilesList;
                this.comboBox1.ValueMember = "FullName";
                this.comboBox1.DisplayMember = "Name";

                // Subtracting the offset puts label2 at the title's Y, and every other control
                // keeps its designer spacing relative to it.
                label2.Location = new Point(this.label2.Location.X, this.label2.Location.Y - offset);
                this.comboBox1.Location = new Point(this.comboBox1.Location.X, this.comboBox1.Location.Y - offset);
                label3.Location = new Point(this.label3.Location.X, this.label3.Location.Y - offset);
                selectAll_button.Location = new Point(this.selectAll_button.Location.X, this.selectAll_button.Location.Y - offset);
                deselectAll_button.Location = new Point(this.deselectAll_button.Location.X, this.deselectAll_button.Location.Y - offset);
                checkedListBox1.Location = new Point(this.checkedListBox1.Location.X, this.checkedListBox1.Location.Y - offset);
                // Placed two pixels right of label2's localized width, with its Y shifted by the
                // same offset as the rest.
                bubbleHelp_pictureBox.Location = new Point(this.label2.Location.X + this.label2.Width +2, this.bubbleHelp_pictureBox.Location.Y - offset);
                bubbleHelp_pictureBox.Image = Resources.ResourceFile1.bubble_help;

                // Runs before the column list is built, so an exception from either binder
                // property read lands in the catch below and leaves the checked list empty.
                this.TestMeMethod();
                
                LoadCheckedListCtrlItems();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }


        /// <summary>
        /// Loads our custom controls with others on the page
        /// </summary>
        protected override bool OnSetActive()
        {
            this.TheWizard.BannerText = this.TheWizard.DataManager.ResManager.GetString("STR_BANNER_TXT_BINDER_INDEX_PAGE");  
            // Passes only WizardButton.Next to SetWizardButtons before handing over to the base
            // page.
            this.Wizard.SetWizardButtons(WizardButton.Next);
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
            // Nothing needs collecting here because each check change is already written to
            // BinderIndexViewOptionsList as it happens.
            return base.OnKillActive();
        }

        #endregion //Events


        // ***********************************************************************
        // METHODS
        // ***********************************************************************
        #region METHODS

        private void LoadCheckedListCtrlItems()
        {
            try
            {
                // The bounds are inclusive and x++ steps through every integer between them, so
                // each value is expected to be a named member; a gap would make GetName return
                // null and the Substring call throw, leaving a partial list.
                for (eBinderViewColumns x = eBinderViewColumns.eCTRL_CHECKED_LIST_ITEM_LOCKED; x <= eBinderViewColumns.eCTRL_CHECKED_LIST_GENERAL_INFORMATION; x++)
                {
                    CheckedItem check = new CheckedItem();
                    check.EnumObject = x;
                    // Dropping the first character turns a member name such as
                    // eCTRL_CHECKED_LIST_ITEM_LOCKED into the resource key
                    // CTRL_CHECKED_LIST_ITEM_LOCKED.
                    string s = Enum.GetName(typeof(eBinderViewColumns), x).Substring(1);
                    check.Name = TheWizard.DataManager.ResManager.GetString(s);
                    check.ItemChecked = false;
                    binderColumnsList.Add(check);
                    // Items are appended to the shared list in the same order as to the list box,
                    // which lets the ItemCheck handler find them by e.Index; this holds only while
                    // the shared list receives no other entries ahead of these.
                    TheWizard.DataManager.BinderIndexViewOptionsList.Add(check);
                    // Every item starts unchecked in both the list box and its CheckedItem.
                    this.checkedListBox1.Items.Add(check.Name, check.ItemChecked);
                }
                checkedListBox1.Tag = binderColumnsList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reads the binderID and binderName general properties of the wizard's binder without
        /// keeping the results.
        /// </summary>
        private void TestMeMethod()
        {
            TheWizard.DataManager.Binder.GetGeneralProp("binderID");
            TheWizard.DataManager.Binder.GetGeneralProp("binderName");
        }
        #endregion //Methods




        // ***********************************************************************
        // CONTROL EVENTS
        // ***********************************************************************
        #region CONTROL EVENTS

        private void SelectAll_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Each SetItemChecked call raises ItemCheck, so checking every row here also sets
                // ItemChecked on each matching CheckedItem; with no items the loop does nothing.
                for (Int32 index = 0; index <= checkedListBox1.Items.Count - 1; index++)
                {
                    this.checkedListBox1.SetItemChecked((int)index, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void DeselectAll_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Each row's ItemCheck event clears the matching CheckedItem in the shared list.
                for (Int32 index = 0; index <= checkedListBox1.Items.Count - 1; index++)
                {
                    this.checkedListBox1.SetItemChecked((int)index, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }


        }

        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the list box applies the change, so the new state must come
            // from e.NewValue rather than from the control; CheckState.Indeterminate maps to
            // false.
            TheWizard.DataManager.BinderIndexViewOptionsList[e.Index].ItemChecked = (e.NewValue == CheckState.Checked ? true : false);
        }
        #endregion //Control Events

    }

}
