/*
 * Gives typed get and set access to the columns of one row of a Names table inside
 * CSAInfoDataSet_Base, and lets callers test or clear several nullable columns. Each accessor
 * reads or writes the DataRow indexer with a column object taken from tableNames, and casts the
 * boxed value to the property's type on reads. Every member wraps its body in a catch-all that
 * packs the exception into a PostSharp MethodExecutionArgs, passes it to its own handler field on
 * ExceptionTraceCacheA, then rethrows it. Getters first turn a failed cast, such as reading a
 * DBNull cell, into a StrongTypingException, so the handler sees that wrapped exception rather
 * than the raw cast error.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_e1b96d1d;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.TypedDataSetsBase {

    public partial class CSAInfoDataSet_Base : global::System.Data.DataSet {

        

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class NamesRow : global::System.Data.DataRow {

            /// <summary>
            /// MI reads and writes the MI column as a string. The getter makes no DBNull check of
            /// its own, so the only guard against an empty cell is the cast failure caught below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string MI {
                // Two nested try blocks run in a fixed order. The inner one turns a cast failure
                // into StrongTypingException. The outer one traces whatever escapes, including
                // that new exception, and then rethrows it.
                get {
                    try {
                        try {
                            // The indexer returns a boxed object. When the cell holds
                            // DBNull.Value, the string cast fails with InvalidCastException
                            // instead of returning null. An empty string in the cell is returned
                            // normally.
                            return ((string)(this[this.tableNames.MIColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            // The cast exception is passed as the inner exception, so the
                            // underlying error stays reachable through InnerException for callers
                            // that catch StrongTypingException.
                            throw new global::System.Data.StrongTypingException("The value for column \'MI\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex3) {
                        // The instance argument is null and the argument list is the default
                        // Arguments value. The handler therefore receives only the exception, not
                        // the row or the property being accessed.
                        MethodExecutionArgs args3 = new MethodExecutionArgs(null, default(Arguments));
                        args3.Exception = ex3;
                        // Each accessor reports through its own handler field. This getter uses
                        // ExceptionTraceAspect1798 and the matching setter uses
                        // ExceptionTraceAspect1799.
                        ExceptionTraceCacheA.ExceptionTraceAspect1798.OnException(args3);
                        // A bare throw rethrows the caught exception with its stack trace intact.
                        // If OnException throws, that exception propagates instead and this line
                        // is not reached.
                        throw;
                    } 
                }
                // The setter has only the tracing wrapper. Any exception the DataRow indexer
                // raises, for example for a read-only column or a deleted row, is traced and
                // rethrown as is.
                set {
                    try {
                        // Assigning through the indexer updates the cell and fires the table's
                        // ColumnChanging and ColumnChanged events, so any listeners run inside
                        // this try block.
                        this[this.tableNames.MIColumn] = value;
                    } catch (Exception ex9) {
                        MethodExecutionArgs args9 = new MethodExecutionArgs(null, default(Arguments));
                        args9.Exception = ex9;
                        // A setter's handler field is always numbered one after its getter's. The
                        // pattern holds for every property in this class, from 1798/1799 for MI to
                        // 1830/1831 for EICCredit.
                        ExceptionTraceCacheA.ExceptionTraceAspect1799.OnException(args9);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// MaritalStatus is an int, a value type that cannot hold null. Reading a DBNull cell
            /// always ends in the StrongTypingException below, and this property offers no way to
            /// leave the column empty.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public int MaritalStatus {
                get {
                    try {
                        try {
                            // Unboxing requires the stored object to be an int. For example, a
                            // DBNull cell fails the (int) unbox with InvalidCastException, and the
                            // catch below turns that into StrongTypingException naming
                            // MaritalStatus.
                            return ((int)(this[this.tableNames.MaritalStatusColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'MaritalStatus\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex15) {
                        // The tracing step is the same as in MI, here using handler 1800 for this
                        // getter.
                        MethodExecutionArgs args15 = new MethodExecutionArgs(null, default(Arguments));
                        args15.Exception = ex15;
                        ExceptionTraceCacheA.ExceptionTraceAspect1800.OnException(args15);
                        throw;
                    } 
                }
                set {
                    try {
                        // The int is boxed when it is assigned, before the indexer stores it in
                        // the row.
                        this[this.tableNames.MaritalStatusColumn] = value;
                    } catch (Exception ex21) {
                        MethodExecutionArgs args21 = new MethodExecutionArgs(null, default(Arguments));
                        args21.Exception = ex21;
                        ExceptionTraceCacheA.ExceptionTraceAspect1801.OnException(args21);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// PhoneNumber follows the same string pattern as MI. An empty cell surfaces as
            /// StrongTypingException, so code that may meet a missing number must catch that
            /// exception or test the cell with DataRow.IsNull before reading.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string PhoneNumber {
                get {
                    try {
                        try {
                            // Only DBNull takes the exception path. An empty string or any other
                            // stored string is returned as is.
                            return ((string)(this[this.tableNames.PhoneNumberColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'PhoneNumber\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex27) {
                        MethodExecutionArgs args27 = new MethodExecutionArgs(null, default(Arguments));
                        args27.Exception = ex27;
                        ExceptionTraceCacheA.ExceptionTraceAspect1802.OnException(args27);
                        throw;
                    } 
                }
                set {
                    try {
                        // The value is written unchanged. This setter does not strip or reformat
                        // separators.
                        this[this.tableNames.PhoneNumberColumn] = value;
                    } catch (Exception ex33) {
                        MethodExecutionArgs args33 = new MethodExecutionArgs(null, default(Arguments));
                        args33.Exception = ex33;
                        ExceptionTraceCacheA.ExceptionTraceAspect1803.OnException(args33);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// SSN is held as a string, so leading zeros and any separators survive exactly as
            /// supplied. The getter and setter add no formatting or validation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string SSN {
                get {
                    try {
                        try {
                            // The read path is the same as for MI: a DBNull cell becomes
                            // StrongTypingException naming SSN, which is then traced and rethrown.
                            return ((string)(this[this.tableNames.SSNColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'SSN\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex39) {
                        MethodExecutionArgs args39 = new MethodExecutionArgs(null, default(Arguments));
                        args39.Exception = ex39;
                        ExceptionTraceCacheA.ExceptionTraceAspect1804.OnException(args39);
                        throw;
                    } 
                }
                set {
                    try {
                        // No masking or check happens on write, so the value reaches the row
                        // exactly as passed.
                        this[this.tableNames.SSNColumn] = value;
                    } catch (Exception ex45) {
                        MethodExecutionArgs args45 = new MethodExecutionArgs(null, default(Arguments));
                        args45.Exception = ex45;
                        ExceptionTraceCacheA.ExceptionTraceAspect1805.OnException(args45);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// Address, City, State and Zip are independent string columns. Each has its own
            /// accessor and handler, and nothing here keeps them consistent with one another.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string Address {
                get {
                    try {
                        try {
                            // The cast is the only step between the stored value and the caller,
                            // so the text comes back exactly as stored.
                            return ((string)(this[this.tableNames.AddressColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'Address\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex51) {
                        MethodExecutionArgs args51 = new MethodExecutionArgs(null, default(Arguments));
                        args51.Exception = ex51;
                        ExceptionTraceCacheA.ExceptionTraceAspect1806.OnException(args51);
                        throw;
                    } 
                }
                set {
                    try {
                        // A MaxLength set on the column, if there is one, is enforced by the
                        // DataRow indexer on this write, not by the setter itself.
                        this[this.tableNames.AddressColumn] = value;
                    } catch (Exception ex57) {
                        MethodExecutionArgs args57 = new MethodExecutionArgs(null, default(Arguments));
                        args57.Exception = ex57;
                        ExceptionTraceCacheA.ExceptionTraceAspect1807.OnException(args57);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// City uses the same getter and setter shape as the other string columns, with
            /// handlers 1808 and 1809.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string City {
                get {
                    try {
                        try {
                            // The outer catch takes Exception, so it also sees failures from the
                            // column lookup itself, such as a null tableNames. Those are not
                            // InvalidCastException, so they skip the inner conversion and reach
                            // the caller unwrapped.
                            return ((string)(this[this.tableNames.CityColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'City\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex63) {
                        MethodExecutionArgs args63 = new MethodExecutionArgs(null, default(Arguments));
                        args63.Exception = ex63;
                        ExceptionTraceCacheA.ExceptionTraceAspect1808.OnException(args63);
                        throw;
                    } 
                }
                set {
                    try {
                        this[this.tableNames.CityColumn] = value;
                    } catch (Exception ex69) {
                        MethodExecutionArgs args69 = new MethodExecutionArgs(null, default(Arguments));
                        args69.Exception = ex69;
                        ExceptionTraceCacheA.ExceptionTraceAspect1809.OnException(args69);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// State is a plain string with no length or code check in this accessor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string State {
                get {
                    try {
                        try {
                            // A DBNull cell produces a StrongTypingException whose message names
                            // State and Names. Callers can tell which column failed from that
                            // message.
                            return ((string)(this[this.tableNames.StateColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'State\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex75) {
                        MethodExecutionArgs args75 = new MethodExecutionArgs(null, default(Arguments));
                        args75.Exception = ex75;
                        ExceptionTraceCacheA.ExceptionTraceAspect1810.OnException(args75);
                        throw;
                    } 
                }
                set {
                    try {
                        this[this.tableNames.StateColumn] = value;
                    } catch (Exception ex81) {
                        MethodExecutionArgs args81 = new MethodExecutionArgs(null, default(Arguments));
                        args81.Exception = ex81;
                        ExceptionTraceCacheA.ExceptionTraceAspect1811.OnException(args81);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// Zip is a string rather than a number, so a value such as 01234 keeps its leading
            /// zero through a write and a read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string Zip {
                get {
                    try {
                        try {
                            return ((string)(this[this.tableNames.ZipColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'Zip\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex87) {
                        MethodExecutionArgs args87 = new MethodExecutionArgs(null, default(Arguments));
                        args87.Exception = ex87;
                        ExceptionTraceCacheA.ExceptionTraceAspect1812.OnException(args87);
                        throw;
                    } 
                }
                set {
                    try {
                        // The setter accepts any string, including one with letters or a
                        // hyphenated extension, because no format check is made.
                        this[this.tableNames.ZipColumn] = value;
                    } catch (Exception ex93) {
                        MethodExecutionArgs args93 = new MethodExecutionArgs(null, default(Arguments));
                        args93.Exception = ex93;
                        ExceptionTraceCacheA.ExceptionTraceAspect1813.OnException(args93);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// ContactName and ContactEmail are stored without any format check. For example, an
            /// email value with no @ is accepted by the setter and returned unchanged by the
            /// getter.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string ContactName {
                get {
                    try {
                        try {
                            // This read follows the shared string pattern: cast on success,
                            // StrongTypingException on a DBNull cell, then tracing through handler
                            // 1814.
                            return ((string)(this[this.tableNames.ContactNameColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'ContactName\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex99) {
                        MethodExecutionArgs args99 = new MethodExecutionArgs(null, default(Arguments));
                        args99.Exception = ex99;
                        ExceptionTraceCacheA.ExceptionTraceAspect1814.OnException(args99);
                        throw;
                    } 
                }
                set {
                    try {
                        this[this.tableNames.ContactNameColumn] = value;
                    } catch (Exception ex105) {
                        MethodExecutionArgs args105 = new MethodExecutionArgs(null, default(Arguments));
                        args105.Exception = ex105;
                        ExceptionTraceCacheA.ExceptionTraceAspect1815.OnException(args105);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// ContactEmail is traced through handlers 1816 and 1817. Otherwise its accessors match
            /// ContactName line for line.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string ContactEmail {
                get {
                    try {
                        try {
                            return ((string)(this[this.tableNames.ContactEmailColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'ContactEmail\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex111) {
                        MethodExecutionArgs args111 = new MethodExecutionArgs(null, default(Arguments));
                        args111.Exception = ex111;
                        ExceptionTraceCacheA.ExceptionTraceAspect1816.OnException(args111);
                        throw;
                    } 
                }
                set {
                    try {
                        // Whatever the caller passes is written directly to the ContactEmail cell.
                        this[this.tableNames.ContactEmailColumn] = value;
                    } catch (Exception ex117) {
                        MethodExecutionArgs args117 = new MethodExecutionArgs(null, default(Arguments));
                        args117.Exception = ex117;
                        ExceptionTraceCacheA.ExceptionTraceAspect1817.OnException(args117);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// Emp_SYSID is a string column, separate from the Guid-typed EmployeeID below. The two
            /// accessors share no code, and nothing here keeps their values in step.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string Emp_SYSID {
                get {
                    try {
                        try {
                            // A DBNull Emp_SYSID cell throws rather than returning null, like
                            // every other typed getter in this class.
                            return ((string)(this[this.tableNames.Emp_SYSIDColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'Emp_SYSID\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex123) {
                        MethodExecutionArgs args123 = new MethodExecutionArgs(null, default(Arguments));
                        args123.Exception = ex123;
                        ExceptionTraceCacheA.ExceptionTraceAspect1818.OnException(args123);
                        throw;
                    } 
                }
                set {
                    try {
                        this[this.tableNames.Emp_SYSIDColumn] = value;
                    } catch (Exception ex129) {
                        MethodExecutionArgs args129 = new MethodExecutionArgs(null, default(Arguments));
                        args129.Exception = ex129;
                        ExceptionTraceCacheA.ExceptionTraceAspect1819.OnException(args129);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// EmployeeID unboxes a Guid. A DBNull cell fails the unbox and reaches callers as
            /// StrongTypingException, not as Guid.Empty.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public System.Guid EmployeeID {
                get {
                    try {
                        try {
                            return ((global::System.Guid)(this[this.tableNames.EmployeeIDColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'EmployeeID\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex135) {
                        MethodExecutionArgs args135 = new MethodExecutionArgs(null, default(Arguments));
                        args135.Exception = ex135;
                        ExceptionTraceCacheA.ExceptionTraceAspect1820.OnException(args135);
                        throw;
                    } 
                }
                set {
                    try {
                        // Guid.Empty is a valid value here. It is written as is and is not treated
                        // as null.
                        this[this.tableNames.EmployeeIDColumn] = value;
                    } catch (Exception ex141) {
                        MethodExecutionArgs args141 = new MethodExecutionArgs(null, default(Arguments));
                        args141.Exception = ex141;
                        ExceptionTraceCacheA.ExceptionTraceAspect1821.OnException(args141);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// IsBox13Statutory, IsBox13Retirement and IsBox13SickPay are three separate bool
            /// columns. Setting one does not clear the others, so any combination of true values
            /// can be stored.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public bool IsBox13Statutory {
                get {
                    try {
                        try {
                            // A DBNull cell does not read as false. It fails the bool unbox and
                            // throws StrongTypingException.
                            return ((bool)(this[this.tableNames.IsBox13StatutoryColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'IsBox13Statutory\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex147) {
                        MethodExecutionArgs args147 = new MethodExecutionArgs(null, default(Arguments));
                        args147.Exception = ex147;
                        ExceptionTraceCacheA.ExceptionTraceAspect1822.OnException(args147);
                        throw;
                    } 
                }
                set {
                    try {
                        // Writing false stores a real false value, which is different from DBNull.
                        // The cell stays non-null afterwards.
                        this[this.tableNames.IsBox13StatutoryColumn] = value;
                    } catch (Exception ex153) {
                        MethodExecutionArgs args153 = new MethodExecutionArgs(null, default(Arguments));
                        args153.Exception = ex153;
                        ExceptionTraceCacheA.ExceptionTraceAspect1823.OnException(args153);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// IsBox13Retirement follows the same bool pattern, traced through handlers 1824 and
            /// 1825.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public bool IsBox13Retirement {
                get {
                    try {
                        try {
                            return ((bool)(this[this.tableNames.IsBox13RetirementColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'IsBox13Retirement\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex159) {
                        MethodExecutionArgs args159 = new MethodExecutionArgs(null, default(Arguments));
                        args159.Exception = ex159;
                        ExceptionTraceCacheA.ExceptionTraceAspect1824.OnException(args159);
                        throw;
                    } 
                }
                set {
                    try {
                        this[this.tableNames.IsBox13RetirementColumn] = value;
                    } catch (Exception ex165) {
                        MethodExecutionArgs args165 = new MethodExecutionArgs(null, default(Arguments));
                        args165.Exception = ex165;
                        ExceptionTraceCacheA.ExceptionTraceAspect1825.OnException(args165);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// IsBox13SickPay is the third of the bool flags, traced through handlers 1826 and
            /// 1827.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public bool IsBox13SickPay {
                get {
                    try {
                        try {
                            return ((bool)(this[this.tableNames.IsBox13SickPayColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'IsBox13SickPay\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex171) {
                        MethodExecutionArgs args171 = new MethodExecutionArgs(null, default(Arguments));
                        args171.Exception = ex171;
                        ExceptionTraceCacheA.ExceptionTraceAspect1826.OnException(args171);
                        throw;
                    } 
                }
                set {
                    try {
                        this[this.tableNames.IsBox13SickPayColumn] = value;
                    } catch (Exception ex177) {
                        MethodExecutionArgs args177 = new MethodExecutionArgs(null, default(Arguments));
                        args177.Exception = ex177;
                        ExceptionTraceCacheA.ExceptionTraceAspect1827.OnException(args177);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// AreaCode is kept in its own column, apart from PhoneNumber. Nothing here joins or
            /// splits the two values.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public string AreaCode {
                get {
                    try {
                        try {
                            // A DBNull AreaCode cell throws StrongTypingException, so an unknown
                            // area code cannot be read back as an empty string through this
                            // property.
                            return ((string)(this[this.tableNames.AreaCodeColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'AreaCode\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex183) {
                        MethodExecutionArgs args183 = new MethodExecutionArgs(null, default(Arguments));
                        args183.Exception = ex183;
                        ExceptionTraceCacheA.ExceptionTraceAspect1828.OnException(args183);
                        throw;
                    } 
                }
                set {
                    try {
                        this[this.tableNames.AreaCodeColumn] = value;
                    } catch (Exception ex189) {
                        MethodExecutionArgs args189 = new MethodExecutionArgs(null, default(Arguments));
                        args189.Exception = ex189;
                        ExceptionTraceCacheA.ExceptionTraceAspect1829.OnException(args189);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// EICCredit is an int, so fractional amounts cannot be stored through this property.
            /// The setter writes any whole number it receives, including zero or a negative value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public int EICCredit {
                get {
                    try {
                        try {
                            // The unbox succeeds only for a stored int. A DBNull cell becomes
                            // StrongTypingException naming EICCredit.
                            return ((int)(this[this.tableNames.EICCreditColumn]));
                        }
                        catch (System.InvalidCastException e) {
                            throw new global::System.Data.StrongTypingException("The value for column \'EICCredit\' in table \'Names\' is DBNull.", e);
                        }
                    } catch (Exception ex195) {
                        MethodExecutionArgs args195 = new MethodExecutionArgs(null, default(Arguments));
                        args195.Exception = ex195;
                        ExceptionTraceCacheA.ExceptionTraceAspect1830.OnException(args195);
                        throw;
                    } 
                }
                set {
                    try {
                        // The value is written without a range check, so int.MinValue through
                        // int.MaxValue all reach the row unchanged.
                        this[this.tableNames.EICCreditColumn] = value;
                    } catch (Exception ex201) {
                        MethodExecutionArgs args201 = new MethodExecutionArgs(null, default(Arguments));
                        args201.Exception = ex201;
                        ExceptionTraceCacheA.ExceptionTraceAspect1831.OnException(args201);
                        throw;
                    } 
                }
            }

            /// <summary>
            /// Tests the CategoryID cell for DBNull without casting it, so it never takes a
            /// StrongTypingException path. It is the check to make before reading a value that may
            /// be empty.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public bool IsCategoryIDNull() {
                try {
                    // DataRow.IsNull returns true for DBNull. An empty string or a zero in the
                    // cell counts as not null.
                    return this.IsNull(this.tableNames.CategoryIDColumn);
                } catch (Exception ex207) {
                    MethodExecutionArgs args207 = new MethodExecutionArgs(null, default(Arguments));
                    args207.Exception = ex207;
                    ExceptionTraceCacheA.ExceptionTraceAspect1832.OnException(args207);
                    throw;
                } 
            }

            /// <summary>
            /// Clears CategoryID by writing DBNull. After a successful call, IsCategoryIDNull
            /// returns true.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public void SetCategoryIDNull() {
                try {
                    // Convert.DBNull is the DBNull.Value singleton, so IsNull recognises it. The
                    // write goes through the same indexer as the property setters and fires the
                    // same column-change events.
                    this[this.tableNames.CategoryIDColumn] = global::System.Convert.DBNull;
                } catch (Exception ex213) {
                    MethodExecutionArgs args213 = new MethodExecutionArgs(null, default(Arguments));
                    args213.Exception = ex213;
                    ExceptionTraceCacheA.ExceptionTraceAspect1833.OnException(args213);
                    throw;
                } 
            }

            /// <summary>
            /// Tests CategoryNameID the same way, with no cast, and reports any failure through
            /// handler 1834.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public bool IsCategoryNameIDNull() {
                try {
                    // Only the column lookup and the DBNull test run here, so an exception is
                    // possible only from the row or the column lookup, not from the stored value.
                    return this.IsNull(this.tableNames.CategoryNameIDColumn);
                } catch (Exception ex219) {
                    MethodExecutionArgs args219 = new MethodExecutionArgs(null, default(Arguments));
                    args219.Exception = ex219;
                    ExceptionTraceCacheA.ExceptionTraceAspect1834.OnException(args219);
                    throw;
                } 
            }

            /// <summary>
            /// Clears CategoryNameID. It pairs with IsCategoryNameIDNull: once this succeeds, that
            /// test returns true until a value is written again.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public void SetCategoryNameIDNull() {
                try {
                    this[this.tableNames.CategoryNameIDColumn] = global::System.Convert.DBNull;
                } catch (Exception ex225) {
                    MethodExecutionArgs args225 = new MethodExecutionArgs(null, default(Arguments));
                    args225.Exception = ex225;
                    ExceptionTraceCacheA.ExceptionTraceAspect1835.OnException(args225);
                    throw;
                } 
            }

            /// <summary>
            /// Tests CategoryName for DBNull. A CategoryName cell holding an empty string returns
            /// false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public bool IsCategoryNameNull() {
                try {
                    return this.IsNull(this.tableNames.CategoryNameColumn);
                } catch (Exception ex231) {
                    MethodExecutionArgs args231 = new MethodExecutionArgs(null, default(Arguments));
                    args231.Exception = ex231;
                    ExceptionTraceCacheA.ExceptionTraceAspect1836.OnException(args231);
                    throw;
                } 
            }

            /// <summary>
            /// Writes DBNull into CategoryName. Any failure, such as a deleted row, is traced
            /// through handler 1837 and rethrown.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public void SetCategoryNameNull() {
                try {
                    this[this.tableNames.CategoryNameColumn] = global::System.Convert.DBNull;
                } catch (Exception ex237) {
                    MethodExecutionArgs args237 = new MethodExecutionArgs(null, default(Arguments));
                    args237.Exception = ex237;
                    ExceptionTraceCacheA.ExceptionTraceAspect1837.OnException(args237);
                    throw;
                } 
            }

            /// <summary>
            /// Tests OpeningBalance for DBNull. A stored zero balance is a real value, so it
            /// returns false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public bool IsOpeningBalanceNull() {
                try {
                    return this.IsNull(this.tableNames.OpeningBalanceColumn);
                } catch (Exception ex243) {
                    MethodExecutionArgs args243 = new MethodExecutionArgs(null, default(Arguments));
                    args243.Exception = ex243;
                    ExceptionTraceCacheA.ExceptionTraceAspect1838.OnException(args243);
                    throw;
                } 
            }

            /// <summary>
            /// Clears OpeningBalance, so an unknown balance is stored as DBNull rather than as
            /// zero. After this call, IsOpeningBalanceNull returns true.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public void SetOpeningBalanceNull() {
                try {
                    // Setting DBNull here goes through the same indexer path as the property
                    // setters, so column-change listeners see the cleared value.
                    this[this.tableNames.OpeningBalanceColumn] = global::System.Convert.DBNull;
                } catch (Exception ex249) {
                    MethodExecutionArgs args249 = new MethodExecutionArgs(null, default(Arguments));
                    args249.Exception = ex249;
                    ExceptionTraceCacheA.ExceptionTraceAspect1839.OnException(args249);
                    throw;
                } 
            }

            /// <summary>
            /// Tests the OpenBalAsOf cell for DBNull without reading it. It reports any failure
            /// through ExceptionTraceAspect1840, the last handler field used in this class.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
            public bool IsOpenBalAsOfNull() {
                try {
                    // The result depends only on whether the cell holds DBNull, whatever type the
                    // column stores.
                    return this.IsNull(this.tableNames.OpenBalAsOfColumn);
                } catch (Exception ex255) {
                    MethodExecutionArgs args255 = new MethodExecutionArgs(null, default(Arguments));
                    args255.Exception = ex255;
                    ExceptionTraceCacheA.ExceptionTraceAspect1840.OnException(args255);
                    throw;
                } 
            }
        }
    }
}
