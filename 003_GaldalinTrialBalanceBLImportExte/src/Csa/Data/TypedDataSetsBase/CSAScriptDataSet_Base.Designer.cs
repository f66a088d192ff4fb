// The CSA script data set (generated from CSAScripts.xsd, which is not in the tree): one table per CSA table kind, whose
// rows hold the select statement CsaDataAccess runs on the client file (its SELECT...PROC column), the CSA table it reads
// (CSATableName), the data set table it fills (WUTableName) and whether it runs on the WSW database (WSWDB). The rows come
// from the embedded CSAScripts.xml, which is not in the tree either. In the plainest form: the tables share one base.
namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.TypedDataSetsBase
{
    public partial class CSAScriptDataSet_Base : global::System.Data.DataSet
    {
        public CSAScriptDataSet_Base()
        {
            this.DataSetName = "CSAScriptDataSet";
            this.Tables.Add(new TransDetail_XXXXDataTable());
            this.Tables.Add(new Account_XXXXDataTable());
            this.Tables.Add(new GL_Accounts_XXXXDataTable());
            this.Tables.Add(new Balance_DefinitionsDataTable());
            this.Tables.Add(new TransactionJournalDataTable());
            this.Tables.Add(new AccountDataTable());
            this.Tables.Add(new ClientDataTable());
            this.Tables.Add(new ClientGLDataTable());
            this.Tables.Add(new PeriodDatesDataTable());
            this.Tables.Add(new ClientPayrollDataTable());
            this.Tables.Add(new PRStatesDataTable());
            this.Tables.Add(new PayrollItemsDataTable());
            this.Tables.Add(new PREarnDedDetailDataTable());
            this.Tables.Add(new StateTaxEffectsDataTable());
            this.Tables.Add(new Current_Printed_ChecksXXXXDataTable());
            this.Tables.Add(new Current_Printed_Check_PR_ItemsXXXXDataTable());
            this.Tables.Add(new Current_Printed_Check_Co_ExpXXXXDataTable());
            this.Tables.Add(new StateWHAssignmentDataTable());
            this.Tables.Add(new DepartmentItemsDataTable());
        }

        /// <summary>A script table: its rows are of type TRow, its statement column is named after the table kind.</summary>
        public abstract class ScriptDataTable<TRow> : global::System.Data.TypedTableBase<TRow> where TRow : ScriptRow
        {
            protected ScriptDataTable(string tableName, string procColumnName)
            {
                this.TableName = tableName;
                this.Columns.Add("WUTableName", typeof(string));
                this.Columns.Add("WSWDB", typeof(bool));
                this.Columns.Add("CSATableName", typeof(string));
                this.Columns.Add(procColumnName, typeof(string));
            }

            protected override global::System.Type GetRowType() => typeof(TRow);

            protected override global::System.Data.DataTable CreateInstance() => (global::System.Data.DataTable)global::System.Activator.CreateInstance(this.GetType());
        }

        public abstract class ScriptRow : global::System.Data.DataRow
        {
            protected ScriptRow(global::System.Data.DataRowBuilder rb) : base(rb) { }

            public string CSATableName => (string)this["CSATableName"];

            /// <summary>The select statement: the table's fourth column.</summary>
            protected string Proc => (string)this[3];
        }

        public class TransDetail_XXXXDataTable : ScriptDataTable<TransDetail_XXXXRow>
        {
            public TransDetail_XXXXDataTable() : base("TransDetail_XXXX", "SELECTTRANSDETAIL_XXXXPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new TransDetail_XXXXRow(builder);
        }

        public class TransDetail_XXXXRow : ScriptRow
        {
            internal TransDetail_XXXXRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTTRANSDETAIL_XXXXPROC => this.Proc;
        }

        public class Account_XXXXDataTable : ScriptDataTable<Account_XXXXRow>
        {
            public Account_XXXXDataTable() : base("Account_XXXX", "SELECTACCT_XXXPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new Account_XXXXRow(builder);
        }

        public class Account_XXXXRow : ScriptRow
        {
            internal Account_XXXXRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTACCT_XXXPROC => this.Proc;
        }

        public class GL_Accounts_XXXXDataTable : ScriptDataTable<GL_Accounts_XXXXRow>
        {
            public GL_Accounts_XXXXDataTable() : base("GL_Accounts_XXXX", "SELECTGL_ACCOUNTS_XXXXPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new GL_Accounts_XXXXRow(builder);
        }

        public class GL_Accounts_XXXXRow : ScriptRow
        {
            internal GL_Accounts_XXXXRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTGL_ACCOUNTS_XXXXPROC => this.Proc;
        }

        public class Balance_DefinitionsDataTable : ScriptDataTable<Balance_DefinitionsRow>
        {
            public Balance_DefinitionsDataTable() : base("Balance_Definitions", "SELECTCOA_BALANCE_DEFINITIONS_PROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new Balance_DefinitionsRow(builder);
        }

        public class Balance_DefinitionsRow : ScriptRow
        {
            internal Balance_DefinitionsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTCOA_BALANCE_DEFINITIONS_PROC => this.Proc;
        }

        public class TransactionJournalDataTable : ScriptDataTable<TransactionJournalRow>
        {
            public TransactionJournalDataTable() : base("TransactionJournal", "SELECTTRANSACTIONJOURNALPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new TransactionJournalRow(builder);
        }

        public class TransactionJournalRow : ScriptRow
        {
            internal TransactionJournalRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTTRANSACTIONJOURNALPROC => this.Proc;
        }

        public class AccountDataTable : ScriptDataTable<AccountRow>
        {
            public AccountDataTable() : base("Account", "SELECTACCOUNTPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new AccountRow(builder);
        }

        public class AccountRow : ScriptRow
        {
            internal AccountRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTACCOUNTPROC => this.Proc;
        }

        public class ClientDataTable : ScriptDataTable<ClientRow>
        {
            public ClientDataTable() : base("Client", "SELECTCLIENTPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new ClientRow(builder);
        }

        public class ClientRow : ScriptRow
        {
            internal ClientRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTCLIENTPROC => this.Proc;
        }

        public class ClientGLDataTable : ScriptDataTable<ClientGLRow>
        {
            public ClientGLDataTable() : base("ClientGL", "SELECTCLIENTGLPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new ClientGLRow(builder);
        }

        public class ClientGLRow : ScriptRow
        {
            internal ClientGLRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTCLIENTGLPROC => this.Proc;
        }

        public class PeriodDatesDataTable : ScriptDataTable<PeriodDatesRow>
        {
            public PeriodDatesDataTable() : base("PeriodDates", "SELECTPERIODDATESPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new PeriodDatesRow(builder);
        }

        public class PeriodDatesRow : ScriptRow
        {
            internal PeriodDatesRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTPERIODDATESPROC => this.Proc;
        }

        public class ClientPayrollDataTable : ScriptDataTable<ClientPayrollRow>
        {
            public ClientPayrollDataTable() : base("ClientPayroll", "SELECTCLIENTPAYROLLPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new ClientPayrollRow(builder);
        }

        public class ClientPayrollRow : ScriptRow
        {
            internal ClientPayrollRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTCLIENTPAYROLLPROC => this.Proc;
        }

        public class PRStatesDataTable : ScriptDataTable<PRStatesRow>
        {
            public PRStatesDataTable() : base("PRStates", "SELECTPRSTATESPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new PRStatesRow(builder);
        }

        public class PRStatesRow : ScriptRow
        {
            internal PRStatesRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTPRSTATESPROC => this.Proc;
        }

        public class PayrollItemsDataTable : ScriptDataTable<PayrollItemsRow>
        {
            public PayrollItemsDataTable() : base("PayrollItems", "SELECTPAYROLLITEMSPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new PayrollItemsRow(builder);
        }

        public class PayrollItemsRow : ScriptRow
        {
            internal PayrollItemsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTPAYROLLITEMSPROC => this.Proc;
        }

        public class PREarnDedDetailDataTable : ScriptDataTable<PREarnDedDetailRow>
        {
            public PREarnDedDetailDataTable() : base("PREarnDedDetail", "SELECTPREARNDEDDETAILPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new PREarnDedDetailRow(builder);
        }

        public class PREarnDedDetailRow : ScriptRow
        {
            internal PREarnDedDetailRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTPREARNDEDDETAILPROC => this.Proc;
        }

        public class StateTaxEffectsDataTable : ScriptDataTable<StateTaxEffectsRow>
        {
            public StateTaxEffectsDataTable() : base("StateTaxEffects", "SELECTSTATETAXEFFECTSPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new StateTaxEffectsRow(builder);
        }

        public class StateTaxEffectsRow : ScriptRow
        {
            internal StateTaxEffectsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTSTATETAXEFFECTSPROC => this.Proc;
        }

        public class Current_Printed_ChecksXXXXDataTable : ScriptDataTable<Current_Printed_ChecksXXXXRow>
        {
            public Current_Printed_ChecksXXXXDataTable() : base("Current_Printed_ChecksXXXX", "SELECTCURRENTPRINTEDCHECKSXXXXPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new Current_Printed_ChecksXXXXRow(builder);
        }

        public class Current_Printed_ChecksXXXXRow : ScriptRow
        {
            internal Current_Printed_ChecksXXXXRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTCURRENTPRINTEDCHECKSXXXXPROC => this.Proc;
        }

        public class Current_Printed_Check_PR_ItemsXXXXDataTable : ScriptDataTable<Current_Printed_Check_PR_ItemsXXXXRow>
        {
            public Current_Printed_Check_PR_ItemsXXXXDataTable() : base("Current_Printed_Check_PR_ItemsXXXX", "SELECTCURRENTPRINTEDCHECKPRXXXXPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new Current_Printed_Check_PR_ItemsXXXXRow(builder);
        }

        public class Current_Printed_Check_PR_ItemsXXXXRow : ScriptRow
        {
            internal Current_Printed_Check_PR_ItemsXXXXRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTCURRENTPRINTEDCHECKPRXXXXPROC => this.Proc;
        }

        public class Current_Printed_Check_Co_ExpXXXXDataTable : ScriptDataTable<Current_Printed_Check_Co_ExpXXXXRow>
        {
            public Current_Printed_Check_Co_ExpXXXXDataTable() : base("Current_Printed_Check_Co_ExpXXXX", "SELECTCURRENTPRINTEDCHECKCOXXXXPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new Current_Printed_Check_Co_ExpXXXXRow(builder);
        }

        public class Current_Printed_Check_Co_ExpXXXXRow : ScriptRow
        {
            internal Current_Printed_Check_Co_ExpXXXXRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTCURRENTPRINTEDCHECKCOXXXXPROC => this.Proc;
        }

        public class StateWHAssignmentDataTable : ScriptDataTable<StateWHAssignmentRow>
        {
            public StateWHAssignmentDataTable() : base("StateWHAssignment", "SELECTSTATEWHASSIGNMENTPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new StateWHAssignmentRow(builder);
        }

        public class StateWHAssignmentRow : ScriptRow
        {
            internal StateWHAssignmentRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTSTATEWHASSIGNMENTPROC => this.Proc;
        }

        public class DepartmentItemsDataTable : ScriptDataTable<DepartmentItemsRow>
        {
            public DepartmentItemsDataTable() : base("DepartmentItems", "SELECTDEPARTMENTPROC") { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new DepartmentItemsRow(builder);
        }

        public class DepartmentItemsRow : ScriptRow
        {
            internal DepartmentItemsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public string SELECTDEPARTMENTPROC => this.Proc;
        }
    }
}
