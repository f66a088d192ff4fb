/*
 * Modal dialog that lets the user pick one of two kinds of row to insert and reports the choice.
 * The constructor builds the controls, replaces their text with resource strings, and binds the
 * combo box to a list of AddProgramStepOption objects. The caller reads SelectedProgramStepType
 * after OK sets DialogResult.OK and closes the form; Cancel sets DialogResult.Cancel instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word
{
    public class PSAddOptions : System.Windows.Forms.Form
    {
        private IContainer components;
        private ComboBox cmbProgramStepType;
        private Button btnAddProgramStep;
        private Button button1;
        private Label label1;
        private LinkLabel lblLinkLabel;

        /// <summary>
        /// Selected Option by the user
        /// </summary>
        public ProgramStepType SelectedProgramStepType
        {
            get
            {
                // Casts the bound item back to its option object. The constructor selects index 0
                // of a two-item list, and the DropDownList style allows no typed text, so an item
                // is selected once construction finishes.
                return (this.cmbProgramStepType.SelectedItem as AddProgramStepOption).Type;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PSAddOptions()
        {
            // The controls must exist before SetControlText and the binding touch them, so this
            // call comes first.
            InitializeComponent();

            // Resource texts overwrite the designer defaults. If a lookup throws, the error is
            // traced and any texts not yet set keep those defaults.
            SetControlText();

            this.InitializeProgramStepType();
        }

        /// <summary>
        /// Initialize Program step type data source.
        /// </summary>
        void InitializeProgramStepType()
        {
            this.cmbProgramStepType.DataSource = GetAddProgramStepOptions();
            // Names the property of AddProgramStepOption whose value the combo box shows for each
            // item.
            this.cmbProgramStepType.DisplayMember = "OptionName";

            // Guards against an empty list; with the two fixed options, Custom Step is
            // preselected.
            if (this.cmbProgramStepType.Items.Count > 0)
            this.cmbProgramStepType.SelectedIndex = 0;
        }

        /// <summary>
        /// Gets add programstep options display to the user.
        /// </summary>
        /// <returns>Options enumeration.</returns>
        static List<AddProgramStepOption> GetAddProgramStepOptions()
        {
            // List order sets the display order and the default: index 0 maps to
            // ProgramStepType.ProgramStep and index 1 to ProgramSubStep. A fresh object is created
            // for each entry, so the two items don't share one instance.
            List<AddProgramStepOption> opt = new List<AddProgramStepOption>();

            AddProgramStepOption option = new AddProgramStepOption();
            option.OptionName = "Custom Step";
            option.Type = ProgramStepType.ProgramStep;

            opt.Add(option);

             option = new AddProgramStepOption();
            option.OptionName = "Custom Sub-Step";
            option.Type = ProgramStepType.ProgramSubStep;

            opt.Add(option);

            return opt;
        }

        /// <summary>
        /// Event handler to add the program step based on the user selection.
        /// </summary>
        /// <param name="sender">Object that triggers the event.</param>
        /// <param name="e">Event argument received.</param>
        void btnAddProgramStep_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return OK, telling the caller to
            // read SelectedProgramStepType.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Event handler to close the window
        /// </summary>
        /// <param name="sender">Object that triggers the event.</param>
        /// <param name="e">Event argument received.</param>
        void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Event handler to display the options in row
        /// </summary>
        /// <param name="sender">Object that triggers the event.</param>
        /// <param name="e">Event argument received.</param>
        private void lblLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("Not Implemented");
        }

        private void SetControlText()
        {
            try
            {
                 //Standard button text.
                this.btnAddProgramStep.Text = ResourceHelper.GetString("Cntl_OK_Text");
                this.button1.Text = ResourceHelper.GetString("Cntl_Cancel_Text");

                 //Add ps info text
                this.label1.Text = ResourceHelper.GetString("Cntl_WpPSInsert_Info");
                this.lblLinkLabel.Text = ResourceHelper.GetString("Cntl_WpPSInsert_Info1");

                 //Setting from title text.
                this.Text = ResourceHelper.GetString("Cntl_WpPSInsert");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs combo box, link label, OK, Cancel. MaxDropDownItems of 2 fits the two
        /// options, and the Text values set here are replaced by SetControlText.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbProgramStepType = new ComboBox();
            this.btnAddProgramStep = new Button();
            this.button1 = new Button();
            this.label1 = new Label();
            this.lblLinkLabel = new LinkLabel();
            this.SuspendLayout();
            // 
            // cmbProgramStepType
            // 
            this.cmbProgramStepType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProgramStepType.FormattingEnabled = true;
            this.cmbProgramStepType.Location = new Point(12, 48);
            this.cmbProgramStepType.MaxDropDownItems = 2;
            this.cmbProgramStepType.Name = "cmbProgramStepType";
            this.cmbProgramStepType.Size = new Size(268, 21);
            this.cmbProgramStepType.TabIndex = 0;
            // 
            // btnAddProgramStep
            // 
            this.btnAddProgramStep.Location = new Point(196, 114);
            this.btnAddProgramStep.Name = "btnAddProgramStep";
            this.btnAddProgramStep.Size = new Size(59, 23);
            this.btnAddProgramStep.TabIndex = 2;
            this.btnAddProgramStep.Text = "OK";
            this.btnAddProgramStep.UseVisualStyleBackColor = true;
            this.btnAddProgramStep.Click += new EventHandler(this.btnAddProgramStep_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(261, 114);
            this.button1.Name = "button1";
            this.button1.Size = new Size(59, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(199, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "Insert a &new Knowledge Coach row";
            // 
            // lblLinkLabel
            // 
            this.lblLinkLabel.AutoSize = true;
            this.lblLinkLabel.Location = new Point(11, 87);
            this.lblLinkLabel.Name = "lblLinkLabel";
            this.lblLinkLabel.Size = new Size(149, 13);
            this.lblLinkLabel.TabIndex = 1;
            this.lblLinkLabel.TabStop = true;
            this.lblLinkLabel.Text = "What type of row can I insert?";
            this.lblLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblLinkLabel_LinkClicked);
            // 
            // PSAddOptions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(334, 149);
            this.Controls.Add(this.lblLinkLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnAddProgramStep);
            this.Controls.Add(this.cmbProgramStepType);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PSAddOptions";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Insert Knowledge Coach Row";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Pairs a ProgramStepType with the text shown for it; instances are the bound items of the
    /// dialog's combo box and are read back through SelectedProgramStepType.
    /// </summary>
    public class AddProgramStepOption
    {
        /// <summary>
        /// Corresponding option value.
        /// </summary>
        public ProgramStepType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Option name as shown to user.
        /// </summary>
        public string OptionName
        {
            get;
            set;
        }
    }
}
