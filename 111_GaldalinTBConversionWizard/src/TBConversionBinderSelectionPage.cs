/*
 * Lets the user filter binders by status, date range, type, lead partner, central file room,
 * client group and client, then lists the matching binders in a grid. Each filter control's change
 * handler writes either a value or null into the wizard's ConvertManager.ParameterListDictionary,
 * and the list button passes those parameters to LoadFilteredBinders. The Load handler must run
 * first: it sets the wizard reference, registers the parameter keys and puts the lookup editor in
 * place of the client combo. OnSetActive calls LoadControls, which refills the combos from
 * ConvertManager.DataSetDictionary and clears earlier results whenever the kind of file room or
 * its guid has changed. OnKillActive copies the chosen filters' display text into
 * SummaryValuesDictionary, and the page enables Next when SelectedTBs is not empty.
 */
namespace Galdalin.TB.Conversion.Wizard
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TB.Conversion.Wizard.Properties;

    using DevExpress.XtraEditors;

    using Galdalin.Wizard.Lib;

    public class TBConversionBinderSelectionPage : GaldalinInteriorWizardPage
    {
        #region Variables

        /// <summary>
        /// Set from Parent in the Load handler and null before that; every handler that reaches
        /// ConvertManager depends on it.
        /// </summary>
        private TBConversionWizard      wizard;
        /// <summary>
        /// Becomes true after the first full or partial load in LoadControls, and is part of the
        /// test that decides whether a reload is needed.
        /// </summary>
        private bool                    bControlsPopulated;
        /// <summary>
        /// Starts true and is cleared the first time a binder list comes back with rows.
        /// </summary>
        private bool                    bFirstGridLoad;

        /// <summary>
        /// Maps each date range display text to a grid column name. PopulateCombo stores it in
        /// comboBox_DateRange.Tag, and the date range handler looks up the selected text in it.
        /// </summary>
        private GaldalinDictionary           dateRangeDictionary;

        /// <summary>
        /// The file room kind as of the last LoadControls call; it is compared with
        /// ConvertManager.LocalFileRoom to detect a switch.
        /// </summary>
        private bool                    bLocalFileRoom;
        /// <summary>
        /// The local and central file room guids, in string form, as of the last time results were
        /// cleared; a difference from ConvertManager triggers ClearAll.
        /// </summary>
        private string                  sLastLFRGuid;
        private string                  sLastCFRGuid;

        /// <summary>
        /// Backing field for ResultDataGrid: null from Load onward, and set to the grid by
        /// OnWizardFinish.
        /// </summary>
        private DataGridView resultDataGrid;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Labels

        private Label labelPageDescription;
        private Label label1;
        private ComboBox comboBox_Status;
        private Label label2;
        private Label label4;
        private DateTimePicker dateTimePicker_End;
        private ComboBox comboBox_DateRange;
        private Label label3;
        private DateTimePicker dateTimePicker_Start;
        private Label label5;
        private ComboBox comboBox_Type;
        private Label label6;
        private ComboBox comboBox_LeadPartner;
        private Label label7;
        private ComboBox comboBox_FileRoom;
        private Label label8;
        private ComboBox comboBox_ClientGroup;
        private Label label9;
        /// <summary>
        /// Hidden in the Load handler; lookUpEdit_Client takes its place and size and supplies the
        /// client filter.
        /// </summary>
        private ComboBox comboBox_Client;
        private Label label10;
        private LinkLabel linkLabel1;
        private Button buttonDisplayListOfBinders;
        private DataGridView dataGridView1;
        /// <summary>
        /// Refilled through a ref argument by LoadFilteredBinders; the grid is bound to its first
        /// table after a load that returns rows.
        /// </summary>
        private DataSet dataSetBinders;
        private LookUpEdit lookUpEdit_Client;
        private DataGridViewTextBoxColumn File_Room;
        private DataGridViewTextBoxColumn Binder_Name;
        private DataGridViewTextBoxColumn Binder_ID;
        private DataGridViewTextBoxColumn Client_Name;
        private DataGridViewTextBoxColumn Client_ID;
        private DataGridViewTextBoxColumn Binder_Status;
        private DataGridViewTextBoxColumn Binder_Type;
        private DataGridViewTextBoxColumn Lead_Partner;
        /// <summary>
        /// The DataPropertyName values of the five date columns are the same strings that
        /// dateRangeDictionary maps the date range choices to.
        /// </summary>
        private DataGridViewTextBoxColumn yedate;
        private DataGridViewTextBoxColumn enddate;
        private DataGridViewTextBoxColumn dtdeliv;
        private DataGridViewTextBoxColumn DCD;
        private DataGridViewTextBoxColumn RetentionPeriodEndDate;
        private DataGridViewTextBoxColumn bid;
        private DataGridViewTextBoxColumn lfrguid;
        private DataGridViewTextBoxColumn clnt;
        private DataGridViewTextBoxColumn cfrid;
        private DataGridViewTextBoxColumn leadpartner;
        private DataGridViewTextBoxColumn dbflagex;
        private DataGridViewTextBoxColumn Has_TBs;
        private DataGridViewTextBoxColumn lfrsharepath;
        private Label label11;        

        #endregion
     
        /// <summary>
        /// Sets the state that the Load handler and LoadControls compare against. An exception from
        /// InitializeComponent is traced and not rethrown, so the page may exist with controls only
        /// partly built.
        /// </summary>
        public TBConversionBinderSelectionPage()
        {
            this.bFirstGridLoad = true;
            this.dateRangeDictionary = new GaldalinDictionary();
            this.sLastLFRGuid = "";
            this.sLastCFRGuid = "";

            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the ResultDataGrid property.
        /// The DataGridView with all trial balances selected.
        /// </summary>
        public DataGridView ResultDataGrid
        {
            get
            {
                return this.resultDataGrid;
            }
            // Written as null by the Load handler and as dataGridView1 by OnWizardFinish.
            set
            {
                this.resultDataGrid = value;
            }
        }

        #endregion
   
        #region Event Handlers

        private void TBConversionBinderSelectionPage_Load(object sender, System.EventArgs e)
        {
            this.labelPageDescription.Text = Resources.STR_BINDER_SELECT_PAGE_DESCRIPTION;
            this.label1.Text = Resources.STR_BINDER_SELECT_PAGE_STATUS;
            this.label2.Text = Resources.STR_BINDER_SELECT_PAGE_DATE_RANGE;
            this.label3.Text = Resources.STR_BINDER_SELECT_PAGE_START_DATE;
            this.label4.Text = Resources.STR_BINDER_SELECT_PAGE_END_DATE;
            this.label5.Text = Resources.STR_BINDER_SELECT_PAGE_TYPE;
            this.label6.Text = Resources.STR_BINDER_SELECT_PAGE_LEAD_PARTNER;
            this.label7.Text = Resources.STR_BINDER_SELECT_PAGE_FILE_ROOM;
            this.label8.Text = Resources.STR_BINDER_SELECT_PAGE_CLIENT_GROUP;
            this.label9.Text = Resources.STR_BINDER_SELECT_PAGE_CLIENT;
            // The resource is a format string with one placeholder. It starts at 0 here, and the
            // button's finally block refreshes it with SelectedTBs.Count.
            string s = Resources.STR_BINDER_SELECT_PAGE_SELECTED_BINDERS;
            this.label10.Text = string.Format(s, 0);
            this.linkLabel1.Text = Resources.STR_BINDER_SELECT_PAGE_VIEW_TIME;
            this.label11.Text = Resources.STR_BINDER_SELECT_PAGE_CFR_REQUIRED;

            this.buttonDisplayListOfBinders.Text = Resources.STR_BINDER_SELECT_PAGE_DISPLAY_LIST_BTN;              

            // Both pickers start blank, using the single-space custom format, and stay that way
            // until a date range is chosen.
            this.SetDateTimeCtrlFormat(ref this.dateTimePicker_Start, true);
            this.SetDateTimeCtrlFormat(ref this.dateTimePicker_End, true);

            // If the parent is not a TBConversionWizard, wizard becomes null and the registrations
            // below throw.
            this.wizard = this.Parent as TBConversionWizard;

            this.ResultDataGrid = null;

            // The keys match the designer's comboBox_DateRange items exactly, so
            // SelectedItem.ToString() finds the column name. For example, "Due date" gives
            // "dtdeliv". The empty key matches the first item, which means no range.
            this.dateRangeDictionary.Add("", "");
            this.dateRangeDictionary.Add("Year end", "yedate");
            this.dateRangeDictionary.Add("Period end", "enddate");
            this.dateRangeDictionary.Add("Document completion date", "DCD");
            this.dateRangeDictionary.Add("Retention period date", "RetentionPeriodEndDate");
            this.dateRangeDictionary.Add("Due date", "dtdeliv");
            
            // Registers every filter key with a null value, so the handlers can later assign
            // through the indexer. @i_LfrGuid is not among them; it is first assigned in the list
            // button handler.
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_DateRange", null);
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_Status", null);
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_Type", null);
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_LeadPartner", null);
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_CfrGuid", null);
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_ClientGroup", null);
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_Client", null);
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_StartDate", null);
            this.wizard.ConvertManager.ParameterListDictionary.Add("@i_EndDate", null);

            // The lookup editor takes the hidden combo's position and size, so it appears in the
            // combo's place.
            this.comboBox_Client.Visible = false;
            this.lookUpEdit_Client.Location = this.comboBox_Client.Location;
            this.lookUpEdit_Client.Size = this.comboBox_Client.Size;
            // Each assignment can raise EditValueChanged. The handler maps an empty value, or one
            // whose text contains "DevExpress", to a null client filter.
            this.lookUpEdit_Client.EditValue = new BaseEdit();
            this.lookUpEdit_Client.EditValue = string.Empty;

            this.BuildGridView();
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// A SelectedIndex above 0 means a real column was chosen. Index 0 is the empty item, and
        /// -1 means nothing is selected; both go to the else branch.
        /// </summary>
        private void comboDateRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo.SelectedIndex > 0)
            {
                this.dateTimePicker_Start.Enabled = true;
                this.dateTimePicker_End.Enabled = true;
                // Switching to the short format moves a picker still at MinDate to today.
                this.SetDateTimeCtrlFormat(ref this.dateTimePicker_Start, false);
                this.SetDateTimeCtrlFormat(ref this.dateTimePicker_End, false);
                // Keeps the end after the start when both were just set to today, for example
                // 00:00 and 01:00. Each further non-empty selection adds another hour to the end
                // value.
                this.dateTimePicker_End.Value = this.dateTimePicker_End.Value.AddHours(1);
                // Depends on PopulateCombo having put dateRangeDictionary into the combo's Tag;
                // before that, the Tag is null and this lookup throws.
                this.wizard.ConvertManager.ParameterListDictionary["@i_DateRange"] = 
                    (this.comboBox_DateRange.Tag as GaldalinDictionary)[combo.SelectedItem.ToString()];
            }
            else
            {
                // Blanks and disables both pickers and removes the date filter, so the list button
                // later sends no start or end date.
                this.SetDateTimeCtrlFormat(ref this.dateTimePicker_Start, true);
                this.SetDateTimeCtrlFormat(ref this.dateTimePicker_End, true);
                this.dateTimePicker_Start.Enabled = false;
                this.dateTimePicker_End.Enabled = false;
                this.wizard.ConvertManager.ParameterListDictionary["@i_DateRange"] = null;
            }
        }

        private void comboStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 0 is the first row of the bound table and is treated as no filter. The
                // status value goes in unquoted, unlike the string filters below.
                if ((sender as ComboBox).SelectedIndex > 0)
                {
                    this.wizard.ConvertManager.ParameterListDictionary["@i_Status"] = (sender as ComboBox).SelectedValue;
                }
                else
                {
                    this.wizard.ConvertManager.ParameterListDictionary["@i_Status"] = null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }            
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Like status, the type value is stored unquoted as SelectedValue, and index 0
                // means no filter.
                if ((sender as ComboBox).SelectedIndex > 0)
                {
                    this.wizard.ConvertManager.ParameterListDictionary["@i_Type"] = (sender as ComboBox).SelectedValue;
                }
                else
                {
                    this.wizard.ConvertManager.ParameterListDictionary["@i_Type"] = null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void comboLeadPartner_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender as ComboBox).SelectedIndex > 0)
                {
                    // Wraps the value in single quotes, so a lead partner value ABC is stored as
                    // 'ABC'.
                    string s = string.Format("'{0}'", (sender as ComboBox).SelectedValue.ToString());
                    this.wizard.ConvertManager.ParameterListDictionary["@i_LeadPartner"] = s;
                }
                else
                {
                    this.wizard.ConvertManager.ParameterListDictionary["@i_LeadPartner"] = null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void ComboFileRoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With a local file room the combo is disabled by LoadControls and this handler
                // makes no changes.
                if (!this.wizard.ConvertManager.LocalFileRoom)
                {
                    if ((sender as ComboBox).SelectedIndex > 0)
                    {
                        string guid = (sender as ComboBox).SelectedValue.ToString();
                        // The quoted parameter is written before the Guid is parsed. If the text
                        // is not a valid guid, the constructor throws, the exception is traced,
                        // and CFRGuid and the button stay as they were.
                        this.wizard.ConvertManager.ParameterListDictionary["@i_CfrGuid"] = string.Format("'{0}'", guid);
                        this.wizard.ConvertManager.CFRGuid = new System.Guid(guid);
                        this.buttonDisplayListOfBinders.Enabled = true;
                        // Because CFRGuid now differs from sLastCFRGuid, LoadControls with true
                        // keeps the loaded combos, refilters the client and lead partner lists to
                        // this room, and clears earlier results.
                        this.LoadControls(true);                            
                    }
                    else
                    {
                        // Going back to the first item removes the room filter, disables listing,
                        // and refilters the lists against Guid.Empty.
                        this.wizard.ConvertManager.ParameterListDictionary["@i_CfrGuid"] = null;
                        this.buttonDisplayListOfBinders.Enabled = false;
                        this.wizard.ConvertManager.CFRGuid = System.Guid.Empty;
                        this.LoadControls(true);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void comboClientGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender as ComboBox).SelectedIndex > 0)
                {
                    // Quoted the same way as the lead partner value.
                    string value = string.Format("'{0}'", (sender as ComboBox).SelectedValue.ToString());
                    this.wizard.ConvertManager.ParameterListDictionary["@i_ClientGroup"] = value;
                }
                else
                {
                    this.wizard.ConvertManager.ParameterListDictionary["@i_ClientGroup"] = null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void comboClient_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void LookUpEdit_EditValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                // A null EditValue throws on ToString; the exception is traced and the client
                // parameter keeps its previous value.
                if (this.lookUpEdit_Client.EditValue.ToString() != string.Empty && 
                    !this.lookUpEdit_Client.EditValue.ToString().Contains("DevExpress"))
                {
                    // Parsing and reformatting normalizes the text. For example, an upper-case
                    // guid is stored lower-case with hyphens, wrapped in single quotes. Text that
                    // is not a guid throws FormatException, which is traced.
                    System.Guid guid = new System.Guid(this.lookUpEdit_Client.EditValue.ToString());
                    string value = string.Format("'{0}'", guid.ToString());
                    this.wizard.ConvertManager.ParameterListDictionary["@i_Client"] = value;
                }
                else
                {
                    this.wizard.ConvertManager.ParameterListDictionary["@i_Client"] = null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void linkLabel_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string sDayEstimate = string.Empty;
            string sCaption = string.Empty;
            try
            {
                sDayEstimate = "Estimated conversion time per trial balance: 7 seconds";

                // Joins the estimate line and the platform line with a single line break, and puts
                // a blank line before the note. Only the caption comes from Resources.
                string sNote = string.Format("{0}\r\n{1}\r\n\r\n{2}", sDayEstimate,
                    "Platform: Pentium 4, 3.4 GHz, 2 GB of RAM",

                    "Note: Conversion times will vary depending on hardware specifications, trial balance database sizes and other active applications.");

                sCaption = Resources.STR_CAPTION;
                MessageBox.Show(sNote, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void buttonDisplayListOfBinders_Click(object sender, EventArgs e)
        {
            try
            {
                string sCaption = Resources.STR_CAPTION;
                string sMessage = Resources.STR_WRN_WILL_TAKE_WHILE_TO_BUILD_BINDERS_LIST;

                // Both date checks apply only when a date range is chosen. If the start is later
                // than the end, the start is moved to one hour before the end and the list is not
                // built. For example, a start of 3/10 and an end of 3/5 01:00 give a start of 3/5
                // 00:00.
                if (!IsDateTimeCtrlBlank(this.dateTimePicker_End) && this.dateTimePicker_Start.Value > this.dateTimePicker_End.Value &&
                    this.comboBox_DateRange.SelectedIndex > 0)
                {
                    MessageBox.Show(Resources.STR_ERR_BSP_BEGINDATE_GREATER_THAN_ENDDATE,
                        sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.dateTimePicker_Start.Value = this.dateTimePicker_End.Value.AddHours(-1);
                    this.dateTimePicker_Start.Focus();
                    return;
                }

                // This is the same comparison reversed, so it is reached only when the end picker
                // is blank and the start picker is not. In that case the end is moved to one hour
                // after the start.
                if (!IsDateTimeCtrlBlank(this.dateTimePicker_Start) && this.dateTimePicker_End.Value < this.dateTimePicker_Start.Value &&
                    this.comboBox_DateRange.SelectedIndex > 0)
                {
                    MessageBox.Show(Resources.STR_ERR_BSP_ENDDATE_LESS_THAN_BEGINDATE,
                        sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.dateTimePicker_End.Value = this.dateTimePicker_Start.Value.AddHours(1);
                    this.dateTimePicker_End.Focus();
                    return;
                }

                // Answering No skips the load, but the finally block still refreshes the count
                // label and the wizard buttons.
                if (MessageBox.Show(sMessage, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    if (this.comboBox_DateRange.SelectedIndex > 0)
                    {
                        // Dates are sent as quoted literals that cover whole days. For example, a
                        // start of 3/1/2024 and an end of 3/31/2024 give '20240301 00:00' and
                        // '20240331 23:59'. The yyyyMMdd form does not depend on the culture.
                        string s = string.Format("'{0} 00:00'", this.dateTimePicker_Start.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                        this.wizard.ConvertManager.ParameterListDictionary["@i_StartDate"] = s;
                        s = string.Format("'{0} 23:59'", this.dateTimePicker_End.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                        this.wizard.ConvertManager.ParameterListDictionary["@i_EndDate"] = s;
                    }
                    else
                    {
                        // Without a range, both dates are cleared so that earlier values are not
                        // sent.
                        this.wizard.ConvertManager.ParameterListDictionary["@i_StartDate"] = null;
                        this.wizard.ConvertManager.ParameterListDictionary["@i_EndDate"] = null;
                    }
                    
                    // the lfrguid is null for a central file room, else the quoted local file room guid
                    this.wizard.ConvertManager.ParameterListDictionary["@i_LfrGuid"] = this.wizard.ConvertManager.LFRGuid.Equals(System.Guid.Empty) ? null : 
                        string.Format("'{0}'", this.wizard.ConvertManager.LFRGuid.ToString());
                  
                    // The grid is unbound first and rebound to the first table only when rows come
                    // back, so a load that returns nothing leaves the grid empty.
                    this.dataGridView1.DataMember = string.Empty;
                    if (this.wizard.ConvertManager.LoadFilteredBinders(ref this.dataSetBinders) > 0)
                    {
                        // The finally block calls ResumeLayout on every exit path, including the
                        // early returns and the No answer.
                        this.dataGridView1.SuspendLayout();

                        if (this.bFirstGridLoad)
                        {
                            this.bFirstGridLoad = false;
                        }
                        
                        this.dataGridView1.DataMember = this.dataSetBinders.Tables[0].TableName;

                        // The File_Room column is hidden again after each rebind.
                        this.dataGridView1.Columns["File_Room"].Visible = false;

                        // Clearing the current cell first lets the loop hide rows; DataGridView
                        // refuses to hide the row that holds the current cell.
                        this.dataGridView1.CurrentCell = null;

                        // Hides each row whose table column 19 is not 1. This relies on grid row i
                        // being table row i, as it is right after binding. A value that is not a
                        // boxed int makes the cast throw, and rows not yet visited keep their
                        // visibility.
                        for (int i = this.dataGridView1.Rows.Count - 1; i >= 0; i--)
                        {
                            object item = this.dataSetBinders.Tables[0].Rows[i][19];
                            this.dataGridView1.Rows[i].Visible = (int)item == 1;
                        }                           
                    }
                    else
                    {
                        // Zero rows leaves the grid unbound and shows the no-match message.
                        sMessage = Resources.STR_WRN_BSP_NO_BINDERS_MEET_CRITERIA;
                        MessageBox.Show(sMessage, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                // Runs after both success and exception, so the layout is resumed and the label,
                // buttons and cursor are always brought back in step with SelectedTBs.
                this.dataGridView1.ResumeLayout(true); 
                
                string s = Resources.STR_BINDER_SELECT_PAGE_SELECTED_BINDERS;
                this.label10.Text = string.Format(s, this.wizard.ConvertManager.SelectedTBs.Count);
                
                // This page enables Next only when trial balances are already selected; otherwise
                // only Back is allowed.
                if (this.wizard.ConvertManager.SelectedTBs.Count > 0)
                {
                    this.wizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Back | SMS.Windows.Forms.WizardButton.Next);
                }
                else
                {
                    this.wizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Back);
                }

                this.Cursor = Cursors.Default;
            }
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Any change to the value turns the picker's blank display into the short date format.
        /// </summary>
        private void DateRangeStart_OnValueChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = (sender as DateTimePicker);
            this.SetDateTimeCtrlFormat(ref dtp, false);
        }

        private void DateRangeEnd_OnValueChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = (sender as DateTimePicker);
            this.SetDateTimeCtrlFormat(ref dtp, false);
        }
       
        #endregion                
           
        /// <summary>
        /// Is the DateTimePicker control blank?
        /// </summary>
        /// <param name="picker"></param>
        /// <returns></returns>
        protected bool IsDateTimeCtrlBlank(DateTimePicker picker)
        {
            // Blank means the custom single-space format set by SetDateTimeCtrlFormat with true.
            // CustomFormat is only read when Format is Custom. If it is null there, the exception
            // is traced and the method returns false.
            bool bIsBlank = false;
            try
            {
                if (picker.Format == DateTimePickerFormat.Custom && picker.CustomFormat.CompareTo(" ") == 0)
                {
                    bIsBlank = true;
                }                    
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return bIsBlank;
        }
        
        /// <summary>
        /// Set the format of a DateTimePicker.
        /// </summary>
        /// <param name="picker"></param>
        /// <param name="bBlank"></param>
        protected void SetDateTimeCtrlFormat(ref DateTimePicker picker, bool bBlank)
        {
            try
            {
                // Blank is shown as the value MinDate with a one-space custom format. Non-blank
                // keeps the current value, unless it is still MinDate.
                if (bBlank)
                {                       
                    // Setting Value raises ValueChanged when the value changes. The pickers'
                    // handlers call back in with false, which moves MinDate to today. The
                    // single-space format is applied after that inner call returns, so the picker
                    // still reads as blank.
                    picker.Value = picker.MinDate;
                    picker.CustomFormat = " ";
                    picker.Format = DateTimePickerFormat.Custom;
                }
                else
                {
                    // A picker leaving the blank state starts at today rather than the minimum
                    // date.
                    if (picker.Value == picker.MinDate)
                    {
                        picker.Value = DateTime.Today;
                    }
                    picker.CustomFormat = string.Empty;
                    picker.Format = DateTimePickerFormat.Short;
                }                    
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void BuildGridView()
        {
            // Only starts and disposes a FunctionTimer, around an empty block.
            using (new FunctionTimer())
            {
            }
        }

        /// <summary>
        /// Populate a combobox control with the corresponding datatable.
        /// </summary>
        /// <param name="combo"></param>
        private void PopulateCombo(ComboBox combo)
        {
            using (new FunctionTimer())
            {
                try
                {
                    DataSet ds = null;
                    if (combo != null)
                    {
                        // DataSetDictionary is keyed by control Name. A missing entry, or one that
                        // is not a DataSet, leaves the data source unchanged, but the member names
                        // below are still set.
                        ds = this.wizard.ConvertManager.DataSetDictionary[combo.Name] as DataSet;
                        if (ds != null)
                        {
                            // Binding can raise SelectedIndexChanged. Index 0 makes the filter
                            // handlers store null.
                            combo.DataSource = ds.Tables[0];
                        }

                        // Maps each combo to the display and value column names of its table. The
                        // date range combo keeps the designer's fixed items and only gets the
                        // lookup dictionary in its Tag.
                        switch (combo.Name)
                        {
                            case "comboBox_Status":
                                combo.DisplayMember = "Name";
                                combo.ValueMember = "StatusID";
                                break;

                            case "comboBox_Type":
                                combo.DisplayMember = "description";
                                combo.ValueMember = "BinderTypeid";
                                break;

                            case "comboBox_LeadPartner":
                                combo.DisplayMember = "fullname";
                                combo.ValueMember = "leadpartner";
                                break;

                            case "comboBox_FileRoom":
                                combo.DisplayMember = "cfrname";
                                combo.ValueMember = "cfrguid";
                                break;

                            case "comboBox_ClientGroup":
                                combo.DisplayMember = "Name";
                                combo.ValueMember = "ClientGroupGuid";
                                break;

                            case "comboBox_DateRange":
                                combo.Tag = this.dateRangeDictionary;
                                break;
                        }
                        // A null combo skips this return and falls through to configure the client
                        // lookup editor.
                        return;
                    }

                    // If there is no DataSet for the lookup, ds is null and reading Tables throws;
                    // the exception is traced and the editor keeps its old source.
                    ds = this.wizard.ConvertManager.DataSetDictionary[lookUpEdit_Client.Name] as DataSet;
                    this.lookUpEdit_Client.Properties.DisplayMember = "name";
                    this.lookUpEdit_Client.Properties.ValueMember = "clientguid";

                    this.lookUpEdit_Client.Properties.DataSource = ds.Tables[0];
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Load the controls
        /// </summary>
        /// <returns></returns>
        protected bool LoadControls(bool specific)
        {
            /* The controls are only loaded the first time, or when the kind of file room or
            * its guid has changed since the last load.  A central file room picked on this page
            * keeps the loaded combos and only refilters the client and lead partner lists.
            */

            bool bUnchanged = this.bControlsPopulated && this.bLocalFileRoom == this.wizard.ConvertManager.LocalFileRoom &&
                (this.bLocalFileRoom ? this.sLastLFRGuid == this.wizard.ConvertManager.LFRGuid.ToString() :
                this.sLastCFRGuid == this.wizard.ConvertManager.CFRGuid.ToString());

            // On the first call bControlsPopulated is false, so this branch always runs once.
            if (!bUnchanged)
            {
                // As an example, picking a new room in the file room combo calls this with true,
                // while both before and now are central rooms with different guids. Only that case
                // skips the full reload; the refiltering below still runs.
                if (!(specific == true && !this.bLocalFileRoom &&
                    this.bLocalFileRoom == this.wizard.ConvertManager.LocalFileRoom &&
                    this.sLastCFRGuid != this.wizard.ConvertManager.CFRGuid.ToString()))
                {
                    // Populate the controls;
                    this.wizard.ConvertManager.LoadDataForControls();
                    // LoadDataForControls has to fill DataSetDictionary before PopulateCombo reads
                    // it.
                    PopulateCombo(this.comboBox_Status);
                    PopulateCombo(this.comboBox_DateRange);
                    PopulateCombo(this.comboBox_Type);
                    PopulateCombo(this.comboBox_LeadPartner);
                    PopulateCombo(this.comboBox_FileRoom);
                    PopulateCombo(this.comboBox_ClientGroup);
                    PopulateCombo(null); // datagrid client look up combo
                    PopulateCombo(this.comboBox_DateRange);
                }
                
                // Rebuilds the lookup's clients table from the full table. It keeps rows whose
                // clientguid is Guid.Empty or whose lfrguid matches the current room guid; the
                // lfrguid column is matched for central rooms too.
                if (this.wizard.ConvertManager.DataSetDictionary["lookUpEdit_Client"] != null)
                {
                    System.Data.DataSet dsLeadPartner = this.wizard.ConvertManager.DataSetDictionary["lookUpEdit_Client"] as System.Data.DataSet;

                    // the full list of clients
                    System.Data.DataSet dsfullLeadPartners = this.wizard.ConvertManager.DataSetDictionary["lookUpEdit_Client_full"] as System.Data.DataSet;

                    // clear the clients
                    string filter = "clientguid = '{0}' or lfrguid = '{1}'";
                    string returnGuid = Guid.Empty.ToString();
                    string guid = (!this.wizard.ConvertManager.LocalFileRoom ? this.wizard.ConvertManager.CFRGuid.ToString() :
                        this.wizard.ConvertManager.LFRGuid.ToString());
                    filter = string.Format(filter, returnGuid, guid);
                    dsLeadPartner.Tables[0].Clear();

                    // get the ones we want and replace them in the dataset
                    System.Data.DataRow[] rows = dsfullLeadPartners.Tables[0].Select(filter);                    
                    for (int i = 0; i < rows.GetLength(0); i++)
                    {
                        // The values are copied into new rows, because a DataRow can belong to
                        // only one DataTable; both tables need the same column layout.
                        dsLeadPartner.Tables[0].Rows.Add(rows[i].ItemArray);
                    }
                    this.lookUpEdit_Client.Refresh();
                }
                // The same rebuild is done for the lead partner combo, this time matching the
                // leadpartner column against Guid.Empty.
                if (this.wizard.ConvertManager.DataSetDictionary["comboBox_LeadPartner"] != null)
                {
                    System.Data.DataSet dsLeadPartner = this.wizard.ConvertManager.DataSetDictionary["comboBox_LeadPartner"] as System.Data.DataSet;

                    // the full list of lead partners
                    System.Data.DataSet dsfullLeadPartners = this.wizard.ConvertManager.DataSetDictionary["comboBox_LeadPartner_full"] as System.Data.DataSet;

                    // clear the lead partners
                    string filter = "leadpartner = '{0}' or lfrguid = '{1}'";
                    string returnGuid = Guid.Empty.ToString();
                    string guid = (!this.wizard.ConvertManager.LocalFileRoom ? this.wizard.ConvertManager.CFRGuid.ToString() :
                        this.wizard.ConvertManager.LFRGuid.ToString());
                    filter = string.Format(filter, returnGuid, guid);
                    dsLeadPartner.Tables[0].Clear();
                    
                    // get the ones we want and replace them in the dataset
                    System.Data.DataRow[] rows = dsfullLeadPartners.Tables[0].Select(filter);
                    
                    for (int i = 0; i < rows.GetLength(0); i++)
                    {
                        dsLeadPartner.Tables[0].Rows.Add(rows[i].ItemArray);
                    }
                    this.comboBox_LeadPartner.Refresh();
                }                               
                               
                this.bControlsPopulated = true;
            }

            // check if the user has changed local/central file room selection just before wizard next
            if (this.bLocalFileRoom != this.wizard.ConvertManager.LocalFileRoom)
            {
                // Removes every filter key, including those registered by the Load handler, when
                // the file room kind has switched since the last call.
                this.wizard.ConvertManager.ParameterListDictionary.Clear();
            }

            // The comparison uses bLocalFileRoom before it is updated at the end of this method.
            // Moving that update earlier would hide a switch between local and central rooms.
            if (this.bLocalFileRoom != this.wizard.ConvertManager.LocalFileRoom || 
                (this.wizard.ConvertManager.LocalFileRoom ? this.sLastLFRGuid != this.wizard.ConvertManager.LFRGuid.ToString() :
                this.sLastCFRGuid != this.wizard.ConvertManager.CFRGuid.ToString()))
            {
                // Clears the manager's results and unbinds the grid. Both guids are then recorded,
                // whichever kind of room is in use.
                this.wizard.ConvertManager.ClearAll();
                this.dataGridView1.DataMember = "";
                this.dataGridView1.Refresh();
                this.sLastLFRGuid = this.wizard.ConvertManager.LFRGuid.ToString();
                this.sLastCFRGuid = this.wizard.ConvertManager.CFRGuid.ToString();
            }

            // The room combo is enabled only for a central file room, where listing also needs a
            // room to be chosen; a local room can list at once.
            this.comboBox_FileRoom.Enabled = !this.wizard.ConvertManager.LocalFileRoom;

            if (!this.wizard.ConvertManager.LocalFileRoom)
            {
                this.buttonDisplayListOfBinders.Enabled = this.comboBox_FileRoom.SelectedIndex > 0;
            }
            else
            {
                this.buttonDisplayListOfBinders.Enabled = true;
            }

            this.bLocalFileRoom = this.wizard.ConvertManager.LocalFileRoom;

            return true;
        }
        
        #region GaldalinInteriorWizardPage Events

        /// <summary>
        /// Indicates whether this page is the active page.
        /// </summary>
        /// <returns></returns>
        protected override bool OnSetActive()
        {
            // A false result from the base class leaves the page inactive, and nothing below runs.
            if (!base.OnSetActive())
            {
                return false;
            }

            // Only Back is enabled by default; Next is turned on below when trial balances are
            // already selected.
            base.Wizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Back);
            this.wizard.BannerText = Resources.STR_BINDER_SELECTION_BANNER;
            
            // Passing false means a changed central room guid causes a full reload here, unlike a
            // selection made in the room combo.
            this.LoadControls(false);

            // allow moving on when trial balances are already selected
            if (this.wizard.ConvertManager.SelectedTBs.Count > 0)
            {
                base.Wizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Back | SMS.Windows.Forms.WizardButton.Next);
            }

            return true;
        }

        protected override bool OnKillActive()
        {
            try
            {
                string sDefault = "Not applicable";

                // Each summary value is the display text of the selected row when the index is
                // above 0; otherwise it is "Not applicable". If a selected item is not a
                // DataRowView, the entries after it are not written.
                string sValue = (this.comboBox_Status.SelectedIndex > 0 ? 
                    ((this.comboBox_Status.SelectedItem as DataRowView).Row)["Name"].ToString() : sDefault);
                this.wizard.ConvertManager.SummaryValuesDictionary["statusvalue"] = sValue;

                sValue = (this.comboBox_Type.SelectedIndex > 0 ? 
                    ((this.comboBox_Type.SelectedItem as DataRowView).Row)["description"].ToString() : sDefault);
                this.wizard.ConvertManager.SummaryValuesDictionary["typevalue"] = sValue;

                sValue = (this.comboBox_LeadPartner.SelectedIndex > 0 ? 
                    ((this.comboBox_LeadPartner.SelectedItem as DataRowView).Row)["fullname"].ToString() : sDefault);
                this.wizard.ConvertManager.SummaryValuesDictionary["leadpartnervalue"] = sValue;

                sValue = (this.comboBox_ClientGroup.SelectedIndex > 0 ? 
                    ((this.comboBox_ClientGroup.SelectedItem as DataRowView).Row)["Name"].ToString() : sDefault);
                this.wizard.ConvertManager.SummaryValuesDictionary["clientgroupvalue"] = sValue;

                // The lookup editor uses ItemIndex and reads the name column of the selected row.
                sValue = (this.lookUpEdit_Client.ItemIndex > 0 ?
                    this.lookUpEdit_Client.GetColumnValue("name").ToString() : sDefault);
                this.wizard.ConvertManager.SummaryValuesDictionary["clientvalue"] = sValue;

                sValue = (this.comboBox_FileRoom.SelectedIndex > 0 ? 
                    ((this.comboBox_FileRoom.SelectedItem as DataRowView).Row)["cfrname"].ToString() : sDefault);
                this.wizard.ConvertManager.SummaryValuesDictionary["centralfileroomvalue"] = sValue;

                this.wizard.ConvertManager.SummaryValuesDictionary["numoftbs"] = this.wizard.ConvertManager.SelectedTBs.Count.ToString();

                if (this.comboBox_DateRange.SelectedIndex > 0)
                {
                    sValue = this.comboBox_DateRange.SelectedItem.ToString();
                    this.wizard.ConvertManager.SummaryValuesDictionary["daterangevalue"] = sValue;
                    // The dates are formatted as short dates in the current culture, unlike the
                    // culture-invariant text sent as query parameters.
                    sValue = this.dateTimePicker_Start.Value.ToShortDateString();
                    this.wizard.ConvertManager.SummaryValuesDictionary["startvalue"] = sValue;
                    sValue = this.dateTimePicker_End.Value.ToShortDateString();
                    this.wizard.ConvertManager.SummaryValuesDictionary["endvalue"] = sValue;
                }
                else
                {
                    this.wizard.ConvertManager.SummaryValuesDictionary["daterangevalue"] = sDefault;
                    this.wizard.ConvertManager.SummaryValuesDictionary["startvalue"] = sDefault;
                    this.wizard.ConvertManager.SummaryValuesDictionary["endvalue"] = sDefault;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // The base result is returned even if building the summary threw.
            return base.OnKillActive();
        }

        protected override string OnWizardNext()
        {
            return base.OnWizardNext();
        }

        protected override string OnWizardBack()
        {
            return base.OnWizardBack();
        }

        protected override bool OnWizardFinish()
        {
            if (!base.OnWizardFinish())
            {
                return false;
            }

            // save the datagrid
            try
            {
                // Hands out the same grid instance, not a copy; its rows and visibility are as
                // they were after the last listing.
                this.ResultDataGrid = this.dataGridView1;                    
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return true;
        }

        #endregion

        #region Required Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when called with disposing true; the base class disposes
            // the rest.
            if (disposing && ( components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labelPageDescription = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_Status = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_DateRange = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker_Start = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePicker_End = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox_Type = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBox_LeadPartner = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBox_FileRoom = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBox_ClientGroup = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBox_Client = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.buttonDisplayListOfBinders = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.File_Room = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Binder_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Binder_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Client_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Client_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Binder_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Binder_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Lead_Partner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yedate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.enddate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtdeliv = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DCD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RetentionPeriodEndDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lfrguid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cfrid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.leadpartner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dbflagex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Has_TBs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lfrsharepath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataSetBinders = new System.Data.DataSet();
            this.lookUpEdit_Client = new DevExpress.XtraEditors.LookUpEdit();
            this.label11 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetBinders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_Client.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_titleLabel
            // 
            this.m_titleLabel.Enabled = false;
            this.m_titleLabel.Location = new System.Drawing.Point(485, 241);
            this.m_titleLabel.Size = new System.Drawing.Size(24, 13);
            // 
            // m_subtitleLabel
            // 
            this.m_subtitleLabel.Enabled = false;
            this.m_subtitleLabel.Location = new System.Drawing.Point(482, 251);
            this.m_subtitleLabel.Size = new System.Drawing.Size(25, 26);
            // 
            // m_headerPanel
            // 
            this.m_headerPanel.Enabled = false;
            this.m_headerPanel.Location = new System.Drawing.Point(471, 231);
            this.m_headerPanel.Size = new System.Drawing.Size(63, 60);
            // 
            // m_headerPicture
            // 
            this.m_headerPicture.Enabled = false;
            this.m_headerPicture.Location = new System.Drawing.Point(505, 231);
            this.m_headerPicture.Size = new System.Drawing.Size(19, 22);
            // 
            // m_headerSeparator
            // 
            this.m_headerSeparator.Enabled = false;
            this.m_headerSeparator.Location = new System.Drawing.Point(471, 289);
            this.m_headerSeparator.Size = new System.Drawing.Size(69, 2);
            // 
            // labelPageDescription
            // 
            this.labelPageDescription.AutoSize = true;
            this.labelPageDescription.Location = new System.Drawing.Point(3, 6);
            this.labelPageDescription.Name = "labelPageDescription";
            this.labelPageDescription.Size = new System.Drawing.Size(35, 13);
            this.labelPageDescription.TabIndex = 11;
            this.labelPageDescription.Text = "label1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "label1";
            // 
            // comboBox_Status
            // 
            this.comboBox_Status.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Status.FormattingEnabled = true;
            this.comboBox_Status.Location = new System.Drawing.Point(11, 42);
            this.comboBox_Status.Name = "comboBox_Status";
            this.comboBox_Status.Size = new System.Drawing.Size(127, 21);
            this.comboBox_Status.TabIndex = 13;
            this.comboBox_Status.SelectedIndexChanged += new System.EventHandler(this.comboStatus_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(179, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "label2";
            // 
            // comboBox_DateRange
            // 
            this.comboBox_DateRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DateRange.DropDownWidth = 150;
            this.comboBox_DateRange.FormattingEnabled = true;
            this.comboBox_DateRange.Items.AddRange(new object[] {
        "",
        "Year end",
        "Period end",
        "Document completion date",
        "Retention period date",
        "Due date"});
            this.comboBox_DateRange.Location = new System.Drawing.Point(181, 42);
            this.comboBox_DateRange.Name = "comboBox_DateRange";
            this.comboBox_DateRange.Size = new System.Drawing.Size(127, 21);
            this.comboBox_DateRange.TabIndex = 15;
            this.comboBox_DateRange.SelectedIndexChanged += new System.EventHandler(this.comboDateRange_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(346, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "label3";
            // 
            // dateTimePicker_Start
            // 
            this.dateTimePicker_Start.Enabled = false;
            this.dateTimePicker_Start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_Start.Location = new System.Drawing.Point(348, 42);
            this.dateTimePicker_Start.Name = "dateTimePicker_Start";
            this.dateTimePicker_Start.Size = new System.Drawing.Size(79, 20);
            this.dateTimePicker_Start.TabIndex = 17;
            this.dateTimePicker_Start.ValueChanged += new System.EventHandler(this.DateRangeStart_OnValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(459, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "label4";
            // 
            // dateTimePicker_End
            // 
            this.dateTimePicker_End.Enabled = false;
            this.dateTimePicker_End.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_End.Location = new System.Drawing.Point(461, 43);
            this.dateTimePicker_End.Name = "dateTimePicker_End";
            this.dateTimePicker_End.Size = new System.Drawing.Size(84, 20);
            this.dateTimePicker_End.TabIndex = 18;
            this.dateTimePicker_End.ValueChanged += new System.EventHandler(this.DateRangeEnd_OnValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "label5";
            // 
            // comboBox_Type
            // 
            this.comboBox_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Type.DropDownWidth = 150;
            this.comboBox_Type.FormattingEnabled = true;
            this.comboBox_Type.Location = new System.Drawing.Point(11, 83);
            this.comboBox_Type.Name = "comboBox_Type";
            this.comboBox_Type.Size = new System.Drawing.Size(127, 21);
            this.comboBox_Type.TabIndex = 19;
            this.comboBox_Type.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(179, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "label6";
            // 
            // comboBox_LeadPartner
            // 
            this.comboBox_LeadPartner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LeadPartner.DropDownWidth = 150;
            this.comboBox_LeadPartner.FormattingEnabled = true;
            this.comboBox_LeadPartner.Location = new System.Drawing.Point(181, 83);
            this.comboBox_LeadPartner.Name = "comboBox_LeadPartner";
            this.comboBox_LeadPartner.Size = new System.Drawing.Size(127, 21);
            this.comboBox_LeadPartner.TabIndex = 21;
            this.comboBox_LeadPartner.SelectedIndexChanged += new System.EventHandler(this.comboLeadPartner_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(346, 67);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 13);
            this.label7.TabIndex = 22;
            this.label7.Text = "label7";
            // 
            // comboBox_FileRoom
            // 
            this.comboBox_FileRoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FileRoom.DropDownWidth = 170;
            this.comboBox_FileRoom.FormattingEnabled = true;
            this.comboBox_FileRoom.Location = new System.Drawing.Point(348, 83);
            this.comboBox_FileRoom.Name = "comboBox_FileRoom";
            this.comboBox_FileRoom.Size = new System.Drawing.Size(127, 21);
            this.comboBox_FileRoom.TabIndex = 23;
            this.comboBox_FileRoom.SelectedIndexChanged += new System.EventHandler(this.ComboFileRoom_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(9, 108);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 24;
            this.label8.Text = "label8";
            // 
            // comboBox_ClientGroup
            // 
            this.comboBox_ClientGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ClientGroup.DropDownWidth = 150;
            this.comboBox_ClientGroup.FormattingEnabled = true;
            this.comboBox_ClientGroup.Location = new System.Drawing.Point(11, 124);
            this.comboBox_ClientGroup.Name = "comboBox_ClientGroup";
            this.comboBox_ClientGroup.Size = new System.Drawing.Size(127, 21);
            this.comboBox_ClientGroup.TabIndex = 25;
            this.comboBox_ClientGroup.SelectedIndexChanged += new System.EventHandler(this.comboClientGroup_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(179, 108);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 13);
            this.label9.TabIndex = 26;
            this.label9.Text = "label9";
            // 
            // comboBox_Client
            // 
            this.comboBox_Client.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Client.DropDownWidth = 150;
            this.comboBox_Client.FormattingEnabled = true;
            this.comboBox_Client.Location = new System.Drawing.Point(181, 124);
            this.comboBox_Client.Name = "comboBox_Client";
            this.comboBox_Client.Size = new System.Drawing.Size(127, 21);
            this.comboBox_Client.TabIndex = 27;
            this.comboBox_Client.SelectedIndexChanged += new System.EventHandler(this.comboClient_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 153);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 13);
            this.label10.TabIndex = 28;
            this.label10.Text = "label10";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(234, 153);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(55, 13);
            this.linkLabel1.TabIndex = 29;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "linkLabel1";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Clicked);
            // 
            // buttonDisplayListOfBinders
            // 
            this.buttonDisplayListOfBinders.Location = new System.Drawing.Point(409, 143);
            this.buttonDisplayListOfBinders.Name = "buttonDisplayListOfBinders";
            this.buttonDisplayListOfBinders.Size = new System.Drawing.Size(148, 23);
            this.buttonDisplayListOfBinders.TabIndex = 30;
            this.buttonDisplayListOfBinders.Text = "button1";
            this.buttonDisplayListOfBinders.UseVisualStyleBackColor = true;
            this.buttonDisplayListOfBinders.Click += new System.EventHandler(this.buttonDisplayListOfBinders_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.File_Room,
        this.Binder_Name,
        this.Binder_ID,
        this.Client_Name,
        this.Client_ID,
        this.Binder_Status,
        this.Binder_Type,
        this.Lead_Partner,
        this.yedate,
        this.enddate,
        this.dtdeliv,
        this.DCD,
        this.RetentionPeriodEndDate,
        this.bid,
        this.lfrguid,
        this.clnt,
        this.cfrid,
        this.leadpartner,
        this.dbflagex,
        this.Has_TBs,
        this.lfrsharepath});
            this.dataGridView1.DataSource = this.dataSetBinders;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.Format = "d";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Location = new System.Drawing.Point(12, 171);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new System.Drawing.Size(545, 151);
            this.dataGridView1.TabIndex = 31;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // File_Room
            // 
            this.File_Room.DataPropertyName = "File_Room";
            this.File_Room.HeaderText = "File Room";
            this.File_Room.Name = "File_Room";
            this.File_Room.ReadOnly = true;
            // 
            // Binder_Name
            // 
            this.Binder_Name.DataPropertyName = "Binder_Name";
            this.Binder_Name.HeaderText = "Binder Name";
            this.Binder_Name.Name = "Binder_Name";
            this.Binder_Name.ReadOnly = true;
            // 
            // Binder_ID
            // 
            this.Binder_ID.DataPropertyName = "Binder_ID";
            this.Binder_ID.HeaderText = "Binder ID";
            this.Binder_ID.Name = "Binder_ID";
            this.Binder_ID.ReadOnly = true;
            // 
            // Client_Name
            // 
            this.Client_Name.DataPropertyName = "Client_Name";
            this.Client_Name.HeaderText = "Client Name";
            this.Client_Name.Name = "Client_Name";
            this.Client_Name.ReadOnly = true;
            // 
            // Client_ID
            // 
            this.Client_ID.DataPropertyName = "Client_ID";
            this.Client_ID.HeaderText = "Client ID";
            this.Client_ID.Name = "Client_ID";
            this.Client_ID.ReadOnly = true;
            // 
            // Binder_Status
            // 
            this.Binder_Status.DataPropertyName = "Binder_Status";
            this.Binder_Status.HeaderText = "Binder Status";
            this.Binder_Status.Name = "Binder_Status";
            this.Binder_Status.ReadOnly = true;
            // 
            // Binder_Type
            // 
            this.Binder_Type.DataPropertyName = "Binder_Type";
            this.Binder_Type.HeaderText = "Binder Type";
            this.Binder_Type.Name = "Binder_Type";
            this.Binder_Type.ReadOnly = true;
            // 
            // Lead_Partner
            // 
            this.Lead_Partner.DataPropertyName = "Lead_Partner";
            this.Lead_Partner.HeaderText = "Lead Partner";
            this.Lead_Partner.Name = "Lead_Partner";
            this.Lead_Partner.ReadOnly = true;
            // 
            // yedate
            // 
            this.yedate.DataPropertyName = "yedate";
            this.yedate.HeaderText = "Year End";
            this.yedate.Name = "yedate";
            this.yedate.ReadOnly = true;
            // 
            // enddate
            // 
            this.enddate.DataPropertyName = "enddate";
            this.enddate.HeaderText = "Period End";
            this.enddate.Name = "enddate";
            this.enddate.ReadOnly = true;
            // 
            // dtdeliv
            // 
            this.dtdeliv.DataPropertyName = "dtdeliv";
            this.dtdeliv.HeaderText = "Due Date";
            this.dtdeliv.Name = "dtdeliv";
            this.dtdeliv.ReadOnly = true;
            // 
            // DCD
            // 
            this.DCD.DataPropertyName = "DCD";
            this.DCD.HeaderText = "Document Completion Date";
            this.DCD.Name = "DCD";
            this.DCD.ReadOnly = true;
            // 
            // RetentionPeriodEndDate
            // 
            this.RetentionPeriodEndDate.DataPropertyName = "RetentionPeriodEndDate";
            this.RetentionPeriodEndDate.HeaderText = "Retention Period Date";
            this.RetentionPeriodEndDate.Name = "RetentionPeriodEndDate";
            this.RetentionPeriodEndDate.ReadOnly = true;
            // 
            // bid
            // 
            this.bid.DataPropertyName = "bid";
            this.bid.HeaderText = "bid";
            this.bid.Name = "bid";
            this.bid.ReadOnly = true;
            this.bid.Visible = false;
            // 
            // lfrguid
            // 
            this.lfrguid.DataPropertyName = "lfrguid";
            this.lfrguid.HeaderText = "lfrguid";
            this.lfrguid.Name = "lfrguid";
            this.lfrguid.ReadOnly = true;
            this.lfrguid.Visible = false;
            // 
            // clnt
            // 
            this.clnt.DataPropertyName = "clnt";
            this.clnt.HeaderText = "clnt";
            this.clnt.Name = "clnt";
            this.clnt.ReadOnly = true;
            this.clnt.Visible = false;
            // 
            // cfrid
            // 
            this.cfrid.DataPropertyName = "cfrid";
            this.cfrid.HeaderText = "cfrid";
            this.cfrid.Name = "cfrid";
            this.cfrid.ReadOnly = true;
            this.cfrid.Visible = false;
            // 
            // leadpartner
            // 
            this.leadpartner.DataPropertyName = "leadpartner";
            this.leadpartner.HeaderText = "leadpartner";
            this.leadpartner.Name = "leadpartner";
            this.leadpartner.ReadOnly = true;
            this.leadpartner.Visible = false;
            // 
            // dbflagex
            // 
            this.dbflagex.DataPropertyName = "dbflagex";
            this.dbflagex.HeaderText = "dbflagex";
            this.dbflagex.Name = "dbflagex";
            this.dbflagex.ReadOnly = true;
            this.dbflagex.Visible = false;
            // 
            // Has_TBs
            // 
            this.Has_TBs.DataPropertyName = "Has_TBs";
            this.Has_TBs.HeaderText = "Has_TBs";
            this.Has_TBs.Name = "Has_TBs";
            this.Has_TBs.ReadOnly = true;
            this.Has_TBs.Visible = false;
            // 
            // lfrsharepath
            // 
            this.lfrsharepath.DataPropertyName = "lfrsharepath";
            this.lfrsharepath.HeaderText = "lfrsharepath";
            this.lfrsharepath.Name = "lfrsharepath";
            this.lfrsharepath.ReadOnly = true;
            this.lfrsharepath.Visible = false;
            // 
            // dataSetBinders
            // 
            this.dataSetBinders.DataSetName = "BinderGridDataSet";
            // 
            // lookUpEdit_Client
            // 
            this.lookUpEdit_Client.Location = new System.Drawing.Point(294, 144);
            this.lookUpEdit_Client.Name = "lookUpEdit_Client";
            this.lookUpEdit_Client.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_Client.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
        new DevExpress.XtraEditors.Controls.LookUpColumnInfo("clientid", "Client ID", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None),
        new DevExpress.XtraEditors.Controls.LookUpColumnInfo("name", "Client Name", 40)});
            this.lookUpEdit_Client.Size = new System.Drawing.Size(100, 23);
            this.lookUpEdit_Client.TabIndex = 27;
            this.lookUpEdit_Client.EditValueChanged += new System.EventHandler(this.LookUpEdit_EditValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(350, 110);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 13);
            this.label11.TabIndex = 32;
            this.label11.Text = "label11";
            // 
            // TBConversionBinderSelectionPage
            // 
            this.Controls.Add(this.label11);
            this.Controls.Add(this.lookUpEdit_Client);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.labelPageDescription);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_Status);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBox_DateRange);
            this.Controls.Add(this.dateTimePicker_End);
            this.Controls.Add(this.buttonDisplayListOfBinders);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.comboBox_Client);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.comboBox_ClientGroup);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.comboBox_FileRoom);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.comboBox_LeadPartner);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBox_Type);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dateTimePicker_Start);
            this.Controls.Add(this.label3);
            this.Name = "TBConversionBinderSelectionPage";
            this.Load += new System.EventHandler(this.TBConversionBinderSelectionPage_Load);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.dateTimePicker_Start, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.comboBox_Type, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.comboBox_LeadPartner, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.comboBox_FileRoom, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.comboBox_ClientGroup, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.comboBox_Client, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.linkLabel1, 0);
            this.Controls.SetChildIndex(this.buttonDisplayListOfBinders, 0);
            this.Controls.SetChildIndex(this.dateTimePicker_End, 0);
            this.Controls.SetChildIndex(this.comboBox_DateRange, 0);
            this.Controls.SetChildIndex(this.m_headerPanel, 0);
            this.Controls.SetChildIndex(this.m_titleLabel, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comboBox_Status, 0);
            this.Controls.SetChildIndex(this.m_headerPicture, 0);
            this.Controls.SetChildIndex(this.m_subtitleLabel, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.m_headerSeparator, 0);
            this.Controls.SetChildIndex(this.labelPageDescription, 0);
            this.Controls.SetChildIndex(this.dataGridView1, 0);
            this.Controls.SetChildIndex(this.lookUpEdit_Client, 0);
            this.Controls.SetChildIndex(this.label11, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetBinders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_Client.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion
    }
}
