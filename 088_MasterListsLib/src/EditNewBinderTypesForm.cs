using System;
using System.Data;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace MasterListsLib
{
    /// <summary>
    /// The binder type dialog (not in the tree): what CMasterListsForm uses of it. It shows the type's name, the
    /// document completion period (start date type and days) and the retention period (start date type and
    /// years), read from the binder type row in edit mode. OK adds a new type to the owner (OnNewBtn leaves that
    /// to the dialog); an edited type is read back by the owner after OK.
    /// </summary>
    internal class EditNewBinderTypesForm : Form
    {
        private readonly ModifyState m_state;
        private readonly TextBox NameTextBoxCtrl = new TextBox();
        private readonly NumericUpDown assemblyPeriodCtrl = new NumericUpDown { Maximum = short.MaxValue };
        private readonly NumericUpDown assemblyDaysCtrl = new NumericUpDown { Maximum = short.MaxValue };
        private readonly NumericUpDown retentionPeriodCtrl = new NumericUpDown { Maximum = short.MaxValue };
        private readonly NumericUpDown retentionYearsCtrl = new NumericUpDown { Maximum = short.MaxValue };
        private readonly Button OkBtn = new Button { Text = "OK" };
        private readonly Button cancelBtn = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public EditNewBinderTypesForm(ModifyState mstate, DataRow editDataRow, CommonLib.GaldalinResManager resMgr)
        {
            m_state = mstate;
            Control[] controls = { NameTextBoxCtrl, assemblyPeriodCtrl, assemblyDaysCtrl, retentionPeriodCtrl, retentionYearsCtrl, OkBtn, cancelBtn };
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].SetBounds(10, 10 + 28 * i, 200, 24);
                Controls.Add(controls[i]);
            }
            AcceptButton = OkBtn;
            CancelButton = cancelBtn;
            OkBtn.Click += OnOk;
            if (editDataRow != null)
            {
                TypeName = editDataRow["description"].ToString();
                assemblyPeriodCtrl.Value = Convert.ToInt16(editDataRow["DCDPeriodStartDateTypeID"]);
                assemblyDaysCtrl.Value = Convert.ToInt16(editDataRow["DCDPeriodDays"]);
                retentionPeriodCtrl.Value = Convert.ToInt16(editDataRow["RetentionPeriodStartDateTypeID"]);
                retentionYearsCtrl.Value = Convert.ToInt16(editDataRow["RetentionPeriodYears"]);
            }
            // A default type (below the user-defined ids) keeps its name; a deleted one can only be restored.
            NameTextBoxCtrl.ReadOnly = (mstate == ModifyState.eBasicTypeEdit);
        }

        public string TypeName
        {
            get { return NameTextBoxCtrl.Text; }
            set { NameTextBoxCtrl.Text = value; }
        }

        public ModifyState DialogState
        {
            get { return m_state; }
        }

        /// <summary>The start date type of the document completion period (a PeriodStartDateTypeID).</summary>
        public object AssemblyPeriodID
        {
            get { return (short)assemblyPeriodCtrl.Value; }
            set { assemblyPeriodCtrl.Value = Convert.ToInt16(value); }
        }

        public object LengthOfAssemblyPeriod
        {
            get { return (short)assemblyDaysCtrl.Value; }
            set { assemblyDaysCtrl.Value = Convert.ToInt16(value); }
        }

        /// <summary>The start date type of the retention period (a PeriodStartDateTypeID).</summary>
        public object StartRetentionPeriodID
        {
            get { return (short)retentionPeriodCtrl.Value; }
            set { retentionPeriodCtrl.Value = Convert.ToInt16(value); }
        }

        public object DurationOfRetentionPeriod
        {
            get { return (short)retentionYearsCtrl.Value; }
            set { retentionYearsCtrl.Value = Convert.ToInt16(value); }
        }

        private void OnOk(object sender, EventArgs e)
        {
            try
            {
                TypeName = TypeName.Trim();
                if (TypeName.Length == 0)
                    return;
                if (m_state == ModifyState.eNew)
                    ((CMasterListsForm)Owner).AddNewType(this);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
