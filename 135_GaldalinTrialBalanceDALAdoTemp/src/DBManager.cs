/*
 * Wraps one ADO connection and runs the trial-balance stored procedures on it. SetAttributeCI
 * stores the connection string and credentials and creates the Connection; the ADO methods then
 * call OpenCI, which opens that same connection only when it is not already open, so consecutive
 * calls share one session until CloseCI. Each procedure call builds a fresh Command on the shared
 * connection with a client-side cursor and a 600-second timeout, fills parameters by name,
 * executes, and reads any output parameter back from the same collection. Inserts return a new
 * key, a 1/0 flag, a Guid or a string, and readers return a Recordset; errors are shown in a
 * message box or written to the trace and turned into 0, Guid.Empty, string.Empty or null instead
 * of being thrown. BulkInsertFromAccess works differently: it uses its own SqlClient and OleDb
 * connections and rethrows failures.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

using ADODB;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.DAL.AdoTemp
{

    /// <summary>
    /// All state lives in the four public fields below, so callers can also read or overwrite them
    /// directly. SetAttributeCI must run before any ADO method, because the connection object is
    /// only created there and OpenCI reads its State.
    /// </summary>
    public class DBManager
    {
        /// <summary>
        /// The one ADO Connection every method reuses. It is null until SetAttributeCI runs, so an
        /// earlier data call fails with a NullReferenceException inside OpenCI; the data methods'
        /// catch blocks turn that into their failure value, while OpenCIRtn and CloseCI let it
        /// reach the caller.
        /// </summary>
        public Connection dbConnectionCI;
        /// <summary>
        /// Connection string, user and password are kept apart and passed as the three arguments of
        /// Connection.Open each time OpenCI opens the connection; changing them takes effect at the
        /// next open, not on a connection that is already open.
        /// </summary>
        public string strConnectionStringCI;
        public string strPasswordCI;
        public string strUserIDCI;
        /// <summary>
        /// Timeout in seconds (600, ten minutes), applied to the connection in SetAttributeCI and
        /// to every ADO Command built below; BulkInsertFromAccess also gives it to its OLE DB
        /// reader command.
        /// </summary>
        int m_CommandTimout = 600;
        
        /// <summary>
        /// Read-only views of the public fields; ConnectionCI is the property each command uses as
        /// its ActiveConnection.
        /// </summary>
        public string ConnectionStringCI { get { return strConnectionStringCI; } }
        public string PasswordCI { get { return strPasswordCI; } }
        public string UserIDCI { get { return strUserIDCI; } }
        public Connection ConnectionCI { get { return dbConnectionCI; } }

        /// <summary>
        /// Stores the three open arguments and replaces the connection with a new, closed
        /// Connection carrying the 600-second timeout. Nothing is opened here; the first data call
        /// opens it through OpenCI.
        /// </summary>
        public void SetAttributeCI(string Ad_ConnString, string Ad_User, string Ad_Pwd)
        {
            strConnectionStringCI = Ad_ConnString;
            strUserIDCI = Ad_User;
            strPasswordCI = Ad_Pwd;
            dbConnectionCI = new Connection();
            dbConnectionCI.CommandTimeout = m_CommandTimout;
        }

        /// <summary>
        /// Public alias that forwards its three arguments unchanged to SetAttributeCI.
        /// </summary>
        public void SetAttributeCIRtn(string Ad_ConnString, string Ad_User, string Ad_Pwd)
        {

            SetAttributeCI(Ad_ConnString, Ad_User, Ad_Pwd);

        }
        /// <summary>
        /// Opens the shared connection only when its State differs from adStateOpen, so consecutive
        /// data methods reuse one session instead of reopening. The adConnectUnspecified option
        /// makes Open synchronous, so the connection is usable as soon as the call returns.
        /// </summary>
        private void OpenCI()
        {

            // The open check runs inside a FunctionTimer scope from the tracing library, which is
            // disposed when the block ends, whether or not Open throws.
            using (new FunctionTimer())
            {
                // State is read as an int and compared with the enum value cast to int, because
                // the ADO interop exposes State as an integer.
                if (dbConnectionCI.State != ((int)ObjectStateEnum.adStateOpen))
                {
                    dbConnectionCI.Open(ConnectionStringCI, UserIDCI, PasswordCI, (int)ConnectOptionEnum.adConnectUnspecified);
                }
            }
        }

        /// <summary>
        /// Public entry point to the private OpenCI, for callers that want the connection open
        /// before issuing commands.
        /// </summary>
        public void OpenCIRtn()
        {

            OpenCI();
        }

        /// <summary>
        /// Closes only when the connection is not already closed, so a second call does nothing
        /// instead of asking ADO to close a closed connection. There is no try here, so a null
        /// connection throws to the caller.
        /// </summary>
        public void CloseCI()
        {
					if (dbConnectionCI.State != ((int)ObjectStateEnum.adStateClosed))
						dbConnectionCI.Close();
        }

        /// <summary>
        /// Public alias that forwards to CloseCI.
        /// </summary>
        public void CloseCIRtn()
        {
            CloseCI();

        }

        public Recordset GetRecordsetSetFromStoredProcADODB(string StoredProcedureName, ref ArrayList Fields, ref ArrayList Parameters)
        {
					Recordset ret = null;
					try
					{
						// Opens the shared connection if needed before the command is bound to it.
						OpenCI();

						// Client-side cursor location on the shared connection, set again before
						// each command as every ADO data method does.
						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						Command cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText = StoredProcedureName;

						// Refresh asks the provider for the procedure's declared parameters, which
						// is what lets the loop below address them by the names in Fields. A name
						// the procedure does not declare raises an error that lands in the catch.
						cmd.Parameters.Refresh();

						if (Parameters != null && Fields != null)
						{
							for(int i=0;i<Parameters.Count;i++)
							{
								// Fields[i] is an object taken from the ArrayList and used
								// directly as the collection index, so it must be a parameter name
								// or position the provider recognises.
								cmd.Parameters[Fields[i]].Value = Parameters[i];
							}
						}

						object curaffected = null;
						// Execute takes the parameter collection by ref as an object, so the
						// collection is boxed into p before the call.
						object p = cmd.Parameters;
						ret = new Recordset();
						ret.LockType = LockTypeEnum.adLockOptimistic;
						ret.CursorType = CursorTypeEnum.adOpenDynamic;
						ret.CursorLocation = CursorLocationEnum.adUseClient;
						// The Recordset returned by Execute is what the caller receives;
						// curaffected receives the records-affected count.
						ret = cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);
					}
					catch(Exception ex)
					{
						// Any failure, including a null connection or an unknown parameter name,
						// is written to the trace and the caller gets null instead of an
						// exception; unlike most methods here, no message box appears.
						GaldalinTrace.WriteException(ex);
						ret = null;
					}

					return ret;
        }

        /// <summary>
        /// Runs a procedure for its side effects with one integer argument bound by name after
        /// Refresh. Nothing is returned, and a failure only shows a message box, so the caller
        /// cannot tell from the call whether the procedure ran.
        /// </summary>
        public void ExecuteStoredProcedureADODB(string StoredProcedureName, string ParamName1, int iparamID1)
        {
            
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText = StoredProcedureName;

						cmd.Parameters.Refresh();
						// ParamName1 must match a parameter the refreshed collection contains; an
						// unknown name throws and is reported through the catch.
						cmd.Parameters[ParamName1].Value = iparamID1;

						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);


					}
					catch(Exception ex)
					{
						// MessageBox.Show is modal, so the method does not return until the user
						// dismisses the error text.
						MessageBox.Show(ex.Message);
					}
				
        }

        /// <summary>
        /// Same steps as the one-argument overload with a second integer parameter: ParamName1
        /// receives iparamID1 and ParamName2 receives iparamID2. If both names are the same, the
        /// second assignment wins and the procedure sees iparamID2.
        /// </summary>
        public void ExecuteStoredProcedureADODB(string StoredProcedureName, string ParamName1, string ParamName2, int iparamID1, int iparamID2)
        {
            
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText = StoredProcedureName;

						cmd.Parameters.Refresh();
						cmd.Parameters[ParamName1].Value = iparamID1;
						cmd.Parameters[ParamName2].Value = iparamID2;

						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);

					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				
        }

        
        public int InsertGrouping( int trialBalanceIntId, string firstLevelIndex, string secondLevelIndex, string name, int groupingLevel, int groupingListIntID, int sequence, string doNotModifyFlag, int ratioClassIntID, int accountClassIntID, string financialStatementItemFlg, string displayAsLineItemInFinancialStatementFlg, int vendorTypeIntID, string sendDataToTaxFlg, string taxCodeIsOverrideFlg, int propertyNum, int pageNumInTaxReturn, int lineNumInTaxReturn, string workpaperReferenceLink, string optionCode, string groupingIndex )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_GroupingIns";

						// The four optional parameters are flagged adParamNullable; they are
						// exactly the four that may later receive DBNull.Value.
						cmd.Parameters[ "@i_sSecondLevelIndex" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters[ "@i_iRatioClassIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters[ "@i_iAccountClassIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters[ "@i_iVendorTypeIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters.Refresh();
						// From here on each value is set by name, so the order of these
						// assignments does not have to follow the procedure's parameter order.
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_sFirstLevelIndex" ].Value = firstLevelIndex;

						// Only the exact text "NULL" maps to database NULL. string.Compare here is
						// case-sensitive, so "null" or " NULL" would be stored as ordinary text,
						// and a null reference is assigned as the value itself.
						if ( string.Compare( "NULL", secondLevelIndex ) == 0 )
						{
							cmd.Parameters[ "@i_sSecondLevelIndex" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_sSecondLevelIndex" ].Value = secondLevelIndex;
						}

						cmd.Parameters[ "@i_sName" ].Value = name;
						cmd.Parameters[ "@i_iGroupingLevel" ].Value = groupingLevel;
						cmd.Parameters[ "@i_iGroupingListIntID" ].Value = groupingListIntID;
						cmd.Parameters[ "@i_iSequence" ].Value = sequence;
						cmd.Parameters[ "@i_cDoNotModifyFlag" ].Value = doNotModifyFlag;
						
						// Zero means no ratio class: 0 is sent as NULL, and any other value, for
						// example 7, is sent unchanged. The account class and vendor type below
						// follow the same rule.
						if ( ratioClassIntID == 0 )
						{
							cmd.Parameters[ "@i_iRatioClassIntID" ].Value = DBNull.Value;
						}
						else 
						{
							cmd.Parameters[ "@i_iRatioClassIntID" ].Value = ratioClassIntID;
						}

						if ( accountClassIntID == 0 )
						{
							cmd.Parameters[ "@i_iAccountClassIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iAccountClassIntID" ].Value = accountClassIntID;
						}

						cmd.Parameters[ "@i_cFinancialStatementItemFlg" ].Value = financialStatementItemFlg;
						cmd.Parameters[ "@i_cDisplayAsLineItemInFinancialStatementFlg" ].Value = displayAsLineItemInFinancialStatementFlg; 
						 
						if ( vendorTypeIntID == 0 )
						{
							cmd.Parameters[ "@i_iVendorTypeIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iVendorTypeIntID" ].Value = vendorTypeIntID;
						}

						 
						// The tax flags, property number, tax-return page and line, workpaper
						// link, option code and grouping index have no NULL marker, so a 0 or an
						// empty string reaches the procedure as that value.
						cmd.Parameters[ "@i_cSendDataToTaxFlg" ].Value = sendDataToTaxFlg; 
						cmd.Parameters[ "@i_cTaxCodeIsOverrideFlg" ].Value = taxCodeIsOverrideFlg; 
						cmd.Parameters[ "@i_iPropertyNum" ].Value = propertyNum; 
						cmd.Parameters[ "@i_iPageNumInTaxReturn" ].Value = pageNumInTaxReturn; 
						cmd.Parameters[ "@i_iLineNumInTaxReturn" ].Value = lineNumInTaxReturn; 
						cmd.Parameters[ "@i_sWorkpaperReferenceLink" ].Value = workpaperReferenceLink; 
						cmd.Parameters[ "@i_sOptionCode" ].Value = optionCode; 
						cmd.Parameters[ "@i_sGroupingIndex" ].Value = groupingIndex; 
									
						object curaffected = null;
						object p = cmd.Parameters;
						// Execute returns after the procedure has run, so the output parameter
						// below is populated in the same Command's collection.
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						// The procedure fills @o_iGroupingIntID. The cast to int throws if the
						// value comes back NULL or not as an integer, and the catch then turns
						// that into a 0 return.
						retval =(int) cmd.Parameters[ "@o_iGroupingIntID" ].Value;

						

					}
					catch(Exception ex)
					{
						// A 0 return therefore signals failure, and the message has already been
						// shown to the user.
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
        }

        public int InsertGroupingList( int trialBalanceIntId, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear )
        {
            
				
					int retval;
					try
					{
						OpenCI();

                        dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_GroupingListIns";
						
						// Only the vendor type parameter is flagged nullable, matching the only
						// value this method may set to DBNull.Value.
						cmd.Parameters[ "@i_iVendorTypeIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						
						if( vendorTypeIntID == 0)
						{
							cmd.Parameters[ "@i_iVendorTypeIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iVendorTypeIntID" ].Value = vendorTypeIntID;
						}

						cmd.Parameters[ "@i_sName" ].Value = sName;
						cmd.Parameters[ "@i_iTaxEntityNumber" ].Value = taxEntityNumber;
						cmd.Parameters[ "@i_cSelectedGroupingListFlg" ].Value = selectedGroupingListFlg;
						cmd.Parameters[ "@i_iSequence" ].Value = sequence;
						cmd.Parameters[ "@i_iM3IntStatus" ].Value = m3IntStatus;
						cmd.Parameters[ "@i_iCreationIntYear" ].Value = creationIntYear;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						// The output key is read from cmd.Parameters after Execute. A NULL or
						// non-integer value fails the cast and the method returns 0.
						retval =(int) cmd.Parameters[ "@o_iGroupingListIntID" ].Value;

						}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Takes the same values as InsertGroupingList plus a groupingListIntID chosen by the
        /// caller. Unlike that method it reads no output parameter and returns 1 on success, or 0
        /// after a shown error.
        /// </summary>
        public int InsertConsGroupingList( int trialBalanceIntId, int groupingListIntID, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_ConsGroupingListIns";
						
						cmd.Parameters[ "@i_iVendorTypeIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iGroupingListIntID" ].Value = groupingListIntID;
						
						// As in InsertGroupingList, a vendor type of 0 means none and is stored as
						// NULL; for example 0 becomes NULL and 3 stays 3.
						if( vendorTypeIntID == 0)
						{
							cmd.Parameters[ "@i_iVendorTypeIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iVendorTypeIntID" ].Value = vendorTypeIntID;
						}

						cmd.Parameters[ "@i_sName" ].Value = sName;
						cmd.Parameters[ "@i_iTaxEntityNumber" ].Value = taxEntityNumber;
						cmd.Parameters[ "@i_cSelectedGroupingListFlg" ].Value = selectedGroupingListFlg;
						cmd.Parameters[ "@i_iSequence" ].Value = sequence;
						cmd.Parameters[ "@i_iM3IntStatus" ].Value = m3IntStatus;
						cmd.Parameters[ "@i_iCreationIntYear" ].Value = creationIntYear;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						// 1 only tells the caller that Execute finished without an exception.
						retval = 1;

					}					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Inserts a lead-sheet format row and returns 1, or 0 after a shown error. Two IDs use 0
        /// as their none marker: referencedMappingIntID 0 and priorPeriodNo 0 become NULL. Here
        /// prior period 0 means NULL, whereas the balance-type mapping inserts below use -2 for
        /// that and keep 0 as a real value.
        /// </summary>
        public int InsertRptLeadSheetFormat( int trialBalanceIntId, int balanceTypePeriodMappingIntID, int referencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula, int sequence, string doNotDeleteFlg, int formatIntID, string blockedFlg, int reportListIntID, string showDetailFlg )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_RptLeadSheetFormatIns";
						
						cmd.Parameters[ "@i_iPriorPeriodNo" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters.Refresh();
						// This procedure spells its key parameter @i_iTrialBalanceIntID with a
						// capital D, unlike most procedures called here; each name must match the
						// procedure's declaration.
						cmd.Parameters[ "@i_iTrialBalanceIntID" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iBalanceTypePeriodMappingIntID" ].Value = balanceTypePeriodMappingIntID;

						if(referencedMappingIntID == 0)
						{
							cmd.Parameters[ "@i_iReferencedMappingIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iReferencedMappingIntID" ].Value = referencedMappingIntID;
						}

						cmd.Parameters[ "@i_iBalanceTypeIntID" ].Value = balanceTypeIntID;
						cmd.Parameters[ "@i_sDescription" ].Value = description;
						cmd.Parameters[ "@i_sAbbreviation" ].Value = abbreviation;
						cmd.Parameters[ "@i_sFormula" ].Value = formula;
						cmd.Parameters[ "@i_iSequence" ].Value = sequence;
						cmd.Parameters[ "@i_cDoNotDeleteFlg" ].Value = doNotDeleteFlg;
												
						// Example: priorPeriodNo 0 stores NULL and priorPeriodNo 2 stores 2;
						// negative values go through unchanged.
						if(priorPeriodNo == 0)
						{
							cmd.Parameters[ "@i_iPriorPeriodNo" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iPriorPeriodNo" ].Value = priorPeriodNo;
						}

						cmd.Parameters[ "@i_iFormatIntID" ].Value = formatIntID;
						cmd.Parameters[ "@i_cBlockedFlg" ].Value = blockedFlg;
						cmd.Parameters[ "@i_iReportListIntID" ].Value = reportListIntID;
						cmd.Parameters[ "@i_cShowDetailFlg" ].Value = showDetailFlg;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1;

					}					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Inserts a consolidation view list row with a viewIntID chosen by the caller and returns
        /// 1, or 0 after a shown error. No value is mapped to NULL, so every argument reaches the
        /// procedure as given.
        /// </summary>
        public int InsertConsViewList( int trialBalanceIntId, int viewIntID, string name, string doNotDeleteFlg )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_ConsViewListIns";

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iViewIntID" ].Value = viewIntID;
						cmd.Parameters[ "@i_sName" ].Value = name;
						cmd.Parameters[ "@i_cDoNotDeleteFlg" ].Value = doNotDeleteFlg;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1;

					}					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        public int InsertViewList(int trialBalanceIntId, string Name, string DoNotDeleteFlg)
        {
            int retval;
            try
            {
                OpenCI();

                dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

                var cmd = new Command();

                cmd.ActiveConnection = ConnectionCI;
                cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_ViewListIns";

                cmd.Parameters.Refresh();
                cmd.Parameters["@i_iTrialBalanceIntId"].Value = trialBalanceIntId;
                cmd.Parameters["@i_sName"].Value = Name;
                cmd.Parameters["@i_cDoNotDeleteFlg"].Value = DoNotDeleteFlg;

                object curaffected = null;
                object p = cmd.Parameters;
                cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);

                // A NULL or non-integer output fails the cast, and the catch returns 0, the same
                // value as any other failure.
                retval = (int)cmd.Parameters["@o_iViewIntID"].Value;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                retval = 0;
            }

            return retval;
        }

        /// <summary>
        /// Stores one account balance for a balance-type/period mapping and returns 1, or 0 after a
        /// shown error. No argument is treated as a none marker, so a zero balance is stored as
        /// zero.
        /// </summary>
        public int InsertBalance( int trialBalanceIntId, int accountIntID, int balanceTypePeriodMappingIntID, decimal newBalanceAmount )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_AccountBalanceIns";
						
										
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iAccountIntID" ].Value = accountIntID;
						cmd.Parameters[ "@i_iBalanceTypePeriodMappingIntID" ].Value = balanceTypePeriodMappingIntID;
						// The amount is a decimal, so large balances reach the database with their
						// cents.
						cmd.Parameters[ "@i_iNewBalanceAmount" ].Value = newBalanceAmount;
						
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1;

					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
			
			
        }

        /// <summary>
        /// Inserts a prior-period row and returns 1, or 0 after a shown error. Every parameter is
        /// set by name, so priorPeriodNo can be assigned last even though it is the second
        /// argument.
        /// </summary>
        public int InsertPriorPeriod( int trialBalanceIntId, int priorPeriodNo, string name, string abbreviation )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_PriorPeriodIns";

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_sName" ].Value = name;
						cmd.Parameters[ "@i_sAbbreviation" ].Value = abbreviation;
						cmd.Parameters[ "@i_iPriorPeriodNo" ].Value = priorPeriodNo;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1;

					}
					catch(Exception ex)
					{
						// ex.Message is already a string, so ToString leaves the text unchanged.
						MessageBox.Show(ex.Message.ToString());
						retval = 0;
					}

					return retval;
				
			
        }

        public int InsertPeriod( int trialBalanceIntId, int periodTypeIntID, int periodIntNo, int periodIntID, int intYear, int priorYearNo, string currentPeriodFlg, int PeriodNoInYear, string isOpenFlg, int priorPeriodNo )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();
						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_PeriodIns";
						
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iPeriodTypeIntID" ].Value = periodTypeIntID;
						cmd.Parameters[ "@i_iPeriodIntNo" ].Value = periodIntNo;
						cmd.Parameters[ "@i_iPeriodIntID" ].Value = periodIntID;
						cmd.Parameters[ "@i_iIntYear" ].Value = intYear;
						cmd.Parameters[ "@i_iPriorYearNo" ].Value = priorYearNo;
						cmd.Parameters[ "@i_cIsCurrentPeriodFlg" ].Value = currentPeriodFlg;
						cmd.Parameters[ "@i_iPeriodNoInYear" ].Value = PeriodNoInYear;
						cmd.Parameters[ "@i_cIsOpenFlg" ].Value = isOpenFlg;
						cmd.Parameters[ "@i_iPriorPeriodNo" ].Value = priorPeriodNo;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1;

					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}
					return retval;
        }

        public int InsertConsolidation( int trialBalanceIntId, string SubsidiaryDocGuid, int subsidiaryBalanceTypePeriodMappingIntID, int subsidiaryGroupingListIntID, int consolidateBalanceTypePeriodMappingIntID, int consolidationLevel, string nameInThisTrialBalanceFlg, int noOfPriorPeriodToImport, int sequence, int roundToNearestDigit )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_ConsolidationIns";

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntID" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_uSubsidiaryDocGuid" ].Value = SubsidiaryDocGuid;
						cmd.Parameters[ "@i_iSubsidiaryBalanceTypePeriodMappingIntID" ].Value = subsidiaryBalanceTypePeriodMappingIntID;
						cmd.Parameters[ "@i_iSubsidiaryGroupingListIntID" ].Value = subsidiaryGroupingListIntID;
						cmd.Parameters[ "@i_iConsolidateBalanceTypePeriodMappingIntID" ].Value = consolidateBalanceTypePeriodMappingIntID;
						cmd.Parameters[ "@i_iConsolidationLevel" ].Value = consolidationLevel;
						cmd.Parameters[ "@i_cUseNameInThisTrialBalanceFlg" ].Value = nameInThisTrialBalanceFlg;
						cmd.Parameters[ "@i_iNoOfPriorPeriodToImport" ].Value = noOfPriorPeriodToImport;
						cmd.Parameters[ "@i_iSequence" ].Value = sequence;
						// roundToNearestDigit, like the other numeric values here, is passed as
						// given with no none marker.
						cmd.Parameters[ "@i_iRoundToNearestDigit" ].Value = roundToNearestDigit;
						
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1;

					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}
					return retval;
				
			
        }

        /// <summary>
        /// Adds one column to a view by linking viewIntID to a balance-type/period mapping at the
        /// given Sequence, and returns 1, or 0 after a shown error.
        /// </summary>
        public int InsertViewColumns( int trialBalanceIntId, int viewIntID, int balanceTypePeriodMappingIntID, int Sequence )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_ViewColumnsIns";

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iViewIntID" ].Value = viewIntID;
						cmd.Parameters[ "@i_iBalanceTypePeriodMappingIntID" ].Value = balanceTypePeriodMappingIntID;
						cmd.Parameters[ "@i_iSequence" ].Value = Sequence;
						
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			


						retval = 1;

					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        public int InsertBalanceTypePeriodMapping( int trialBalanceIntId, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_BalanceTypePeriodMappingIns";

						cmd.Parameters[ "@i_iReferencedMappingIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						// Example: ReferencedMappingIntID 0 with priorPeriodNo -2 stores NULL and
						// NULL; ReferencedMappingIntID 5 with priorPeriodNo 0 stores 5 and 0.
						if ( ReferencedMappingIntID == 0 )
						{
							cmd.Parameters[ "@i_iReferencedMappingIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iReferencedMappingIntID" ].Value = ReferencedMappingIntID;
						}

						cmd.Parameters[ "@i_iTrialBalanceIntID" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iBalanceTypeIntID" ].Value = balanceTypeIntID;

						if ( priorPeriodNo == -2)
						{
                            cmd.Parameters[ "@i_iPriorPeriodNo" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iPriorPeriodNo" ].Value = priorPeriodNo;
						}

						cmd.Parameters[ "@i_sDescription" ].Value = description;
						cmd.Parameters[ "@i_sAbbreviation" ].Value = abbreviation;
						cmd.Parameters[ "@i_sFormula" ].Value = formula;

					
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						// The procedure reports the new mapping key in this output; a NULL value
						// fails the cast and the method returns 0.
						retval = (int)cmd.Parameters[ "@o_iBalanceTypePeriodMappingIntID" ].Value; 
					
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Variant that takes the mapping ID from the caller instead of receiving one, so it reads
        /// no output and returns only 1 or 0. Here both 0 and -2 mark a missing referenced mapping,
        /// while priorPeriodNo still treats only -2 as NULL.
        /// </summary>
        public int InsertBalanceTypePeriodMappingByMaxID( int trialBalanceIntId, int balanceTypePeriodMappingIntID, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_BalanceTypePeriodMappingByMaxIDIns";
						
						cmd.Parameters[ "@i_iReferencedMappingIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iBalanceTypePeriodMappingIntID" ].Value = balanceTypePeriodMappingIntID;

						// Example: ReferencedMappingIntID -2 or 0 becomes NULL while 3 stays 3;
						// priorPeriodNo 0 is still stored as 0.
						if ( ReferencedMappingIntID == 0 || ReferencedMappingIntID == -2 )
						{
							cmd.Parameters[ "@i_iReferencedMappingIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iReferencedMappingIntID" ].Value = ReferencedMappingIntID;
						}

						cmd.Parameters[ "@i_iTrialBalanceIntID" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iBalanceTypeIntID" ].Value = balanceTypeIntID;

						if ( priorPeriodNo == -2)
						{
                            cmd.Parameters[ "@i_iPriorPeriodNo" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iPriorPeriodNo" ].Value = priorPeriodNo;
						}

						cmd.Parameters[ "@i_sDescription" ].Value = description;
						cmd.Parameters[ "@i_sAbbreviation" ].Value = abbreviation;
						cmd.Parameters[ "@i_sFormula" ].Value = formula;

								
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1; 
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Links an account to a grouping. It returns nothing, so a failure shows only as the
        /// message box and the caller carries on.
        /// </summary>
        public void InsertMapAccountGrouping( int trialBalanceIntId, int groupingIntID, int accountIntID )
        {
            
				
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_MapAccountGroupingIns";

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iGroupingIntID" ].Value = groupingIntID;
						cmd.Parameters[ "@i_iAccountIntID" ].Value = accountIntID;
						object curaffected = null;
						object p = cmd.Parameters;
						
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				
			
        }

        public int InsertRatioClass( int trialBalanceIntId, string abbreviation, string description, int accountClassIntId )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText= "USP_TB_Bin_RatioClassIns";

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_sAbbreviation" ].Value = abbreviation;
						cmd.Parameters[ "@i_sDescription" ].Value = description;
						cmd.Parameters[ "@i_iAccountClassIntId" ].Value = accountClassIntId;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = (int)cmd.Parameters[ "@o_iRatioClassIntId" ].Value;

					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        public int InsertAccountClass( int trialBalanceIntId, string abbreviation, string description, int accountTypeIntId, int sequence )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText= "USP_TB_Bin_AccountClassIns";
						
						
						cmd.Parameters[ "@i_iAccountTypeIntId" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;

						if ( accountTypeIntId == 0 )
						{
							cmd.Parameters[ "@i_iAccountTypeIntId" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iAccountTypeIntId" ].Value = accountTypeIntId;
						}

						cmd.Parameters[ "@i_sAbbreviation" ].Value = abbreviation;
						cmd.Parameters[ "@i_sDescription" ].Value = description;
						cmd.Parameters[ "@i_iSequence" ].Value = sequence;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						// A NULL or non-integer output fails the cast and the catch returns 0.
						retval = (int)cmd.Parameters[ "@o_iAccountClassIntID" ].Value;
						

					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        public string CreateTempDatabaseFromBackup( string backupDatabaseFolder, string backupDatabaseFile, int tempTBDatabaseType )
        {
            
				
					string retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_CreateTempDatabaseFromBackup";
						
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_sBackupDatabaseFolder" ].Value = backupDatabaseFolder;
						cmd.Parameters[ "@i_sBackupDatabaseFile" ].Value = backupDatabaseFile;
						cmd.Parameters[ "@i_iTempTBDatabaseType" ].Value = tempTBDatabaseType;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						// The direct string cast throws if the output is NULL, and the catch then
						// returns string.Empty.
						retval = (string)cmd.Parameters[ "@o_TempDatabaseName" ].Value;
						

					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = string.Empty;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Passes a database name to USP_TB_Bin_DropTempDatabase. Errors only show a message box,
        /// and the method still returns normally.
        /// </summary>
        public void DropTempDatabase( string tempDatabaseName )
        {
            
				
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_DropTempDatabase";
						
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_sTempDatabaseName" ].Value = tempDatabaseName;
								
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			


					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				
			
        }



        public int InsertAccount( int trialBalanceIntId, int AccountIntId, string sAccountCharNo, string sDescription, int AccountClassIntID, int RatioClassIntID, int DivisionIntID, int ForeignCurrencyExchangeRateTypeIntID, string AllowDeleteFlg, string IsRoundingAccountFlg, string CurrencySymbol, string SignFlg, string FlipDisplayFlg, string InactiveFlg, string IsRetainedEarningsAccountFlg )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_AccountIns";

						// The four parameters flagged nullable are exactly the four that may
						// receive DBNull.Value below.
						cmd.Parameters[ "@i_iAccountClassIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters[ "@i_iRatioClassIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters[ "@i_iDivisionIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters[ "@i_iForeignCurrencyExchangeRateTypeIntID" ].Attributes = (int) (ParameterAttributesEnum.adParamNullable);
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iAccountIntId" ].Value = AccountIntId;
						cmd.Parameters[ "@i_sAccountCharNo" ].Value = sAccountCharNo;
						cmd.Parameters[ "@i_sDescription" ].Value = sDescription;

						// Example: AccountClassIntID 0 and RatioClassIntID 4 store NULL and 4;
						// DivisionIntID and the exchange-rate type follow the same rule.
						if ( AccountClassIntID == 0 )
						{
							cmd.Parameters[ "@i_iAccountClassIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iAccountClassIntID" ].Value = AccountClassIntID;
						}

						if ( RatioClassIntID == 0 )
						{
							cmd.Parameters[ "@i_iRatioClassIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iRatioClassIntID" ].Value = RatioClassIntID;
						}

						if ( DivisionIntID == 0 )
						{
							cmd.Parameters[ "@i_iDivisionIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iDivisionIntID" ].Value = DivisionIntID;
						}

						if ( ForeignCurrencyExchangeRateTypeIntID == 0 )
						{
							cmd.Parameters[ "@i_iForeignCurrencyExchangeRateTypeIntID" ].Value = DBNull.Value;
						}
						else
						{
							cmd.Parameters[ "@i_iForeignCurrencyExchangeRateTypeIntID" ].Value = ForeignCurrencyExchangeRateTypeIntID;
						}

						cmd.Parameters[ "@i_cAllowDeleteFlg" ].Value = AllowDeleteFlg;
						cmd.Parameters[ "@i_cIsRoundingAccountFlg" ].Value = IsRoundingAccountFlg;
						cmd.Parameters[ "@i_cCurrencySymbol" ].Value = CurrencySymbol;
						cmd.Parameters[ "@i_cSignFlg" ].Value = SignFlg;
						cmd.Parameters[ "@i_cFlipDisplayFlg" ].Value = FlipDisplayFlg;
						cmd.Parameters[ "@i_cInactiveFlg" ].Value = InactiveFlg;
						cmd.Parameters[ "@i_cIsRetainedEarningsAccountFlg" ].Value = IsRetainedEarningsAccountFlg;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						// A NULL or non-integer output fails the cast and the method returns 0.
						retval = (int)cmd.Parameters[ "@o_iAccountIntID" ].Value;

						}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Inserts a journal entry header and returns the GUID key the procedure reports, or
        /// Guid.Empty after a shown error. No argument is mapped to NULL, so empty strings and
        /// zeros reach the procedure as given.
        /// </summary>
        public Guid InsertJournalEntryHeader(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, 
            int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, 
            string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, 
            string EmptyRecurringOnRollForwardFlg, string Note
            ) 
        {
            
				
					Guid retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_JournalEntryHeaderIns";
						
						// Each of these parameters is looked up by name in the command's
						// Parameters collection and must match a name the procedure declares.
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;        
						cmd.Parameters[ "@i_iPeriodTypeIntID" ].Value = PeriodTypeIntID;            
						cmd.Parameters[ "@i_iJournalEntryTypeIntID" ].Value = JournalEntryTypeIntID;
						cmd.Parameters[ "@i_iPeriodIntNo" ].Value = PeriodIntNo;                    
						cmd.Parameters[ "@i_iJournalEntryNo" ].Value = JournalEntryNo;              
						cmd.Parameters[ "@i_sDescription" ].Value = Description;                    
						cmd.Parameters[ "@i_sWorkpaperReference" ].Value = WorkpaperReference;      
						cmd.Parameters[ "@i_cRecurringOnRollforwardFlg" ].Value = RecurringOnRollforwardFlg;
						cmd.Parameters[ "@i_cReversingOnRollforwardFlg" ].Value = ReversingOnRollforwardFlg;
						cmd.Parameters[ "@i_cEmptyRecurringOnRollForwardFlg" ].Value = EmptyRecurringOnRollForwardFlg;     
						cmd.Parameters[ "@i_sNote" ].Value = Note;
						
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

                        // The output value is converted through its string form, so any value
                        // whose text parses as a GUID works. A NULL output makes the conversion
                        // throw, and the catch returns Guid.Empty.
                        retval = new Guid(cmd.Parameters["@o_uJournalEntryGuid"].Value.ToString()); 
					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = Guid.Empty;
					}

					return retval;
				
			
        }

        public Guid InsertWriteUPJournalEntry(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, 
            int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, 
            string WorkpaperReference, string Note) 
        {
            
				
					Guid retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_WriteUpJournalEntryIns";

						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iWriteUpJournalTypeIntID" ].Value = WriteUpJournalTypeIntID;
						cmd.Parameters[ "@i_iPeriodTypeIntID" ].Value = PeriodTypeIntID;
						cmd.Parameters[ "@i_iPeriodIntNo" ].Value = PeriodIntNo;
						cmd.Parameters[ "@i_iAccountIntID" ].Value = AccountIntID;
						cmd.Parameters[ "@i_sDescription" ].Value = Description;
						cmd.Parameters[ "@i_dTransactionDT" ].Value = TransactionDT;
						cmd.Parameters[ "@i_mAmount" ].Value = Amount;
						cmd.Parameters[ "@i_sWorkpaperReference" ].Value = WorkpaperReference;
						cmd.Parameters[ "@i_sNote" ].Value = Note;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			
						
                        // The result is read the same way as in InsertJournalEntryHeader: text
                        // form of the output, parsed into a Guid.
                        retval = new Guid(cmd.Parameters["@o_uJournalEntryGuid"].Value.ToString());
					}

					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = Guid.Empty;

					}

					return retval;
				
			
        }

        /// <summary>
        /// Same steps as InsertWriteUPJournalEntry, but it calls the InsSingle procedure and also
        /// passes the caller's JournalEntryCharNo.
        /// </summary>
        public Guid InsertWriteUPJournalEntrySingle(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, 
            int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, 
            string WorkpaperReference,
            string Note,
            string JournalEntryCharNo
            ) 
        {
            
				
					Guid retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_WriteUpJournalEntryInsSingle";

						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iWriteUpJournalTypeIntID" ].Value = WriteUpJournalTypeIntID;
						cmd.Parameters[ "@i_iPeriodTypeIntID" ].Value = PeriodTypeIntID;
						cmd.Parameters[ "@i_iPeriodIntNo" ].Value = PeriodIntNo;
						cmd.Parameters[ "@i_iAccountIntID" ].Value = AccountIntID;
						cmd.Parameters[ "@i_sDescription" ].Value = Description;
						cmd.Parameters[ "@i_dTransactionDT" ].Value = TransactionDT;
						cmd.Parameters[ "@i_mAmount" ].Value = Amount;
						cmd.Parameters[ "@i_sWorkpaperReference" ].Value = WorkpaperReference;
						cmd.Parameters[ "@i_sNote" ].Value = Note;
						cmd.Parameters[ "@i_sJournalEntryCharNo" ].Value = JournalEntryCharNo;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

                        // A NULL or unparsable output ends in the catch, so Guid.Empty is the only
                        // failure value the caller sees.
                        retval = new Guid(cmd.Parameters["@o_uJournalEntryGuid"].Value.ToString());
					}

					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = Guid.Empty;

					}

					return retval;
				
			
        }

        public int InsertJournalEntryDetail( int trialBalanceIntId, string JournalEntryGuid, int AccountIntID, decimal Debit, decimal Credit, int M3TypeIntID) 
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_JournalEntryDetailIns";

						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						// The GUID is wrapped in braces here, so the caller must pass it bare. A
						// Guid's default ToString() text, such as from the Guid
						// InsertJournalEntryHeader returns, becomes "{...}", while text that
						// already has braces would be wrapped twice.
						cmd.Parameters[ "@i_uJournalEntryGuid" ].Value = "{" + JournalEntryGuid + "}";
						cmd.Parameters[ "@i_iAccountIntID" ].Value = AccountIntID;
						cmd.Parameters[ "@i_mDebit" ].Value = Debit;
						cmd.Parameters[ "@i_mCredit" ].Value = Credit;
						cmd.Parameters[ "@i_iM3TypeIntID" ].Value = M3TypeIntID;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						// The detail key comes back in the output parameter; a NULL value fails
						// the cast and the method returns 0.
						retval = (int)cmd.Parameters[ "@o_iJournalEntryDetailIntId" ].Value;

					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Takes the same parameters as InsertJournalEntryHeader but sends them to
        /// USP_TB_Bin_JournalEntryHeaderInsSingle; the result is read and the failure value chosen
        /// the same way.
        /// </summary>
        public Guid InsertJournalEntryHeaderSingle(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, 
            int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, 
            string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, 
            string EmptyRecurringOnRollForwardFlg, string Note
            ) 
        {
            
				
					Guid retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_JournalEntryHeaderInsSingle";

						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;        
						cmd.Parameters[ "@i_iPeriodTypeIntID" ].Value = PeriodTypeIntID;            
						cmd.Parameters[ "@i_iJournalEntryTypeIntID" ].Value = JournalEntryTypeIntID;
						cmd.Parameters[ "@i_iPeriodIntNo" ].Value = PeriodIntNo;                    
						cmd.Parameters[ "@i_iJournalEntryNo" ].Value = JournalEntryNo;              
						cmd.Parameters[ "@i_sDescription" ].Value = Description;                    
						cmd.Parameters[ "@i_sWorkpaperReference" ].Value = WorkpaperReference;      
						cmd.Parameters[ "@i_cRecurringOnRollforwardFlg" ].Value = RecurringOnRollforwardFlg;
						cmd.Parameters[ "@i_cReversingOnRollforwardFlg" ].Value = ReversingOnRollforwardFlg;
						cmd.Parameters[ "@i_cEmptyRecurringOnRollForwardFlg" ].Value = EmptyRecurringOnRollForwardFlg;     
						cmd.Parameters[ "@i_sNote" ].Value = Note;
						
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			
						
                        retval = new Guid(cmd.Parameters["@o_uJournalEntryGuid"].Value.ToString());
					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = Guid.Empty;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Parameterless overload that runs nothing and returns null.
        /// </summary>
        public ADODB.Recordset GetRecordsetSetFromInlineQuery_StoredProcADODB()
        {
            
					return null;
        }

        /// <summary>
        /// Opens a Recordset straight from SQL text instead of through a Command: a client-side,
        /// forward-only cursor with optimistic locking on the shared connection. Errors are both
        /// traced and shown, then null is returned.
        /// </summary>
        public ADODB.Recordset GetRecordsetSetFromInlineQuery_StoredProcADODB(string sqlString )
        {
            

					// The whole query, including the open of the connection, runs inside a
					// FunctionTimer scope that ends when the method returns by either path.
					using (new FunctionTimer())
					{
						try
						{
							OpenCI();

							ADODB.Recordset ret = new Recordset();						
							ret.LockType = ADODB.LockTypeEnum.adLockOptimistic;
							ret.CursorType = ADODB.CursorTypeEnum.adOpenForwardOnly;
							ret.CursorLocation = ADODB.CursorLocationEnum.adUseClient;

                            // The cursor and lock values just set on ret are passed back into
                            // Open, and -1 leaves the option unspecified, so the provider decides
                            // how to treat sqlString.
                            ret.Open(sqlString, ConnectionCI, ret.CursorType, ret.LockType, -1);              

							return ret;

						}
						catch(Exception exError)
						{
							GaldalinTrace.WriteException(exError);
							MessageBox.Show(exError.Message);
							return null;
						}
					}
				

        }

        /// <summary>
        /// Parameterless overload that runs nothing and returns null.
        /// </summary>
        public ADODB.Recordset GetRecordsetSetFromStoredProcADODB()
        {
         
					return null;

        }

        public ADODB.Recordset GetRecordsetSetFromStoredProcADODB(string sqlString, int iparamID1)
        {
            

					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText= sqlString;

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = iparamID1;
													
						object curaffected = null;
						object p = cmd.Parameters;
						var tmpput = new Recordset();
						tmpput.LockType = LockTypeEnum.adLockOptimistic;
						tmpput.CursorType = CursorTypeEnum.adOpenDynamic;
						tmpput.CursorLocation = CursorLocationEnum.adUseClient;
						// The Recordset Execute returns becomes the result handed to the caller.
						tmpput = cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						return tmpput;
					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						return null;
					}
				
			
        }

        public ADODB.Recordset GetRecordsetSetFromStoredProcADODB(string sqlString, int iparamID1, int iparamID2)
        {
            
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText= sqlString;

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@iTBID" ].Value = iparamID1;
						cmd.Parameters[ "@iViewID" ].Value = iparamID2;
													
						object curaffected = null;
						object p = cmd.Parameters;
						var tmpput = new Recordset();
						tmpput.LockType = LockTypeEnum.adLockOptimistic;
						tmpput.CursorType = CursorTypeEnum.adOpenDynamic;
						tmpput.CursorLocation = CursorLocationEnum.adUseClient;
						tmpput = cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						return tmpput;
					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						return null;
					}
				
			
        }

        public ADODB.Recordset GetRecordsetSetFromStoredProcADODB(string sqlString, int iparamID1, int iparamID2, int iparamID3)
        {
            
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText= sqlString;

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@iParmID1" ].Value = iparamID1;
						cmd.Parameters[ "@iParmID2" ].Value = iparamID2;
						cmd.Parameters[ "@iParmID3" ].Value = iparamID3;
													
						object curaffected = null;
						object p = cmd.Parameters;
						var tmpput = new Recordset();
						tmpput.LockType = LockTypeEnum.adLockOptimistic;
						tmpput.CursorType = CursorTypeEnum.adOpenDynamic;
						tmpput.CursorLocation = CursorLocationEnum.adUseClient;
						tmpput = cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						return tmpput;
					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						return null;
					}
				
			
        }

      public ADODB.Recordset GetRecordsetSetFromStoredProcADODB(string sqlString, string sparamID1, string sparamID2, string sparamID3)
      {
            
					try
					{
						OpenCI();

                        dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText= sqlString;

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@ParamID1" ].Value = sparamID1;
						cmd.Parameters[ "@ParamID2" ].Value = sparamID2;
						cmd.Parameters[ "@ParamID3" ].Value = sparamID3;
													
						object curaffected = null;
						object p = cmd.Parameters;
						var tmpput = new Recordset();
						tmpput.LockType = LockTypeEnum.adLockOptimistic;
						tmpput.CursorType = CursorTypeEnum.adOpenDynamic;
						tmpput.CursorLocation = CursorLocationEnum.adUseClient;
						tmpput = cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						return tmpput;
					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						return null;
					}
				
			
        }

        /// <summary>
        /// Despite its name this overload returns no rows. It runs the procedure with six named
        /// arguments, typed int, string, string, int, int, int in that order, and returns the sixth
        /// parameter's value read back after execution. For example, if the parameter named by
        /// ParamName6 comes back as 12, the method returns 12; a NULL or non-integer value fails
        /// the cast and yields 0.
        /// </summary>
        public int GetRecordsetSetFromStoredProcADODB(string StoredProcedureName, string ParamName1, string ParamName2, string ParamName3, string ParamName4, string ParamName5, string ParamName6, int Param1, string Param2, string Param3, int Param4, int Param5, int Param6)
      {
            
					int retval;	
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText = StoredProcedureName;

						cmd.Parameters.Refresh();
						cmd.Parameters[ParamName1].Value = Param1;
						cmd.Parameters[ParamName2].Value = Param2;
						cmd.Parameters[ParamName3].Value = Param3;
						cmd.Parameters[ParamName4].Value = Param4;
						cmd.Parameters[ParamName5].Value = Param5;
						cmd.Parameters[ParamName6].Value = Param6;
													
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);
						// Only the parameter named by ParamName6 is read back; values in the other
						// five are left in the collection.
						retval = (int)cmd.Parameters[ParamName6].Value;
					}				
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

      /// <summary>
      /// Five-argument form of the overload above: the arguments are typed int, string, string,
      /// int, int, and the method returns the fifth parameter's value after execution, or 0 on
      /// error.
      /// </summary>
      public int GetRecordsetSetFromStoredProcADODB(string StoredProcedureName, string ParamName1, string ParamName2, string ParamName3, string ParamName4, string ParamName5, int Param1, string Param2, string Param3, int Param4, int Param5)
      {
            
					int retval;	
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;
						cmd.CommandText = StoredProcedureName;

						cmd.Parameters.Refresh();
						cmd.Parameters[ParamName1].Value = Param1;
						cmd.Parameters[ParamName2].Value = Param2;
						cmd.Parameters[ParamName3].Value = Param3;
						cmd.Parameters[ParamName4].Value = Param4;
						cmd.Parameters[ParamName5].Value = Param5;
													
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);
						retval = (int)cmd.Parameters[ParamName5].Value;
					}				
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}
					return retval;				
        }

        /// <summary>
        /// Calls USP_TB_Bin_RSSEEK with a table name, a string of field names and a string of
        /// values, and returns the procedure's Recordset, or null after a shown error. How the two
        /// strings are split and matched is left to the procedure.
        /// </summary>
        public ADODB.Recordset RSSEEK( string sTableName , string sFieldNames , string sFieldValues)
        {
            
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_RSSEEK";
						
						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_sTable" ].Value = sTableName;
						cmd.Parameters[ "@i_sIndexStr" ].Value = sFieldNames;
						cmd.Parameters[ "@i_sValueArray" ].Value = sFieldValues;
						object curaffected = null;
						object p = cmd.Parameters;
						var tmpput = new Recordset();
						tmpput.LockType = LockTypeEnum.adLockOptimistic;
						tmpput.CursorType = CursorTypeEnum.adOpenDynamic;
						tmpput.CursorLocation = CursorLocationEnum.adUseClient;
						tmpput = cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						return tmpput;
					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						return null;
					}
				
			
        }

        public int InsertTrialBalanceLinkFormula( int trialBalanceIntId, string name, string description, string formula )
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_TrialBalanceLinkFormulaIns";

						cmd.Parameters.Refresh();
						cmd.Parameters[ "@i_iTrialBalanceIntId" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_sName" ].Value = name;
						cmd.Parameters[ "@i_sDescription" ].Value = description;
						cmd.Parameters[ "@i_sFormula" ].Value = formula;

									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = (int)cmd.Parameters[ "@o_iFormulaIntID" ].Value;
					}					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;
				
			
        }

        /// <summary>
        /// Copies rows from an OLE DB source into a SQL Server table: it runs createTable on the
        /// SQL connection, reads Accessquery from the OLE DB file, bulk-copies the reader into
        /// sqltempTable, then runs runQuery if it is not empty. Failures are rethrown rather than
        /// shown.
        /// </summary>
        public void BulkInsertFromAccess(string Accessfilepath, string AccessConnStr, string sqlConnectionString, string Accessquery, string sqltempTable, string createTable, string runQuery)
        {
            
				
					string AccessConnectionString;
					// The file path is appended to AccessConnStr after "Data Source=", so
					// AccessConnStr must end with a separator; for example "Provider=X;" plus the
					// path gives "Provider=X;Data Source=" followed by the path.
					AccessConnectionString = AccessConnStr + "Data Source=" + Accessfilepath;		
			
					// A separate SqlClient connection, independent of the shared ADO connection
					// and its credentials.
					SqlConnection sqlConnection =new SqlConnection(sqlConnectionString);										
					try
					{											
						sqlConnection.Open();
						SqlCommand sqlCommand = new SqlCommand(createTable,sqlConnection);
						// createTable runs first so the destination table exists before
						// SqlBulkCopy writes into it; this command keeps SqlCommand's default
						// timeout rather than m_CommandTimout.
						sqlCommand.ExecuteNonQuery();
						using(var accessConnection= new OleDbConnection(AccessConnectionString))
						{
                        OleDbCommand command_accessTable = new OleDbCommand(Accessquery, accessConnection);
                        // Only the OLE DB reader command gets the 600-second timeout.
                        command_accessTable.CommandTimeout = m_CommandTimout;
						accessConnection.Open();

						using (var dr = command_accessTable.ExecuteReader())
						 {

							using (var bulkCopy = new SqlBulkCopy(sqlConnection))
							{
								bulkCopy.DestinationTableName = sqltempTable;
								// WriteToServer streams every row from the reader. With no column
								// mappings, SqlBulkCopy matches source and destination columns by
								// position, so the column order of Accessquery must match
								// sqltempTable.
								bulkCopy.WriteToServer(dr);
							}
							// runQuery must not be null; pass an empty string to skip it. The
							// follow-up statement reuses sqlCommand on the same SQL connection
							// after the copy.
							if(runQuery.Length > 0)
							{
								sqlCommand.CommandText = runQuery;
								sqlCommand.ExecuteNonQuery();
							}
							accessConnection.Close();
							sqlConnection.Close();
						 }
					}
				}
					catch(Exception)
					{
						// Rethrows unchanged, so unlike the ADO methods this one reports failures
						// to the caller as exceptions.
						throw;
					}

		}

        /// <summary>
        /// Updates a single write-up journal entry. Each new value is paired with a _ChgFlg
        /// parameter, and the pairs are passed as given, so what the flags select is decided by the
        /// procedure. Returns 1, or 0 after a shown error.
        /// </summary>
        public int UpdateWriteUPJournalEntrySingle( int trialBalanceIntId, string journalEntryGUID, int journalEntryTypeIntID, string journalEntryTypeIntIDChgFlg, string journalEntryCharNo, string journalEntryCharNoChgFlg, int accountIntID, string accountIntIDChgFlg, string description, string descriptionChgFlg, DateTime transactionDt, string transactionDtChgFlg, double amount, string amountChgFlg )
        {
            
				
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_WriteUpJournalEntryUpd";
						

						cmd.Parameters[ "@i_iTrialBalanceIntID" ].Value = trialBalanceIntId;
						// The GUID is wrapped in braces as in InsertJournalEntryDetail and bound
						// to the parameter named @1_uJournalEntryGuid, which must match the
						// procedure's declaration exactly.
						cmd.Parameters[ "@1_uJournalEntryGuid" ].Value = "{" + journalEntryGUID + "}";
						cmd.Parameters[ "@i_iWriteUpJournalTypeIntID" ].Value = journalEntryTypeIntID;
						cmd.Parameters[ "@i_cWriteUpJournalTypeIntID_ChgFlg" ].Value = journalEntryTypeIntIDChgFlg;
						cmd.Parameters[ "@i_sJournalEntryCharNo" ].Value = journalEntryCharNo;
						cmd.Parameters[ "@i_cJournalEntryCharNo_ChgFlg" ].Value = journalEntryCharNoChgFlg;
						cmd.Parameters[ "@i_iAccountIntID" ].Value = accountIntID;
						cmd.Parameters[ "@i_cAccountIntID_ChgFlg" ].Value = accountIntIDChgFlg;
						cmd.Parameters[ "@i_sDescription" ].Value = description;
						cmd.Parameters[ "@i_cDescription_ChgFlg" ].Value = descriptionChgFlg;
						cmd.Parameters[ "@i_dTransactionDt" ].Value = transactionDt;
						cmd.Parameters[ "@i_cTransactionDt_ChgFlg" ].Value = transactionDtChgFlg;
						// amount is a double, like the insert variants' Amount, and goes to
						// @i_mAmount alongside its change flag.
						cmd.Parameters[ "@i_mAmount" ].Value = amount;
						cmd.Parameters[ "@i_cAmount_ChgFlg" ].Value = amountChgFlg;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1;

					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}

					return retval;

        }

        public int ConsolidateImportSubsidiaryTB(int trialBalanceIntId, int subsidiaryTrialBalanceIntId, string subsidiaryTrialBalanceDBName, int subsidiaryBalanceTypeIntIDInSourceTB, int subsidiaryMappingIntIDInConsolidateTB, int maxPriorPeriodNo, int consolidateGroupingListIntID, int subsidiaryGroupingListIntID, int consolidationBasedOnOption, int bookedBalanceMappingIntIDInSourceTB, string overwriteTB, string importBookedBalanceFlg, string reconsolidationFlg)
        {
            
				
					int retval;
					try
					{
						OpenCI();

						dbConnectionCI.CursorLocation = CursorLocationEnum.adUseClient;

						var cmd = new Command();

						cmd.ActiveConnection = ConnectionCI;
						cmd.CommandType = CommandTypeEnum.adCmdStoredProc;
						// This command's timeout is the only bound on the import; a procedure
						// still running after 600 seconds raises an error that reaches the catch
						// and gives 0.
						cmd.CommandTimeout = m_CommandTimout;						
						cmd.CommandText= "USP_TB_Bin_ConsolidateImportSubsidiaryTB";
						
						cmd.Parameters[ "@i_iConsolidateTrialBalanceIntID" ].Value = trialBalanceIntId;
						cmd.Parameters[ "@i_iSubsidiaryTrialBalanceIntID" ].Value = subsidiaryTrialBalanceIntId;
						// The subsidiary database name is a string bound to the parameter named
						// @i_iSubsidiaryTBDBName.
						cmd.Parameters[ "@i_iSubsidiaryTBDBName" ].Value = subsidiaryTrialBalanceDBName;
						cmd.Parameters[ "@i_iSubsidiaryBalanceTypeIntIDInSourceTB" ].Value = subsidiaryBalanceTypeIntIDInSourceTB;
						cmd.Parameters[ "@i_iSubsidiaryMappingIntIDInConsolidateTB" ].Value = subsidiaryMappingIntIDInConsolidateTB;
						cmd.Parameters[ "@i_iMaxPriorPeriodNo" ].Value = maxPriorPeriodNo;
						cmd.Parameters[ "@i_iConsolidateGroupingListIntID" ].Value = consolidateGroupingListIntID;
						cmd.Parameters[ "@i_iSubsidiaryGroupingListIntID" ].Value = subsidiaryGroupingListIntID;
						cmd.Parameters[ "@i_cOverwriteTB" ].Value = overwriteTB;
						cmd.Parameters[ "@i_iConsolidationBasedOnOption" ].Value = consolidationBasedOnOption;
						cmd.Parameters[ "@i_iBookedBalanceMappingIntIDInSourceTB" ].Value = bookedBalanceMappingIntIDInSourceTB;
						cmd.Parameters[ "@i_cImportBookedBalanceFlg" ].Value = importBookedBalanceFlg;
						cmd.Parameters[ "@i_cIsReconsolidationFlg" ].Value = reconsolidationFlg;
									
						object curaffected = null;
						object p = cmd.Parameters;
						cmd.Execute(out curaffected, ref p, (int)CommandTypeEnum.adCmdStoredProc);			

						retval = 1;

					}
					
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
						retval = 0;
					}
					return retval;				
        }

	}

}
