// The generated CSA field-map data set (from CsaFieldMappings.xsd, not in the tree): for each field (DBFields name) its
// column, table, UI name, character set, length, type and Power Merge / XBRL names, the UI names per country, and the
// payroll filters of a field's details. CsaDbFieldHelper fills it from the embedded CsaFieldMappings.xml, which is not in
// the tree either.
namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data
{
    public partial class CsaFieldMappings : global::System.Data.DataSet {
        private DBFieldInfoDataTable tableDBFieldInfo;
        private UINameInfoDataTable tableUINameInfo;
        private FieldDetailsDataTable tableFieldDetails;
        private PayrollFilterDataTable tablePayrollFilter;
        public CsaFieldMappings() { this.DataSetName = "CsaFieldMappings"; this.InitClass(); }
        public DBFieldInfoDataTable DBFieldInfo => this.tableDBFieldInfo;
        public UINameInfoDataTable UINameInfo => this.tableUINameInfo;
        public FieldDetailsDataTable FieldDetails => this.tableFieldDetails;
        public PayrollFilterDataTable PayrollFilter => this.tablePayrollFilter;
        private void InitClass() {
            this.tableDBFieldInfo = new DBFieldInfoDataTable();
            base.Tables.Add(this.tableDBFieldInfo);
            this.tableUINameInfo = new UINameInfoDataTable();
            base.Tables.Add(this.tableUINameInfo);
            this.tableFieldDetails = new FieldDetailsDataTable();
            base.Tables.Add(this.tableFieldDetails);
            this.tablePayrollFilter = new PayrollFilterDataTable();
            base.Tables.Add(this.tablePayrollFilter);
            this.Relations.Add(new global::System.Data.DataRelation("DBFieldInfo_FieldDetails", this.tableDBFieldInfo.FieldIDColumn, this.tableFieldDetails.FieldIDColumn, false));
            this.Relations.Add(new global::System.Data.DataRelation("FieldDetails_PayrollFilter", this.tableFieldDetails.FieldDetails_IdColumn, this.tablePayrollFilter.FieldDetails_IdColumn, false));
        }
        public partial class DBFieldInfoDataTable : global::System.Data.TypedTableBase<DBFieldInfoRow> {
            private global::System.Data.DataColumn columnFieldID;
            private global::System.Data.DataColumn columnFieldName;
            private global::System.Data.DataColumn columnActualDBFieldName;
            private global::System.Data.DataColumn columnTableName;
            private global::System.Data.DataColumn columnUIName;
            private global::System.Data.DataColumn columnCharacterSet;
            private global::System.Data.DataColumn columnLength;
            private global::System.Data.DataColumn columnFieldType;
            private global::System.Data.DataColumn columnIsCalcField;
            private global::System.Data.DataColumn columnIsMappedToPM;
            private global::System.Data.DataColumn columnPMFieldMappingName;
            private global::System.Data.DataColumn columnXBRLMappingName;
            public DBFieldInfoDataTable() { this.TableName = "DBFieldInfo"; this.InitClass(); }
            public global::System.Data.DataColumn FieldIDColumn => this.columnFieldID;
            public global::System.Data.DataColumn FieldNameColumn => this.columnFieldName;
            public global::System.Data.DataColumn ActualDBFieldNameColumn => this.columnActualDBFieldName;
            public global::System.Data.DataColumn TableNameColumn => this.columnTableName;
            public global::System.Data.DataColumn UINameColumn => this.columnUIName;
            public global::System.Data.DataColumn CharacterSetColumn => this.columnCharacterSet;
            public global::System.Data.DataColumn LengthColumn => this.columnLength;
            public global::System.Data.DataColumn FieldTypeColumn => this.columnFieldType;
            public global::System.Data.DataColumn IsCalcFieldColumn => this.columnIsCalcField;
            public global::System.Data.DataColumn IsMappedToPMColumn => this.columnIsMappedToPM;
            public global::System.Data.DataColumn PMFieldMappingNameColumn => this.columnPMFieldMappingName;
            public global::System.Data.DataColumn XBRLMappingNameColumn => this.columnXBRLMappingName;
            public DBFieldInfoRow FindByFieldID(string FieldID) => (DBFieldInfoRow)this.Rows.Find(new object[] { FieldID });
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new DBFieldInfoRow(builder);
            protected override global::System.Type GetRowType() => typeof(DBFieldInfoRow);
            protected override global::System.Data.DataTable CreateInstance() => new DBFieldInfoDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (DBFieldInfoDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnFieldID = base.Columns["FieldID"];
                this.columnFieldName = base.Columns["FieldName"];
                this.columnActualDBFieldName = base.Columns["ActualDBFieldName"];
                this.columnTableName = base.Columns["TableName"];
                this.columnUIName = base.Columns["UIName"];
                this.columnCharacterSet = base.Columns["CharacterSet"];
                this.columnLength = base.Columns["Length"];
                this.columnFieldType = base.Columns["FieldType"];
                this.columnIsCalcField = base.Columns["IsCalcField"];
                this.columnIsMappedToPM = base.Columns["IsMappedToPM"];
                this.columnPMFieldMappingName = base.Columns["PMFieldMappingName"];
                this.columnXBRLMappingName = base.Columns["XBRLMappingName"];
            }
            private void InitClass() {
                this.columnFieldID = new global::System.Data.DataColumn("FieldID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFieldID);
                this.columnFieldName = new global::System.Data.DataColumn("FieldName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFieldName);
                this.columnActualDBFieldName = new global::System.Data.DataColumn("ActualDBFieldName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnActualDBFieldName);
                this.columnTableName = new global::System.Data.DataColumn("TableName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTableName);
                this.columnUIName = new global::System.Data.DataColumn("UIName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUIName);
                this.columnCharacterSet = new global::System.Data.DataColumn("CharacterSet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCharacterSet);
                this.columnLength = new global::System.Data.DataColumn("Length", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLength);
                this.columnFieldType = new global::System.Data.DataColumn("FieldType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFieldType);
                this.columnIsCalcField = new global::System.Data.DataColumn("IsCalcField", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsCalcField);
                this.columnIsMappedToPM = new global::System.Data.DataColumn("IsMappedToPM", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsMappedToPM);
                this.columnPMFieldMappingName = new global::System.Data.DataColumn("PMFieldMappingName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPMFieldMappingName);
                this.columnXBRLMappingName = new global::System.Data.DataColumn("XBRLMappingName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnXBRLMappingName);
                this.PrimaryKey = new[] { this.columnFieldID };
            }
        }
        public partial class DBFieldInfoRow : global::System.Data.DataRow {
            private readonly DBFieldInfoDataTable tableDBFieldInfo;
            internal DBFieldInfoRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableDBFieldInfo = (DBFieldInfoDataTable)this.Table; }
            public string FieldID {
                get { try { return (string)this[this.tableDBFieldInfo.FieldIDColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FieldID' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.FieldIDColumn] = value; }
            }
            public string FieldName {
                get { try { return (string)this[this.tableDBFieldInfo.FieldNameColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FieldName' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.FieldNameColumn] = value; }
            }
            public string ActualDBFieldName {
                get { try { return (string)this[this.tableDBFieldInfo.ActualDBFieldNameColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ActualDBFieldName' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.ActualDBFieldNameColumn] = value; }
            }
            public string TableName {
                get { try { return (string)this[this.tableDBFieldInfo.TableNameColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'TableName' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.TableNameColumn] = value; }
            }
            public string UIName {
                get { try { return (string)this[this.tableDBFieldInfo.UINameColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UIName' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.UINameColumn] = value; }
            }
            public int CharacterSet {
                get { try { return (int)this[this.tableDBFieldInfo.CharacterSetColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CharacterSet' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.CharacterSetColumn] = value; }
            }
            public int Length {
                get { try { return (int)this[this.tableDBFieldInfo.LengthColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Length' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.LengthColumn] = value; }
            }
            public string FieldType {
                get { try { return (string)this[this.tableDBFieldInfo.FieldTypeColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FieldType' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.FieldTypeColumn] = value; }
            }
            public bool IsCalcField {
                get { try { return (bool)this[this.tableDBFieldInfo.IsCalcFieldColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IsCalcField' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.IsCalcFieldColumn] = value; }
            }
            public bool IsMappedToPM {
                get { try { return (bool)this[this.tableDBFieldInfo.IsMappedToPMColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IsMappedToPM' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.IsMappedToPMColumn] = value; }
            }
            public string PMFieldMappingName {
                get { try { return (string)this[this.tableDBFieldInfo.PMFieldMappingNameColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PMFieldMappingName' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.PMFieldMappingNameColumn] = value; }
            }
            public string XBRLMappingName {
                get { try { return (string)this[this.tableDBFieldInfo.XBRLMappingNameColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'XBRLMappingName' in table 'DBFieldInfo' is DBNull.", e); } }
                set { this[this.tableDBFieldInfo.XBRLMappingNameColumn] = value; }
            }
            public FieldDetailsRow[] GetFieldDetailsRows() => (FieldDetailsRow[])this.GetChildRows(this.Table.ChildRelations["DBFieldInfo_FieldDetails"]);
        }
        public partial class UINameInfoDataTable : global::System.Data.TypedTableBase<UINameInfoRow> {
            private global::System.Data.DataColumn columnFieldID;
            private global::System.Data.DataColumn columnCountry;
            private global::System.Data.DataColumn columnUIName;
            public UINameInfoDataTable() { this.TableName = "UINameInfo"; this.InitClass(); }
            public global::System.Data.DataColumn FieldIDColumn => this.columnFieldID;
            public global::System.Data.DataColumn CountryColumn => this.columnCountry;
            public global::System.Data.DataColumn UINameColumn => this.columnUIName;
            public UINameInfoRow FindByFieldIDCountry(string FieldID, string Country) => (UINameInfoRow)this.Rows.Find(new object[] { FieldID, Country });
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new UINameInfoRow(builder);
            protected override global::System.Type GetRowType() => typeof(UINameInfoRow);
            protected override global::System.Data.DataTable CreateInstance() => new UINameInfoDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (UINameInfoDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnFieldID = base.Columns["FieldID"];
                this.columnCountry = base.Columns["Country"];
                this.columnUIName = base.Columns["UIName"];
            }
            private void InitClass() {
                this.columnFieldID = new global::System.Data.DataColumn("FieldID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFieldID);
                this.columnCountry = new global::System.Data.DataColumn("Country", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCountry);
                this.columnUIName = new global::System.Data.DataColumn("UIName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUIName);
                this.PrimaryKey = new[] { this.columnFieldID, this.columnCountry };
            }
        }
        public partial class UINameInfoRow : global::System.Data.DataRow {
            private readonly UINameInfoDataTable tableUINameInfo;
            internal UINameInfoRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUINameInfo = (UINameInfoDataTable)this.Table; }
            public string UIName {
                get { try { return (string)this[this.tableUINameInfo.UINameColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UIName' in table 'UINameInfo' is DBNull.", e); } }
                set { this[this.tableUINameInfo.UINameColumn] = value; }
            }
        }
        public partial class FieldDetailsDataTable : global::System.Data.TypedTableBase<FieldDetailsRow> {
            private global::System.Data.DataColumn columnFieldDetails_Id;
            private global::System.Data.DataColumn columnFieldID;
            public FieldDetailsDataTable() { this.TableName = "FieldDetails"; this.InitClass(); }
            public global::System.Data.DataColumn FieldDetails_IdColumn => this.columnFieldDetails_Id;
            public global::System.Data.DataColumn FieldIDColumn => this.columnFieldID;
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new FieldDetailsRow(builder);
            protected override global::System.Type GetRowType() => typeof(FieldDetailsRow);
            protected override global::System.Data.DataTable CreateInstance() => new FieldDetailsDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (FieldDetailsDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnFieldDetails_Id = base.Columns["FieldDetails_Id"];
                this.columnFieldID = base.Columns["FieldID"];
            }
            private void InitClass() {
                this.columnFieldDetails_Id = new global::System.Data.DataColumn("FieldDetails_Id", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFieldDetails_Id);
                this.columnFieldID = new global::System.Data.DataColumn("FieldID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFieldID);
            }
        }
        public partial class FieldDetailsRow : global::System.Data.DataRow {
            internal FieldDetailsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public PayrollFilterRow[] GetPayrollFilterRows() => (PayrollFilterRow[])this.GetChildRows(this.Table.ChildRelations["FieldDetails_PayrollFilter"]);
        }
        public partial class PayrollFilterDataTable : global::System.Data.TypedTableBase<PayrollFilterRow> {
            private global::System.Data.DataColumn columnFieldDetails_Id;
            private global::System.Data.DataColumn columnFilterKey;
            private global::System.Data.DataColumn columnFilterValue;
            public PayrollFilterDataTable() { this.TableName = "PayrollFilter"; this.InitClass(); }
            public global::System.Data.DataColumn FieldDetails_IdColumn => this.columnFieldDetails_Id;
            public global::System.Data.DataColumn FilterKeyColumn => this.columnFilterKey;
            public global::System.Data.DataColumn FilterValueColumn => this.columnFilterValue;
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new PayrollFilterRow(builder);
            protected override global::System.Type GetRowType() => typeof(PayrollFilterRow);
            protected override global::System.Data.DataTable CreateInstance() => new PayrollFilterDataTable();
            public override global::System.Data.DataTable Clone() { var cln = (PayrollFilterDataTable)base.Clone(); cln.InitVars(); return cln; }
            internal void InitVars() {
                this.columnFieldDetails_Id = base.Columns["FieldDetails_Id"];
                this.columnFilterKey = base.Columns["FilterKey"];
                this.columnFilterValue = base.Columns["FilterValue"];
            }
            private void InitClass() {
                this.columnFieldDetails_Id = new global::System.Data.DataColumn("FieldDetails_Id", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFieldDetails_Id);
                this.columnFilterKey = new global::System.Data.DataColumn("FilterKey", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilterKey);
                this.columnFilterValue = new global::System.Data.DataColumn("FilterValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilterValue);
            }
        }
        public partial class PayrollFilterRow : global::System.Data.DataRow {
            private readonly PayrollFilterDataTable tablePayrollFilter;
            internal PayrollFilterRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePayrollFilter = (PayrollFilterDataTable)this.Table; }
            public int FilterKey {
                get { try { return (int)this[this.tablePayrollFilter.FilterKeyColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FilterKey' in table 'PayrollFilter' is DBNull.", e); } }
                set { this[this.tablePayrollFilter.FilterKeyColumn] = value; }
            }
            public string FilterValue {
                get { try { return (string)this[this.tablePayrollFilter.FilterValueColumn]; } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FilterValue' in table 'PayrollFilter' is DBNull.", e); } }
                set { this[this.tablePayrollFilter.FilterValueColumn] = value; }
            }
        }
    }
}
