// The generated half of the CSA typed data set (from CSAInfoDataSet.xsd, which is not in the tree): the tables, columns
// and typed rows that the hand-written halves (CSAInfoDataSet_Base.cs, .2.cs) and CsaDataAccess, CsaPassword and the CSA
// importer use, each column of the type its callers give it. Only the members those files call are here.
namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.TypedDataSetsBase
{
    public partial class CSAInfoDataSet_Base : global::System.Data.DataSet {
        private ClientDataTable tableClient;
        private ClientGLDataTable tableClientGL;
        private AccountsDataTable tableAccounts;
        private Account_XXXXDataTable tableAccount_XXXX;
        private GL_Account_XXXXDataTable tableGL_Account_XXXX;
        private Balance_DefinitionsDataTable tableBalance_Definitions;
        private PeriodDatesDataTable tablePeriodDates;
        private TransactionJournalsDataTable tableTransactionJournals;
        private TransactionRecordsDataTable tableTransactionRecords;
        private BanksDataTable tableBanks;
        private DepartmentItemsDataTable tableDepartmentItems;
        private DeptItemAcctAssignmentDataTable tableDeptItemAcctAssignment;
        private NamesDataTable tableNames;
        public CSAInfoDataSet_Base() { this.DataSetName = "CSAInfoDataSet"; this.InitClass(); }
        public ClientDataTable Client => this.tableClient;
        public ClientGLDataTable ClientGL => this.tableClientGL;
        public AccountsDataTable Accounts => this.tableAccounts;
        public Account_XXXXDataTable Account_XXXX => this.tableAccount_XXXX;
        public GL_Account_XXXXDataTable GL_Account_XXXX => this.tableGL_Account_XXXX;
        public Balance_DefinitionsDataTable Balance_Definitions => this.tableBalance_Definitions;
        public PeriodDatesDataTable PeriodDates => this.tablePeriodDates;
        public TransactionJournalsDataTable TransactionJournals => this.tableTransactionJournals;
        public TransactionRecordsDataTable TransactionRecords => this.tableTransactionRecords;
        public BanksDataTable Banks => this.tableBanks;
        public DepartmentItemsDataTable DepartmentItems => this.tableDepartmentItems;
        public DeptItemAcctAssignmentDataTable DeptItemAcctAssignment => this.tableDeptItemAcctAssignment;
        private void InitClass() {
            this.tableClient = new ClientDataTable();
            base.Tables.Add(this.tableClient);
            this.tableClientGL = new ClientGLDataTable();
            base.Tables.Add(this.tableClientGL);
            this.tableAccounts = new AccountsDataTable();
            base.Tables.Add(this.tableAccounts);
            this.tableAccount_XXXX = new Account_XXXXDataTable();
            base.Tables.Add(this.tableAccount_XXXX);
            this.tableGL_Account_XXXX = new GL_Account_XXXXDataTable();
            base.Tables.Add(this.tableGL_Account_XXXX);
            this.tableBalance_Definitions = new Balance_DefinitionsDataTable();
            base.Tables.Add(this.tableBalance_Definitions);
            this.tablePeriodDates = new PeriodDatesDataTable();
            base.Tables.Add(this.tablePeriodDates);
            this.tableTransactionJournals = new TransactionJournalsDataTable();
            base.Tables.Add(this.tableTransactionJournals);
            this.tableTransactionRecords = new TransactionRecordsDataTable();
            base.Tables.Add(this.tableTransactionRecords);
            this.tableBanks = new BanksDataTable();
            base.Tables.Add(this.tableBanks);
            this.tableDepartmentItems = new DepartmentItemsDataTable();
            base.Tables.Add(this.tableDepartmentItems);
            this.tableDeptItemAcctAssignment = new DeptItemAcctAssignmentDataTable();
            base.Tables.Add(this.tableDeptItemAcctAssignment);
            this.tableNames = new NamesDataTable();
            base.Tables.Add(this.tableNames);
        }
        public partial class ClientDataTable : global::System.Data.TypedTableBase<ClientRow> {
            private global::System.Data.DataColumn columnPassword;
            private global::System.Data.DataColumn columnProtected;
            public ClientDataTable() { this.TableName = "Client"; this.InitClass(); }
            public global::System.Data.DataColumn PasswordColumn => this.columnPassword;
            public global::System.Data.DataColumn ProtectedColumn => this.columnProtected;
            public ClientRow this[int index] => (ClientRow)this.Rows[index];
            public ClientRow NewClientRow() => (ClientRow)this.NewRow();
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new ClientRow(builder);
            protected override global::System.Type GetRowType() => typeof(ClientRow);
            protected override global::System.Data.DataTable CreateInstance() => new ClientDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (ClientDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnPassword = base.Columns["Password"];
                this.columnProtected = base.Columns["Protected"];
            }
            private void InitClass() {
                base.Columns.Add("Name1", typeof(string));
                base.Columns.Add("ClientID", typeof(string));
                base.Columns.Add("Name2", typeof(string));
                base.Columns.Add("FedEmpID", typeof(string));
                base.Columns.Add("PrimaryEmail", typeof(string));
                base.Columns.Add("SecondaryEmail", typeof(string));
                base.Columns.Add("URL", typeof(string));
                this.columnPassword = new global::System.Data.DataColumn("Password", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPassword);
                base.Columns.Add("Address1", typeof(string));
                base.Columns.Add("Address2", typeof(string));
                base.Columns.Add("City", typeof(string));
                base.Columns.Add("StateKey", typeof(string));
                base.Columns.Add("PostalCode", typeof(string));
                base.Columns.Add("FirstName", typeof(string));
                base.Columns.Add("LastName", typeof(string));
                base.Columns.Add("JobTitle", typeof(string));
                base.Columns.Add("Email", typeof(string));
                base.Columns.Add("PhoneNumber", typeof(string));
                base.Columns.Add("Extension", typeof(string));
                base.Columns.Add("FaxNumber", typeof(string));
                base.Columns.Add("ClientGUID", typeof(System.Guid));
                base.Columns.Add("AccountID", typeof(int));
                base.Columns.Add("ClientEntityKey", typeof(int));
                base.Columns.Add("ProspectFlag", typeof(bool));
                base.Columns.Add("CreditHoldFlag", typeof(bool));
                base.Columns.Add("SyncUpdateDate", typeof(System.DateTime));
                base.Columns.Add("AddDate", typeof(System.DateTime));
                base.Columns.Add("AddUserKey", typeof(int));
                base.Columns.Add("UpdateDate", typeof(System.DateTime));
                base.Columns.Add("UpdateUserKey", typeof(int));
                base.Columns.Add("InactiveFlag", typeof(bool));
                this.columnProtected = new global::System.Data.DataColumn("Protected", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProtected);
            }
        }
        public partial class ClientRow : global::System.Data.DataRow {
            private readonly ClientDataTable tableClient;
            internal ClientRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableClient = (ClientDataTable)this.Table; }
            public string Password {
                get { try { return (string)this[this.tableClient.PasswordColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Password' in table 'Client' is DBNull.", e); } }
                set { this[this.tableClient.PasswordColumn] = value; }
            }
            public bool Protected {
                get { try { return (bool)this[this.tableClient.ProtectedColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Protected' in table 'Client' is DBNull.", e); } }
                set { this[this.tableClient.ProtectedColumn] = value; }
            }
            public bool IsPasswordNull() => this.IsNull(this.tableClient.PasswordColumn);
        }
        public partial class ClientGLDataTable : global::System.Data.TypedTableBase<ClientGLRow> {
            public ClientGLDataTable() { this.TableName = "ClientGL"; this.InitClass(); }
            public ClientGLRow NewClientGLRow() => (ClientGLRow)this.NewRow();
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new ClientGLRow(builder);
            protected override global::System.Type GetRowType() => typeof(ClientGLRow);
            protected override global::System.Data.DataTable CreateInstance() => new ClientGLDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (ClientGLDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
            }
            private void InitClass() {
                base.Columns.Add("GL_Periods", typeof(int));
                base.Columns.Add("Number_of_Periods_in_Year", typeof(int));
                base.Columns.Add("GL_Entity_Type", typeof(int));
                base.Columns.Add("Current_Fiscal_Year_End", typeof(System.DateTime));
                base.Columns.Add("Current_Period_End_Date", typeof(System.DateTime));
                base.Columns.Add("Number_Years_Balances", typeof(int));
                base.Columns.Add("Number_Years_Transactions", typeof(int));
                base.Columns.Add("Account_Mask", typeof(string));
                base.Columns.Add("Latest_Period_End_Date", typeof(System.DateTime));
            }
        }
        public partial class ClientGLRow : global::System.Data.DataRow {
            internal ClientGLRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class AccountsDataTable : global::System.Data.TypedTableBase<AccountsRow> {
            public AccountsDataTable() { this.TableName = "Accounts"; this.InitClass(); }
            public AccountsRow NewAccountsRow() => (AccountsRow)this.NewRow();
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new AccountsRow(builder);
            protected override global::System.Type GetRowType() => typeof(AccountsRow);
            protected override global::System.Data.DataTable CreateInstance() => new AccountsDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (AccountsDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
            }
            private void InitClass() {
                base.Columns.Add("AccountID", typeof(System.Guid));
                base.Columns.Add("AccountNumber", typeof(string));
                base.Columns.Add("AccountDescription", typeof(string));
                base.Columns.Add("AccountBeginningBalance", typeof(decimal));
                base.Columns.Add("AccountType", typeof(string));
                base.Columns.Add("AccountIsInactive", typeof(bool));
                base.Columns.Add("openingBalAsOf", typeof(System.DateTime));
                base.Columns.Add("Speciality", typeof(int));
                base.Columns.Add("CSATaxCode", typeof(string));
                base.Columns.Add("ClientGUID", typeof(System.Guid));
                base.Columns.Add("RowVer", typeof(int));
                base.Columns.Add("GL_Acct_SYSID", typeof(int));
                base.Columns.Add("GroupCode1", typeof(string));
                base.Columns.Add("GroupCode2", typeof(string));
                base.Columns.Add("GroupCode3", typeof(string));
                base.Columns.Add("GroupCode4", typeof(string));
                base.Columns.Add("GroupCode5", typeof(string));
                base.Columns.Add("GroupSubcode1", typeof(string));
                base.Columns.Add("GroupSubcode2", typeof(string));
                base.Columns.Add("GroupSubcode3", typeof(string));
                base.Columns.Add("GroupSubcode4", typeof(string));
                base.Columns.Add("GroupSubcode5", typeof(string));
            }
        }
        public partial class AccountsRow : global::System.Data.DataRow {
            internal AccountsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class Account_XXXXDataTable : global::System.Data.TypedTableBase<Account_XXXXRow> {
            public Account_XXXXDataTable() { this.TableName = "Account_XXXX"; this.InitClass(); }
            public Account_XXXXRow NewAccount_XXXXRow() => (Account_XXXXRow)this.NewRow();
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new Account_XXXXRow(builder);
            protected override global::System.Type GetRowType() => typeof(Account_XXXXRow);
            protected override global::System.Data.DataTable CreateInstance() => new Account_XXXXDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (Account_XXXXDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
            }
            private void InitClass() {
                base.Columns.Add("GL_Acct_SYSID", typeof(int));
                base.Columns.Add("IsBegBalanceRowToRetrieve", typeof(bool));
                base.Columns.Add("Period_Name", typeof(string));
                base.Columns.Add("Debit", typeof(decimal));
                base.Columns.Add("Credit", typeof(decimal));
                base.Columns.Add("Balance", typeof(decimal));
            }
        }
        public partial class Account_XXXXRow : global::System.Data.DataRow {
            internal Account_XXXXRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class GL_Account_XXXXDataTable : global::System.Data.TypedTableBase<GL_Account_XXXXRow> {
            public GL_Account_XXXXDataTable() { this.TableName = "GL_Account_XXXX"; this.InitClass(); }
            public GL_Account_XXXXRow NewGL_Account_XXXXRow() => (GL_Account_XXXXRow)this.NewRow();
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new GL_Account_XXXXRow(builder);
            protected override global::System.Type GetRowType() => typeof(GL_Account_XXXXRow);
            protected override global::System.Data.DataTable CreateInstance() => new GL_Account_XXXXDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (GL_Account_XXXXDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
            }
            private void InitClass() {
                base.Columns.Add("GL_Acct_SYSID", typeof(int));
                base.Columns.Add("IsBegBalanceRowToRetrieve", typeof(bool));
                base.Columns.Add("Period_Name", typeof(string));
                base.Columns.Add("UnAdjustedBalance", typeof(decimal));
                base.Columns.Add("Balance", typeof(decimal));
            }
        }
        public partial class GL_Account_XXXXRow : global::System.Data.DataRow {
            internal GL_Account_XXXXRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class Balance_DefinitionsDataTable : global::System.Data.TypedTableBase<Balance_DefinitionsRow> {
            public Balance_DefinitionsDataTable() { this.TableName = "Balance_Definitions"; this.InitClass(); }
            public Balance_DefinitionsRow NewBalance_DefinitionsRow() => (Balance_DefinitionsRow)this.NewRow();
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new Balance_DefinitionsRow(builder);
            protected override global::System.Type GetRowType() => typeof(Balance_DefinitionsRow);
            protected override global::System.Data.DataTable CreateInstance() => new Balance_DefinitionsDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (Balance_DefinitionsDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
            }
            private void InitClass() {
                base.Columns.Add("ID", typeof(int));
                base.Columns.Add("BalanceType", typeof(string));
                base.Columns.Add("BalanceEntries", typeof(string));
            }
        }
        public partial class Balance_DefinitionsRow : global::System.Data.DataRow {
            internal Balance_DefinitionsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class PeriodDatesDataTable {
            private global::System.Data.DataColumn columnIndex;
            private global::System.Data.DataColumn columnPeriod1_Date;
            private global::System.Data.DataColumn columnPeriod2_Date;
            private global::System.Data.DataColumn columnPeriod3_Date;
            private global::System.Data.DataColumn columnPeriod4_Date;
            private global::System.Data.DataColumn columnPeriod5_Date;
            private global::System.Data.DataColumn columnPeriod6_Date;
            private global::System.Data.DataColumn columnPeriod7_Date;
            private global::System.Data.DataColumn columnPeriod8_Date;
            private global::System.Data.DataColumn columnPeriod9_Date;
            private global::System.Data.DataColumn columnPeriod10_Date;
            private global::System.Data.DataColumn columnPeriod11_Date;
            private global::System.Data.DataColumn columnPeriod12_Date;
            private global::System.Data.DataColumn columnPeriod13_Date;
            private global::System.Data.DataColumn columnPeriod14_Date;
            private global::System.Data.DataColumn columnPeriod15_Date;
            private global::System.Data.DataColumn columnPeriod16_Date;
            private global::System.Data.DataColumn columnPeriod17_Date;
            private global::System.Data.DataColumn columnPeriod18_Date;
            private global::System.Data.DataColumn columnPeriod19_Date;
            private global::System.Data.DataColumn columnPeriod20_Date;
            private global::System.Data.DataColumn columnPeriod21_Date;
            private global::System.Data.DataColumn columnPeriod22_Date;
            private global::System.Data.DataColumn columnPeriod23_Date;
            private global::System.Data.DataColumn columnPeriod24_Date;
            private global::System.Data.DataColumn columnPeriod25_Date;
            private global::System.Data.DataColumn columnPeriod26_Date;
            private global::System.Data.DataColumn columnPeriod27_Date;
            private global::System.Data.DataColumn columnPeriod28_Date;
            private global::System.Data.DataColumn columnPeriod29_Date;
            private global::System.Data.DataColumn columnPeriod30_Date;
            private global::System.Data.DataColumn columnPeriod31_Date;
            private global::System.Data.DataColumn columnPeriod32_Date;
            private global::System.Data.DataColumn columnPeriod33_Date;
            private global::System.Data.DataColumn columnPeriod34_Date;
            private global::System.Data.DataColumn columnPeriod35_Date;
            private global::System.Data.DataColumn columnPeriod36_Date;
            private global::System.Data.DataColumn columnPeriod37_Date;
            private global::System.Data.DataColumn columnPeriod38_Date;
            private global::System.Data.DataColumn columnPeriod39_Date;
            private global::System.Data.DataColumn columnPeriod40_Date;
            private global::System.Data.DataColumn columnPeriod41_Date;
            private global::System.Data.DataColumn columnPeriod42_Date;
            private global::System.Data.DataColumn columnPeriod43_Date;
            private global::System.Data.DataColumn columnPeriod44_Date;
            private global::System.Data.DataColumn columnPeriod45_Date;
            private global::System.Data.DataColumn columnPeriod46_Date;
            private global::System.Data.DataColumn columnPeriod47_Date;
            private global::System.Data.DataColumn columnPeriod48_Date;
            private global::System.Data.DataColumn columnPeriod49_Date;
            private global::System.Data.DataColumn columnPeriod50_Date;
            private global::System.Data.DataColumn columnPeriod51_Date;
            private global::System.Data.DataColumn columnPeriod52_Date;
            private global::System.Data.DataColumn columnPeriod53_Date;
            private global::System.Data.DataColumn columnPeriod54_Date;
            private global::System.Data.DataColumn columnPeriod55_Date;
            private global::System.Data.DataColumn columnPeriod56_Date;
            private PeriodDatesRowChangeEventHandler periodRowChangingHandler;
            private PeriodDatesRowChangeEventHandler periodRowChangedHandler;
            private PeriodDatesRowChangeEventHandler periodRowDeletingHandler;
            private PeriodDatesRowChangeEventHandler periodRowDeletedHandler;
            public PeriodDatesDataTable() { this.TableName = "PeriodDates"; this.InitClass(); }
            public global::System.Data.DataColumn IndexColumn => this.columnIndex;
            public global::System.Data.DataColumn Period1_DateColumn => this.columnPeriod1_Date;
            public global::System.Data.DataColumn Period2_DateColumn => this.columnPeriod2_Date;
            public global::System.Data.DataColumn Period3_DateColumn => this.columnPeriod3_Date;
            public global::System.Data.DataColumn Period4_DateColumn => this.columnPeriod4_Date;
            public global::System.Data.DataColumn Period5_DateColumn => this.columnPeriod5_Date;
            public global::System.Data.DataColumn Period6_DateColumn => this.columnPeriod6_Date;
            public global::System.Data.DataColumn Period7_DateColumn => this.columnPeriod7_Date;
            public global::System.Data.DataColumn Period8_DateColumn => this.columnPeriod8_Date;
            public global::System.Data.DataColumn Period9_DateColumn => this.columnPeriod9_Date;
            public global::System.Data.DataColumn Period10_DateColumn => this.columnPeriod10_Date;
            public global::System.Data.DataColumn Period11_DateColumn => this.columnPeriod11_Date;
            public global::System.Data.DataColumn Period12_DateColumn => this.columnPeriod12_Date;
            public global::System.Data.DataColumn Period13_DateColumn => this.columnPeriod13_Date;
            public global::System.Data.DataColumn Period14_DateColumn => this.columnPeriod14_Date;
            public global::System.Data.DataColumn Period15_DateColumn => this.columnPeriod15_Date;
            public global::System.Data.DataColumn Period16_DateColumn => this.columnPeriod16_Date;
            public global::System.Data.DataColumn Period17_DateColumn => this.columnPeriod17_Date;
            public global::System.Data.DataColumn Period18_DateColumn => this.columnPeriod18_Date;
            public global::System.Data.DataColumn Period19_DateColumn => this.columnPeriod19_Date;
            public global::System.Data.DataColumn Period20_DateColumn => this.columnPeriod20_Date;
            public global::System.Data.DataColumn Period21_DateColumn => this.columnPeriod21_Date;
            public global::System.Data.DataColumn Period22_DateColumn => this.columnPeriod22_Date;
            public global::System.Data.DataColumn Period23_DateColumn => this.columnPeriod23_Date;
            public global::System.Data.DataColumn Period24_DateColumn => this.columnPeriod24_Date;
            public global::System.Data.DataColumn Period25_DateColumn => this.columnPeriod25_Date;
            public global::System.Data.DataColumn Period26_DateColumn => this.columnPeriod26_Date;
            public global::System.Data.DataColumn Period27_DateColumn => this.columnPeriod27_Date;
            public global::System.Data.DataColumn Period28_DateColumn => this.columnPeriod28_Date;
            public global::System.Data.DataColumn Period29_DateColumn => this.columnPeriod29_Date;
            public global::System.Data.DataColumn Period30_DateColumn => this.columnPeriod30_Date;
            public global::System.Data.DataColumn Period31_DateColumn => this.columnPeriod31_Date;
            public global::System.Data.DataColumn Period32_DateColumn => this.columnPeriod32_Date;
            public global::System.Data.DataColumn Period33_DateColumn => this.columnPeriod33_Date;
            public global::System.Data.DataColumn Period34_DateColumn => this.columnPeriod34_Date;
            public global::System.Data.DataColumn Period35_DateColumn => this.columnPeriod35_Date;
            public global::System.Data.DataColumn Period36_DateColumn => this.columnPeriod36_Date;
            public global::System.Data.DataColumn Period37_DateColumn => this.columnPeriod37_Date;
            public global::System.Data.DataColumn Period38_DateColumn => this.columnPeriod38_Date;
            public global::System.Data.DataColumn Period39_DateColumn => this.columnPeriod39_Date;
            public global::System.Data.DataColumn Period40_DateColumn => this.columnPeriod40_Date;
            public global::System.Data.DataColumn Period41_DateColumn => this.columnPeriod41_Date;
            public global::System.Data.DataColumn Period42_DateColumn => this.columnPeriod42_Date;
            public global::System.Data.DataColumn Period43_DateColumn => this.columnPeriod43_Date;
            public global::System.Data.DataColumn Period44_DateColumn => this.columnPeriod44_Date;
            public global::System.Data.DataColumn Period45_DateColumn => this.columnPeriod45_Date;
            public global::System.Data.DataColumn Period46_DateColumn => this.columnPeriod46_Date;
            public global::System.Data.DataColumn Period47_DateColumn => this.columnPeriod47_Date;
            public global::System.Data.DataColumn Period48_DateColumn => this.columnPeriod48_Date;
            public global::System.Data.DataColumn Period49_DateColumn => this.columnPeriod49_Date;
            public global::System.Data.DataColumn Period50_DateColumn => this.columnPeriod50_Date;
            public global::System.Data.DataColumn Period51_DateColumn => this.columnPeriod51_Date;
            public global::System.Data.DataColumn Period52_DateColumn => this.columnPeriod52_Date;
            public global::System.Data.DataColumn Period53_DateColumn => this.columnPeriod53_Date;
            public global::System.Data.DataColumn Period54_DateColumn => this.columnPeriod54_Date;
            public global::System.Data.DataColumn Period55_DateColumn => this.columnPeriod55_Date;
            public global::System.Data.DataColumn Period56_DateColumn => this.columnPeriod56_Date;
            public PeriodDatesRow this[int index] => (PeriodDatesRow)this.Rows[index];
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); this.periodRowDeletingHandler?.Invoke(this, new PeriodDatesRowChangeEvent((PeriodDatesRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); this.periodRowDeletedHandler?.Invoke(this, new PeriodDatesRowChangeEvent((PeriodDatesRow)e.Row, e.Action)); }
        }
        public delegate void PeriodDatesRowChangeEventHandler(object sender, PeriodDatesRowChangeEvent e);
        public class PeriodDatesRowChangeEvent : global::System.EventArgs {
            public PeriodDatesRowChangeEvent(PeriodDatesRow row, global::System.Data.DataRowAction action) { this.Row = row; this.Action = action; }
            public PeriodDatesRow Row { get; }
            public global::System.Data.DataRowAction Action { get; }
        }
        public partial class PeriodDatesRow : global::System.Data.DataRow {
            internal PeriodDatesRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class TransactionJournalsDataTable : global::System.Data.TypedTableBase<TransactionJournalsRow> {
            private global::System.Data.DataColumn columnOriginalCSAJournal;
            public TransactionJournalsDataTable() { this.TableName = "TransactionJournals"; this.InitClass(); }
            public global::System.Data.DataColumn OriginalCSAJournalColumn => this.columnOriginalCSAJournal;
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new TransactionJournalsRow(builder);
            protected override global::System.Type GetRowType() => typeof(TransactionJournalsRow);
            protected override global::System.Data.DataTable CreateInstance() => new TransactionJournalsDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (TransactionJournalsDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnOriginalCSAJournal = base.Columns["OriginalCSAJournal"];
            }
            private void InitClass() {
                this.columnOriginalCSAJournal = new global::System.Data.DataColumn("OriginalCSAJournal", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOriginalCSAJournal);
            }
        }
        public partial class TransactionJournalsRow : global::System.Data.DataRow {
            private readonly TransactionJournalsDataTable tableTransactionJournals;
            internal TransactionJournalsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTransactionJournals = (TransactionJournalsDataTable)this.Table; }
            public string OriginalCSAJournal {
                get { try { return (string)this[this.tableTransactionJournals.OriginalCSAJournalColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'OriginalCSAJournal' in table 'TransactionJournals' is DBNull.", e); } }
                set { this[this.tableTransactionJournals.OriginalCSAJournalColumn] = value; }
            }
        }
        public partial class TransactionRecordsDataTable : global::System.Data.TypedTableBase<TransactionRecordsRow> {
            public TransactionRecordsDataTable() { this.TableName = "TransactionRecords"; this.InitClass(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new TransactionRecordsRow(builder);
            protected override global::System.Type GetRowType() => typeof(TransactionRecordsRow);
            protected override global::System.Data.DataTable CreateInstance() => new TransactionRecordsDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (TransactionRecordsDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
            }
            private void InitClass() {
            }
        }
        public partial class TransactionRecordsRow : global::System.Data.DataRow {
            internal TransactionRecordsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class BanksDataTable : global::System.Data.TypedTableBase<BanksRow> {
            private global::System.Data.DataColumn columnCheckbookName;
            public BanksDataTable() { this.TableName = "Banks"; this.InitClass(); }
            public global::System.Data.DataColumn CheckbookNameColumn => this.columnCheckbookName;
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new BanksRow(builder);
            protected override global::System.Type GetRowType() => typeof(BanksRow);
            protected override global::System.Data.DataTable CreateInstance() => new BanksDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (BanksDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnCheckbookName = base.Columns["CheckbookName"];
            }
            private void InitClass() {
                this.columnCheckbookName = new global::System.Data.DataColumn("CheckbookName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCheckbookName);
            }
        }
        public partial class BanksRow : global::System.Data.DataRow {
            private readonly BanksDataTable tableBanks;
            internal BanksRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableBanks = (BanksDataTable)this.Table; }
            public string CheckbookName {
                get { try { return (string)this[this.tableBanks.CheckbookNameColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CheckbookName' in table 'Banks' is DBNull.", e); } }
                set { this[this.tableBanks.CheckbookNameColumn] = value; }
            }
        }
        public partial class DepartmentItemsDataTable : global::System.Data.TypedTableBase<DepartmentItemsRow> {
            public DepartmentItemsDataTable() { this.TableName = "DepartmentItems"; this.InitClass(); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new DepartmentItemsRow(builder);
            protected override global::System.Type GetRowType() => typeof(DepartmentItemsRow);
            protected override global::System.Data.DataTable CreateInstance() => new DepartmentItemsDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (DepartmentItemsDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
            }
            private void InitClass() {
                base.Columns.Add("DeptItemGuid", typeof(System.Guid));
            }
        }
        public partial class DepartmentItemsRow : global::System.Data.DataRow {
            internal DepartmentItemsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class DeptItemAcctAssignmentDataTable : global::System.Data.TypedTableBase<DeptItemAcctAssignmentRow> {
            private global::System.Data.DataColumn columnDeptItemAcctAssignGuid;
            private global::System.Data.DataColumn columnDeptItemGuid;
            private global::System.Data.DataColumn columnAccountID;
            private global::System.Data.DataColumn columnAllowOverride;
            private global::System.Data.DataColumn columnRowVer;
            public DeptItemAcctAssignmentDataTable() { this.TableName = "DeptItemAcctAssignment"; this.InitClass(); }
            public global::System.Data.DataColumn DeptItemAcctAssignGuidColumn => this.columnDeptItemAcctAssignGuid;
            public global::System.Data.DataColumn DeptItemGuidColumn => this.columnDeptItemGuid;
            public global::System.Data.DataColumn AccountIDColumn => this.columnAccountID;
            public global::System.Data.DataColumn AllowOverrideColumn => this.columnAllowOverride;
            public global::System.Data.DataColumn RowVerColumn => this.columnRowVer;
            public DeptItemAcctAssignmentRow NewDeptItemAcctAssignmentRow() => (DeptItemAcctAssignmentRow)this.NewRow();
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new DeptItemAcctAssignmentRow(builder);
            protected override global::System.Type GetRowType() => typeof(DeptItemAcctAssignmentRow);
            protected override global::System.Data.DataTable CreateInstance() => new DeptItemAcctAssignmentDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (DeptItemAcctAssignmentDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnDeptItemAcctAssignGuid = base.Columns["DeptItemAcctAssignGuid"];
                this.columnDeptItemGuid = base.Columns["DeptItemGuid"];
                this.columnAccountID = base.Columns["AccountID"];
                this.columnAllowOverride = base.Columns["AllowOverride"];
                this.columnRowVer = base.Columns["RowVer"];
            }
            private void InitClass() {
                this.columnDeptItemAcctAssignGuid = new global::System.Data.DataColumn("DeptItemAcctAssignGuid", typeof(System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeptItemAcctAssignGuid);
                this.columnDeptItemGuid = new global::System.Data.DataColumn("DeptItemGuid", typeof(System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeptItemGuid);
                this.columnAccountID = new global::System.Data.DataColumn("AccountID", typeof(System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccountID);
                this.columnAllowOverride = new global::System.Data.DataColumn("AllowOverride", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAllowOverride);
                this.columnRowVer = new global::System.Data.DataColumn("RowVer", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRowVer);
            }
        }
        public partial class DeptItemAcctAssignmentRow : global::System.Data.DataRow {
            private readonly DeptItemAcctAssignmentDataTable tableDeptItemAcctAssignment;
            internal DeptItemAcctAssignmentRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableDeptItemAcctAssignment = (DeptItemAcctAssignmentDataTable)this.Table; }
            public System.Guid DeptItemAcctAssignGuid {
                get { try { return (System.Guid)this[this.tableDeptItemAcctAssignment.DeptItemAcctAssignGuidColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DeptItemAcctAssignGuid' in table 'DeptItemAcctAssignment' is DBNull.", e); } }
                set { this[this.tableDeptItemAcctAssignment.DeptItemAcctAssignGuidColumn] = value; }
            }
            public System.Guid DeptItemGuid {
                get { try { return (System.Guid)this[this.tableDeptItemAcctAssignment.DeptItemGuidColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DeptItemGuid' in table 'DeptItemAcctAssignment' is DBNull.", e); } }
                set { this[this.tableDeptItemAcctAssignment.DeptItemGuidColumn] = value; }
            }
            public System.Guid AccountID {
                get { try { return (System.Guid)this[this.tableDeptItemAcctAssignment.AccountIDColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AccountID' in table 'DeptItemAcctAssignment' is DBNull.", e); } }
                set { this[this.tableDeptItemAcctAssignment.AccountIDColumn] = value; }
            }
            public bool AllowOverride {
                get { try { return (bool)this[this.tableDeptItemAcctAssignment.AllowOverrideColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AllowOverride' in table 'DeptItemAcctAssignment' is DBNull.", e); } }
                set { this[this.tableDeptItemAcctAssignment.AllowOverrideColumn] = value; }
            }
            public int RowVer {
                get { try { return (int)this[this.tableDeptItemAcctAssignment.RowVerColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RowVer' in table 'DeptItemAcctAssignment' is DBNull.", e); } }
                set { this[this.tableDeptItemAcctAssignment.RowVerColumn] = value; }
            }
        }
        public partial class NamesDataTable : global::System.Data.TypedTableBase<NamesRow> {
            private global::System.Data.DataColumn columnMI;
            private global::System.Data.DataColumn columnPhoneNumber;
            private global::System.Data.DataColumn columnSSN;
            private global::System.Data.DataColumn columnAddress;
            private global::System.Data.DataColumn columnCity;
            private global::System.Data.DataColumn columnState;
            private global::System.Data.DataColumn columnZip;
            private global::System.Data.DataColumn columnContactName;
            private global::System.Data.DataColumn columnContactEmail;
            private global::System.Data.DataColumn columnEmp_SYSID;
            private global::System.Data.DataColumn columnAreaCode;
            private global::System.Data.DataColumn columnCategoryName;
            private global::System.Data.DataColumn columnMaritalStatus;
            private global::System.Data.DataColumn columnEmployeeID;
            private global::System.Data.DataColumn columnIsBox13Statutory;
            private global::System.Data.DataColumn columnIsBox13Retirement;
            private global::System.Data.DataColumn columnIsBox13SickPay;
            private global::System.Data.DataColumn columnEICCredit;
            private global::System.Data.DataColumn columnCategoryID;
            private global::System.Data.DataColumn columnCategoryNameID;
            private global::System.Data.DataColumn columnOpeningBalance;
            private global::System.Data.DataColumn columnOpenBalAsOf;
            public NamesDataTable() { this.TableName = "Names"; this.InitClass(); }
            public global::System.Data.DataColumn MIColumn => this.columnMI;
            public global::System.Data.DataColumn PhoneNumberColumn => this.columnPhoneNumber;
            public global::System.Data.DataColumn SSNColumn => this.columnSSN;
            public global::System.Data.DataColumn AddressColumn => this.columnAddress;
            public global::System.Data.DataColumn CityColumn => this.columnCity;
            public global::System.Data.DataColumn StateColumn => this.columnState;
            public global::System.Data.DataColumn ZipColumn => this.columnZip;
            public global::System.Data.DataColumn ContactNameColumn => this.columnContactName;
            public global::System.Data.DataColumn ContactEmailColumn => this.columnContactEmail;
            public global::System.Data.DataColumn Emp_SYSIDColumn => this.columnEmp_SYSID;
            public global::System.Data.DataColumn AreaCodeColumn => this.columnAreaCode;
            public global::System.Data.DataColumn CategoryNameColumn => this.columnCategoryName;
            public global::System.Data.DataColumn MaritalStatusColumn => this.columnMaritalStatus;
            public global::System.Data.DataColumn EmployeeIDColumn => this.columnEmployeeID;
            public global::System.Data.DataColumn IsBox13StatutoryColumn => this.columnIsBox13Statutory;
            public global::System.Data.DataColumn IsBox13RetirementColumn => this.columnIsBox13Retirement;
            public global::System.Data.DataColumn IsBox13SickPayColumn => this.columnIsBox13SickPay;
            public global::System.Data.DataColumn EICCreditColumn => this.columnEICCredit;
            public global::System.Data.DataColumn CategoryIDColumn => this.columnCategoryID;
            public global::System.Data.DataColumn CategoryNameIDColumn => this.columnCategoryNameID;
            public global::System.Data.DataColumn OpeningBalanceColumn => this.columnOpeningBalance;
            public global::System.Data.DataColumn OpenBalAsOfColumn => this.columnOpenBalAsOf;
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new NamesRow(builder);
            protected override global::System.Type GetRowType() => typeof(NamesRow);
            protected override global::System.Data.DataTable CreateInstance() => new NamesDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (NamesDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnMI = base.Columns["MI"];
                this.columnPhoneNumber = base.Columns["PhoneNumber"];
                this.columnSSN = base.Columns["SSN"];
                this.columnAddress = base.Columns["Address"];
                this.columnCity = base.Columns["City"];
                this.columnState = base.Columns["State"];
                this.columnZip = base.Columns["Zip"];
                this.columnContactName = base.Columns["ContactName"];
                this.columnContactEmail = base.Columns["ContactEmail"];
                this.columnEmp_SYSID = base.Columns["Emp_SYSID"];
                this.columnAreaCode = base.Columns["AreaCode"];
                this.columnCategoryName = base.Columns["CategoryName"];
                this.columnMaritalStatus = base.Columns["MaritalStatus"];
                this.columnEmployeeID = base.Columns["EmployeeID"];
                this.columnIsBox13Statutory = base.Columns["IsBox13Statutory"];
                this.columnIsBox13Retirement = base.Columns["IsBox13Retirement"];
                this.columnIsBox13SickPay = base.Columns["IsBox13SickPay"];
                this.columnEICCredit = base.Columns["EICCredit"];
                this.columnCategoryID = base.Columns["CategoryID"];
                this.columnCategoryNameID = base.Columns["CategoryNameID"];
                this.columnOpeningBalance = base.Columns["OpeningBalance"];
                this.columnOpenBalAsOf = base.Columns["OpenBalAsOf"];
            }
            private void InitClass() {
                this.columnMI = new global::System.Data.DataColumn("MI", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMI);
                this.columnPhoneNumber = new global::System.Data.DataColumn("PhoneNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPhoneNumber);
                this.columnSSN = new global::System.Data.DataColumn("SSN", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSSN);
                this.columnAddress = new global::System.Data.DataColumn("Address", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAddress);
                this.columnCity = new global::System.Data.DataColumn("City", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCity);
                this.columnState = new global::System.Data.DataColumn("State", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnState);
                this.columnZip = new global::System.Data.DataColumn("Zip", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZip);
                this.columnContactName = new global::System.Data.DataColumn("ContactName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnContactName);
                this.columnContactEmail = new global::System.Data.DataColumn("ContactEmail", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnContactEmail);
                this.columnEmp_SYSID = new global::System.Data.DataColumn("Emp_SYSID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmp_SYSID);
                this.columnAreaCode = new global::System.Data.DataColumn("AreaCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAreaCode);
                this.columnCategoryName = new global::System.Data.DataColumn("CategoryName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategoryName);
                this.columnMaritalStatus = new global::System.Data.DataColumn("MaritalStatus", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaritalStatus);
                this.columnEmployeeID = new global::System.Data.DataColumn("EmployeeID", typeof(System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmployeeID);
                this.columnIsBox13Statutory = new global::System.Data.DataColumn("IsBox13Statutory", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsBox13Statutory);
                this.columnIsBox13Retirement = new global::System.Data.DataColumn("IsBox13Retirement", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsBox13Retirement);
                this.columnIsBox13SickPay = new global::System.Data.DataColumn("IsBox13SickPay", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsBox13SickPay);
                this.columnEICCredit = new global::System.Data.DataColumn("EICCredit", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEICCredit);
                this.columnCategoryID = new global::System.Data.DataColumn("CategoryID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategoryID);
                this.columnCategoryNameID = new global::System.Data.DataColumn("CategoryNameID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategoryNameID);
                this.columnOpeningBalance = new global::System.Data.DataColumn("OpeningBalance", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOpeningBalance);
                this.columnOpenBalAsOf = new global::System.Data.DataColumn("OpenBalAsOf", typeof(System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOpenBalAsOf);
            }
        }
        public partial class NamesRow {
            private readonly NamesDataTable tableNames;
            internal NamesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableNames = (NamesDataTable)this.Table; }
        }
    }
}
