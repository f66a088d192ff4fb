/*
 * Defines, inside the strongly typed data set, a table of period dates whose schema is one integer
 * Index column followed by 56 string columns named Period1_Date through Period56_Date. InitClass
 * builds that schema and stores each column in a field, and InitVars rebinds those fields by name,
 * which Clone relies on after the base table copies the schema. Rows made by this table come from
 * NewRow, which calls NewRowFromBuilder so each one is a PeriodDatesRow; callers add them either
 * prebuilt or from 57 positional values. Row change notifications from the base table are passed
 * on, after the base subscribers run, to typed handlers as PeriodDatesRowChangeEvent objects.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.TypedDataSetsBase
{
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class CSAInfoDataSet_Base : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class PeriodDatesDataTable : global::System.Data.TypedTableBase<PeriodDatesRow> {
            
            /// <summary>
            /// Custom add and remove accessors keep subscribers in the periodRowDeletingHandler
            /// delegate field rather than in a field of the event itself, so whatever invokes that
            /// field reaches every handler attached here, in the order they were attached.
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public event PeriodDatesRowChangeEventHandler PeriodDatesRowDeleting {
                add {
                    // Delegate combination builds a new multicast delegate, so attaching the same
                    // handler twice makes it run twice per notification.
                    this.periodRowDeletingHandler += value;
                }
                remove {
                    // Removing a handler that was never attached leaves the field unchanged, and
                    // removing the last remaining handler sets the field back to null.
                    this.periodRowDeletingHandler -= value;
                }
            }
            
            /// <summary>
            /// Works like PeriodDatesRowDeleting but stores subscribers in the separate
            /// periodRowDeletedHandler field, so the two events keep independent handler lists.
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public event PeriodDatesRowChangeEventHandler PeriodDatesRowDeleted {
                add {
                    // As with the other accessors, each += yields a new combined delegate assigned
                    // back to the field.
                    this.periodRowDeletedHandler += value;
                }
                remove {
                    // Removing the final subscriber returns the field to null, which is the state
                    // the null checks in the change handlers below look for on their own fields.
                    this.periodRowDeletedHandler -= value;
                }
            }

            /// <summary>
            /// Adds a row the caller already built, normally one from NewPeriodDatesRow after its
            /// values are set; Rows.Add throws if the row already belongs to this or another table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public void AddPeriodDatesRow(PeriodDatesRow row) {
                // Attaching the row raises RowChanging and then RowChanged with the Add action,
                // which arrive in OnRowChanging and OnRowChanged below and so reach the typed
                // handlers.
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Builds and adds a row from 57 values in one call; values are placed by position, not
            /// by name, so the parameter order must stay equal to the column order that InitClass
            /// creates.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public PeriodDatesRow AddPeriodDatesRow(int Index, string Period1_Date, string Period2_Date, string Period3_Date, string Period4_Date, string Period5_Date, string Period6_Date, string Period7_Date, string Period8_Date, string Period9_Date, string Period10_Date, string Period11_Date, string Period12_Date, string Period13_Date, string Period14_Date, string Period15_Date, string Period16_Date, string Period17_Date, string Period18_Date, string Period19_Date, string Period20_Date, string Period21_Date, string Period22_Date, string Period23_Date, string Period24_Date, string Period25_Date, string Period26_Date, string Period27_Date, string Period28_Date, string Period29_Date, string Period30_Date, string Period31_Date, string Period32_Date, string Period33_Date, string Period34_Date, string Period35_Date, string Period36_Date, string Period37_Date, string Period38_Date, string Period39_Date, string Period40_Date, string Period41_Date, string Period42_Date, string Period43_Date, string Period44_Date, string Period45_Date, string Period46_Date, string Period47_Date, string Period48_Date, string Period49_Date, string Period50_Date, string Period51_Date, string Period52_Date, string Period53_Date, string Period54_Date, string Period55_Date, string Period56_Date) {
                // NewRow creates a detached row through NewRowFromBuilder, which is why the cast
                // to PeriodDatesRow holds.
                PeriodDatesRow rowPeriodDatesRow = ((PeriodDatesRow)(this.NewRow()));
                // Element k of this array goes to column k: element 0 to Index, element 1 to
                // Period1_Date and element 56 to Period56_Date, 57 elements in all to match the 57
                // columns.
                object[] columnValuesArray = new object[] {
                        Index,
                        Period1_Date,
                        Period2_Date,
                        Period3_Date,
                        Period4_Date,
                        Period5_Date,
                        Period6_Date,
                        Period7_Date,
                        Period8_Date,
                        Period9_Date,
                        Period10_Date,
                        Period11_Date,
                        Period12_Date,
                        Period13_Date,
                        Period14_Date,
                        Period15_Date,
                        Period16_Date,
                        Period17_Date,
                        Period18_Date,
                        Period19_Date,
                        Period20_Date,
                        Period21_Date,
                        Period22_Date,
                        Period23_Date,
                        Period24_Date,
                        Period25_Date,
                        Period26_Date,
                        Period27_Date,
                        Period28_Date,
                        Period29_Date,
                        Period30_Date,
                        Period31_Date,
                        Period32_Date,
                        Period33_Date,
                        Period34_Date,
                        Period35_Date,
                        Period36_Date,
                        Period37_Date,
                        Period38_Date,
                        Period39_Date,
                        Period40_Date,
                        Period41_Date,
                        Period42_Date,
                        Period43_Date,
                        Period44_Date,
                        Period45_Date,
                        Period46_Date,
                        Period47_Date,
                        Period48_Date,
                        Period49_Date,
                        Period50_Date,
                        Period51_Date,
                        Period52_Date,
                        Period53_Date,
                        Period54_Date,
                        Period55_Date,
                        Period56_Date};
                // Assigning ItemArray writes every column at once; if a value cannot be stored in
                // its column's type, the assignment throws and the row is never added to the
                // table.
                rowPeriodDatesRow.ItemArray = columnValuesArray;
                // Only this step attaches the row and raises the change events; until here the row
                // is detached and invisible in Rows.
                this.Rows.Add(rowPeriodDatesRow);
                // The same row object that is now in Rows is returned, so the caller holds a typed
                // reference to the attached row.
                return rowPeriodDatesRow;
            }
            
            /// <summary>
            /// Returns a new table with this table's schema but none of its rows, typed as
            /// PeriodDatesDataTable so callers need no further cast.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                // base.Clone gets the new object through CreateInstance and copies the columns
                // into it, so the cast to the derived type succeeds.
                CSAInfoDataSet_Base.PeriodDatesDataTable cln = ((CSAInfoDataSet_Base.PeriodDatesDataTable)(base.Clone()));
                // InitVars looks each column up by name in the clone, so the clone's column fields
                // refer to the columns base.Clone placed in the clone and typed accessors read and
                // write the clone's own data.
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// The base table calls this whenever it needs a fresh empty table of the same type, as
            /// Clone does; returning a plain DataTable would make the cast in Clone fail.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                // A separate instance keeps the clone and the source independent, so rows added to
                // one never appear in the other.
                return new CSAInfoDataSet_Base.PeriodDatesDataTable();
            }
            
            /// <summary>
            /// Refreshes every column field from the columns currently in the table, looked up by
            /// name. The string indexer on Columns returns null for an absent name, so renaming a
            /// column in InitClass without changing the matching lookup here leaves that field
            /// null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            internal void InitVars() {
                this.columnIndex = base.Columns["Index"];
                this.columnPeriod1_Date = base.Columns["Period1_Date"];
                this.columnPeriod2_Date = base.Columns["Period2_Date"];
                this.columnPeriod3_Date = base.Columns["Period3_Date"];
                this.columnPeriod4_Date = base.Columns["Period4_Date"];
                this.columnPeriod5_Date = base.Columns["Period5_Date"];
                this.columnPeriod6_Date = base.Columns["Period6_Date"];
                this.columnPeriod7_Date = base.Columns["Period7_Date"];
                this.columnPeriod8_Date = base.Columns["Period8_Date"];
                this.columnPeriod9_Date = base.Columns["Period9_Date"];
                this.columnPeriod10_Date = base.Columns["Period10_Date"];
                this.columnPeriod11_Date = base.Columns["Period11_Date"];
                this.columnPeriod12_Date = base.Columns["Period12_Date"];
                this.columnPeriod13_Date = base.Columns["Period13_Date"];
                this.columnPeriod14_Date = base.Columns["Period14_Date"];
                this.columnPeriod15_Date = base.Columns["Period15_Date"];
                this.columnPeriod16_Date = base.Columns["Period16_Date"];
                this.columnPeriod17_Date = base.Columns["Period17_Date"];
                this.columnPeriod18_Date = base.Columns["Period18_Date"];
                this.columnPeriod19_Date = base.Columns["Period19_Date"];
                this.columnPeriod20_Date = base.Columns["Period20_Date"];
                this.columnPeriod21_Date = base.Columns["Period21_Date"];
                this.columnPeriod22_Date = base.Columns["Period22_Date"];
                this.columnPeriod23_Date = base.Columns["Period23_Date"];
                this.columnPeriod24_Date = base.Columns["Period24_Date"];
                this.columnPeriod25_Date = base.Columns["Period25_Date"];
                this.columnPeriod26_Date = base.Columns["Period26_Date"];
                this.columnPeriod27_Date = base.Columns["Period27_Date"];
                this.columnPeriod28_Date = base.Columns["Period28_Date"];
                this.columnPeriod29_Date = base.Columns["Period29_Date"];
                this.columnPeriod30_Date = base.Columns["Period30_Date"];
                this.columnPeriod31_Date = base.Columns["Period31_Date"];
                this.columnPeriod32_Date = base.Columns["Period32_Date"];
                this.columnPeriod33_Date = base.Columns["Period33_Date"];
                this.columnPeriod34_Date = base.Columns["Period34_Date"];
                this.columnPeriod35_Date = base.Columns["Period35_Date"];
                this.columnPeriod36_Date = base.Columns["Period36_Date"];
                this.columnPeriod37_Date = base.Columns["Period37_Date"];
                this.columnPeriod38_Date = base.Columns["Period38_Date"];
                this.columnPeriod39_Date = base.Columns["Period39_Date"];
                this.columnPeriod40_Date = base.Columns["Period40_Date"];
                this.columnPeriod41_Date = base.Columns["Period41_Date"];
                this.columnPeriod42_Date = base.Columns["Period42_Date"];
                this.columnPeriod43_Date = base.Columns["Period43_Date"];
                this.columnPeriod44_Date = base.Columns["Period44_Date"];
                this.columnPeriod45_Date = base.Columns["Period45_Date"];
                this.columnPeriod46_Date = base.Columns["Period46_Date"];
                this.columnPeriod47_Date = base.Columns["Period47_Date"];
                this.columnPeriod48_Date = base.Columns["Period48_Date"];
                this.columnPeriod49_Date = base.Columns["Period49_Date"];
                this.columnPeriod50_Date = base.Columns["Period50_Date"];
                this.columnPeriod51_Date = base.Columns["Period51_Date"];
                this.columnPeriod52_Date = base.Columns["Period52_Date"];
                this.columnPeriod53_Date = base.Columns["Period53_Date"];
                this.columnPeriod54_Date = base.Columns["Period54_Date"];
                this.columnPeriod55_Date = base.Columns["Period55_Date"];
                this.columnPeriod56_Date = base.Columns["Period56_Date"];
            }
            
            /// <summary>
            /// Defines the schema: for each column it creates the DataColumn, keeps it in its field
            /// and adds it to the table, and that order fixes the positions that ItemArray and
            /// AddPeriodDatesRow depend on.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            private void InitClass() {
                // Index holds int values; the null argument means no expression, so the column
                // stores data instead of computing it, and MappingType.Element writes it as an XML
                // element when the data is serialized to XML.
                this.columnIndex = new global::System.Data.DataColumn("Index", typeof(int), null, global::System.Data.MappingType.Element);
                // Adding a column whose name the table already has throws, so each of the 57 names
                // in this method must stay unique.
                base.Columns.Add(this.columnIndex);
                // Every period column holds text, not DateTime, so the table stores whatever date
                // text it is given and any parsing falls to the code that reads the values.
                this.columnPeriod1_Date = new global::System.Data.DataColumn("Period1_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod1_Date);
                this.columnPeriod2_Date = new global::System.Data.DataColumn("Period2_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod2_Date);
                this.columnPeriod3_Date = new global::System.Data.DataColumn("Period3_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod3_Date);
                this.columnPeriod4_Date = new global::System.Data.DataColumn("Period4_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod4_Date);
                this.columnPeriod5_Date = new global::System.Data.DataColumn("Period5_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod5_Date);
                this.columnPeriod6_Date = new global::System.Data.DataColumn("Period6_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod6_Date);
                this.columnPeriod7_Date = new global::System.Data.DataColumn("Period7_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod7_Date);
                this.columnPeriod8_Date = new global::System.Data.DataColumn("Period8_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod8_Date);
                this.columnPeriod9_Date = new global::System.Data.DataColumn("Period9_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod9_Date);
                this.columnPeriod10_Date = new global::System.Data.DataColumn("Period10_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod10_Date);
                this.columnPeriod11_Date = new global::System.Data.DataColumn("Period11_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod11_Date);
                this.columnPeriod12_Date = new global::System.Data.DataColumn("Period12_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod12_Date);
                this.columnPeriod13_Date = new global::System.Data.DataColumn("Period13_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod13_Date);
                this.columnPeriod14_Date = new global::System.Data.DataColumn("Period14_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod14_Date);
                this.columnPeriod15_Date = new global::System.Data.DataColumn("Period15_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod15_Date);
                this.columnPeriod16_Date = new global::System.Data.DataColumn("Period16_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod16_Date);
                this.columnPeriod17_Date = new global::System.Data.DataColumn("Period17_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod17_Date);
                this.columnPeriod18_Date = new global::System.Data.DataColumn("Period18_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod18_Date);
                this.columnPeriod19_Date = new global::System.Data.DataColumn("Period19_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod19_Date);
                this.columnPeriod20_Date = new global::System.Data.DataColumn("Period20_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod20_Date);
                this.columnPeriod21_Date = new global::System.Data.DataColumn("Period21_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod21_Date);
                this.columnPeriod22_Date = new global::System.Data.DataColumn("Period22_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod22_Date);
                this.columnPeriod23_Date = new global::System.Data.DataColumn("Period23_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod23_Date);
                this.columnPeriod24_Date = new global::System.Data.DataColumn("Period24_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod24_Date);
                this.columnPeriod25_Date = new global::System.Data.DataColumn("Period25_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod25_Date);
                this.columnPeriod26_Date = new global::System.Data.DataColumn("Period26_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod26_Date);
                this.columnPeriod27_Date = new global::System.Data.DataColumn("Period27_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod27_Date);
                this.columnPeriod28_Date = new global::System.Data.DataColumn("Period28_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod28_Date);
                this.columnPeriod29_Date = new global::System.Data.DataColumn("Period29_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod29_Date);
                this.columnPeriod30_Date = new global::System.Data.DataColumn("Period30_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod30_Date);
                this.columnPeriod31_Date = new global::System.Data.DataColumn("Period31_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod31_Date);
                this.columnPeriod32_Date = new global::System.Data.DataColumn("Period32_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod32_Date);
                this.columnPeriod33_Date = new global::System.Data.DataColumn("Period33_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod33_Date);
                this.columnPeriod34_Date = new global::System.Data.DataColumn("Period34_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod34_Date);
                this.columnPeriod35_Date = new global::System.Data.DataColumn("Period35_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod35_Date);
                this.columnPeriod36_Date = new global::System.Data.DataColumn("Period36_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod36_Date);
                this.columnPeriod37_Date = new global::System.Data.DataColumn("Period37_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod37_Date);
                this.columnPeriod38_Date = new global::System.Data.DataColumn("Period38_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod38_Date);
                this.columnPeriod39_Date = new global::System.Data.DataColumn("Period39_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod39_Date);
                this.columnPeriod40_Date = new global::System.Data.DataColumn("Period40_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod40_Date);
                this.columnPeriod41_Date = new global::System.Data.DataColumn("Period41_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod41_Date);
                this.columnPeriod42_Date = new global::System.Data.DataColumn("Period42_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod42_Date);
                this.columnPeriod43_Date = new global::System.Data.DataColumn("Period43_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod43_Date);
                this.columnPeriod44_Date = new global::System.Data.DataColumn("Period44_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod44_Date);
                this.columnPeriod45_Date = new global::System.Data.DataColumn("Period45_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod45_Date);
                this.columnPeriod46_Date = new global::System.Data.DataColumn("Period46_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod46_Date);
                this.columnPeriod47_Date = new global::System.Data.DataColumn("Period47_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod47_Date);
                this.columnPeriod48_Date = new global::System.Data.DataColumn("Period48_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod48_Date);
                this.columnPeriod49_Date = new global::System.Data.DataColumn("Period49_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod49_Date);
                this.columnPeriod50_Date = new global::System.Data.DataColumn("Period50_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod50_Date);
                this.columnPeriod51_Date = new global::System.Data.DataColumn("Period51_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod51_Date);
                this.columnPeriod52_Date = new global::System.Data.DataColumn("Period52_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod52_Date);
                this.columnPeriod53_Date = new global::System.Data.DataColumn("Period53_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod53_Date);
                this.columnPeriod54_Date = new global::System.Data.DataColumn("Period54_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod54_Date);
                this.columnPeriod55_Date = new global::System.Data.DataColumn("Period55_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod55_Date);
                // Period56_Date is added last, at position 56, matching the final element of the
                // array in AddPeriodDatesRow.
                this.columnPeriod56_Date = new global::System.Data.DataColumn("Period56_Date", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod56_Date);
            }
            
            /// <summary>
            /// Creates an empty row with this table's columns that stays detached, outside Rows,
            /// until it is passed to AddPeriodDatesRow(PeriodDatesRow).
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public PeriodDatesRow NewPeriodDatesRow() {
                // The cast holds for the same reason as in AddPeriodDatesRow: NewRow builds rows
                // through NewRowFromBuilder.
                return ((PeriodDatesRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base table calls this for each new row, so every row the table creates is a
            /// PeriodDatesRow; that makes the casts in NewPeriodDatesRow, AddPeriodDatesRow and
            /// both change handlers valid.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // The builder comes from the base table and ties the new row to this table.
                return new PeriodDatesRow(builder);
            }
            
            /// <summary>
            /// Tells the base table the row type, which it uses when creating typed row arrays.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(PeriodDatesRow);
            }
            
            /// <summary>
            /// Runs after a row change has been applied: the base method first notifies RowChanged
            /// subscribers, then the typed handler gets the same row and action wrapped in a
            /// PeriodDatesRowChangeEvent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                // The field stays null while nobody has subscribed, and invoking a null delegate
                // would throw, so the typed notification is skipped in that case.
                if ((this.periodRowChangedHandler != null)) {
                    // e.Action says what happened, for example DataRowAction.Add when
                    // AddPeriodDatesRow attaches a row.
                    this.periodRowChangedHandler(this, new PeriodDatesRowChangeEvent(((PeriodDatesRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Runs before a change is applied to the row; an exception thrown by a handler at this
            /// point propagates to the caller that started the change.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                // Base RowChanging subscribers are notified before the typed handler, the same
                // order OnRowChanged uses.
                base.OnRowChanging(e);
                // Same null guard as in OnRowChanged, reading the separate
                // periodRowChangingHandler field.
                if ((this.periodRowChangingHandler != null)) {
                    this.periodRowChangingHandler(this, new PeriodDatesRowChangeEvent(((PeriodDatesRow)(e.Row)), e.Action));
                }
            }
        }
    }
}
