/*
 * Moves one trial balance between a SQL database and a zip package file, in both directions. On
 * export, SaveTrialBalanceAsTemplate asks the data layer for the list of trial balance tables. It
 * runs the matching CreateXML_ method for each table through reflection, and each method writes
 * one XML file into a temporary folder named after the global id. It then adds a propertyinfo.xml
 * that records the trial balance type and package kind, and zips the folder as .TBT or .TBF. On
 * import, ReceiveTrialBalancePackage unzips into the same kind of folder and checks
 * propertyinfo.xml. It then loads each table's XML into a per-table temp table, and a stored
 * procedure copies the rows in. Instance fields carry the delete flags, the current period and the
 * folder paths between these steps, so calls on one instance share and overwrite that state.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using PostSharp;
using System.Text;
using System.Xml;
using Galdalin.CommonLibrary.Zip;
using Galdalin.TrialBalance.ServicesDAL;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.TemplateIO
{
	/// <summary>
	/// Exports a trial balance to a package and imports one back, using an AdminDAL instance for
	/// all database work and a temporary folder for the XML files.
	/// </summary>
	public class TemplateIO
	{
		#region Member Variables

		/// <summary>
		/// Data layer used for every read and write. Every method that touches the database first
		/// throws a NullReferenceException when this is null, before any file or query work starts.
		/// </summary>
		readonly AdminDAL					m_AdminDAL;
		/// <summary>
		/// Captured once, in UTC, when the object is built, and passed to every table insert, so
		/// all rows loaded by one import carry the same timestamp however long the import runs.
		/// </summary>
		readonly DateTime					m_CurrentDT;
		/// <summary>
		/// Package kind fixed for the life of the instance. On export it picks the .TBT or .TBF
		/// extension and decides whether the balance and journal detail CreateXML_ methods zero out
		/// amounts. On import it decides which extension and PackageType value are accepted.
		/// </summary>
		readonly TBPackageTYPE				m_ePackageTYPE;
		/// <summary>
		/// Trial balance id used in every export WHERE filter, passed as the target id on import,
		/// and appended to each temp table name.
		/// </summary>
		readonly long						m_iTrialBalanceIntID;
		/// <summary>
		/// Names the temporary working folder under the system temp path, for both export and
		/// import.
		/// </summary>
		readonly string						m_strGlobalTBGuid;
		/// <summary>
		/// Passed to every data layer call. It is also placed, bracket-quoted, as the database name
		/// in the mapaccountgrouping join.
		/// </summary>
		readonly string						m_strLocalBin;
		/// <summary>
		/// Names used in the package's property document. The constructor sets them, and both the
		/// writer (CreatePropertyInfo, AddPropertyInfo) and the readers (VerifyPackageType,
		/// Insert_TrialBalanceType) use them, so a change must keep both sides in step.
		/// </summary>
		string							m_constPropertyInfoFile;
		string							m_constPropertyPackageTYPE;
		string							m_constPropertyROOT;
		string							m_constPropertyTABLES;
		string							m_constPropertyTBTYPE;
		/// <summary>
		/// Property document built in memory during export. It stays null until CreatePropertyInfo
		/// runs, and AddPropertyInfo depends on it.
		/// </summary>
		XmlDocument					m_PropertyInfoXML;
		/// <summary>
		/// Root element of the property document; AddPropertyInfo appends its name/value elements
		/// directly under it.
		/// </summary>
		XmlElement					m_PropertyROOT;
		/// <summary>
		/// TemplateTables element, the first child of the root; AddPropertyInfoTemplateTable
		/// appends Table children to it.
		/// </summary>
		XmlElement					m_PropertyTABLES;
		/// <summary>
		/// When set, the account, account segment, fund, work paper and balance exports filter on
		/// TrialBalanceIntID -1 instead of this trial balance's id. SaveTrialBalanceAsTemplate also
		/// uses it to force the journal entry and mapping flags on.
		/// </summary>
		bool							m_bDeleteAccount;
		bool							m_bDeleteBalance;
		/// <summary>
		/// When set, the exports drop grouping lists and groupings with GroupingListIntID 0, clear
		/// the consolidation rows, narrow the balance type period mappings, and use the dedicated
		/// view column query.
		/// </summary>
		bool							m_bDeleteCTB;
		/// <summary>
		/// When set, journal entry header rows with JournalEntryTypeIntID 9999 are left out of the
		/// export.
		/// </summary>
		bool							m_bDeleteFirstJE;
		/// <summary>
		/// When set, the journal entry header, detail and write-up entry exports filter on
		/// TrialBalanceIntID 0 instead of this trial balance's id.
		/// </summary>
		bool							m_bDeleteJE;
		/// <summary>
		/// When set, the account-to-grouping mapping export filters on TrialBalanceIntID -1 instead
		/// of this trial balance's id.
		/// </summary>
		bool							m_bDeleteMapAccountGrouping;
		/// <summary>
		/// Current period number, read from the data layer at the start of an export. It is -1
		/// until then. Template exports of commonbalance, clientbalance and otherbalance keep only
		/// rows of this period.
		/// </summary>
		int							m_iCurrentPeriod;
		/// <summary>
		/// Import folder. It ends with a backslash after unzipping, and
		/// Insert_TBTableUsingTempTable refuses to run while it is empty, so table loads only work
		/// after ReceiveTrialBalancePackage has set it.
		/// </summary>
		string							m_strTempDirectoryPath;
		/// <summary>
		/// Export folder, always with a trailing backslash. Every CreateXML_ method and
		/// SavePropertyInfo concatenate their file names onto it.
		/// </summary>
		string							m_strTempPath;

		#endregion
		#region	Constructors

		/// <summary>
		/// Only stores the arguments and resets state. No file, zip or database work happens here,
		/// so a bad id, path or data layer object only shows up when an export or import method
		/// runs.
		/// </summary>
		public TemplateIO(string strGlobalTBGuid, long iTBID, AdminDAL oAdminDAL,string strLocalBin, TBPackageTYPE eTYPE)
		{
			m_constPropertyInfoFile			= "propertyinfo.xml";
			m_constPropertyPackageTYPE		= "PackageType";
			m_constPropertyROOT				= "TBTemplateInfo";
			m_constPropertyTABLES			= "TemplateTables";
			m_constPropertyTBTYPE			= "TrialBalanceType";

			try
			{
				m_AdminDAL						= oAdminDAL;
				m_strGlobalTBGuid				= strGlobalTBGuid;
				m_iTrialBalanceIntID			= iTBID;
				m_strLocalBin					= strLocalBin;
				m_CurrentDT						= System.DateTime.Now.ToUniversalTime();
				m_ePackageTYPE					= eTYPE;
				m_strTempDirectoryPath			= string.Empty;
				m_bDeleteCTB					= false;
				m_bDeleteJE						= false;
				m_bDeleteFirstJE				= false;
				m_bDeleteBalance				= false;
				m_bDeleteMapAccountGrouping		= false;
				m_bDeleteAccount				= false;
				m_PropertyInfoXML				= null;
				m_PropertyROOT					= null;
				m_PropertyTABLES				= null;
				// -1 marks the current period as not yet read; only SaveTrialBalanceAsTemplate
				// replaces it.
				m_iCurrentPeriod				= -1;

			}
			catch(Exception)
			{
				 throw;
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// Case-insensitive, so both the upper-case ".TBT" that ZipFile writes and lower-case names
		/// pass. A null name gives false instead of throwing.
		/// </summary>
		bool IsTBTFile(string f) 
		{
			try
			{
				return f != null && f.EndsWith(".tbt", StringComparison.OrdinalIgnoreCase);

			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Same check as IsTBTFile, for the ".tbf" extension of full packages.
		/// </summary>
		bool IsTBFFile(string f) 
		{
			try
			{
				return f != null && f.EndsWith(".tbf", StringComparison.OrdinalIgnoreCase);

			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Matches the file extension to the package kind. A template needs .tbt, a full package
		/// needs .tbf, and any other enum value fails. Example: eTB_Full with "x.TBT" returns
		/// false, so ReceiveTrialBalancePackage rejects the file before it unzips anything.
		/// </summary>
		bool VerifyPackageExtension(TBPackageTYPE eTYPE, string sPathFile)
		{
			try
			{
				if(eTYPE == TBPackageTYPE.eTB_Template)
				{
					return IsTBTFile(sPathFile);
				}
				else if(eTYPE == TBPackageTYPE.eTB_Full)
				{
					return IsTBFFile(sPathFile);
				}

				return false;
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Reads propertyinfo.xml from an extracted folder and checks that its PackageType text
		/// equals the enum name. That is the same ToString value SaveTrialBalanceAsTemplate writes.
		/// sPath must already end with a separator, because the file name is appended to it
		/// directly.
		/// </summary>
		bool VerifyPackageType(TBPackageTYPE eTYPE, string sPath)
		{
			try
			{
				bool bValid = false;

				try
				{
					string sPropertyPath = string.Empty;

					sPropertyPath  = sPath;
					// Example: "C:\Temp\abc\" plus "propertyinfo.xml" gives
					// "C:\Temp\abc\propertyinfo.xml".
					sPropertyPath += m_constPropertyInfoFile;

					XmlDocument doc = new System.Xml.XmlDocument();
					doc.Load(sPropertyPath);

					string sXPath;
					
					// "//PackageType" matches the first such element at any depth, so the check
					// does not depend on where the element sits under the root.
					sXPath = "//" + m_constPropertyPackageTYPE;

					XmlNode node;

					node = doc.SelectSingleNode(sXPath);

					if(node != null)
					{
						string sData = node.InnerText;

						// Example: a package written as "eTB_Template" passes only when this
						// instance was built with eTB_Template. Empty text or a missing element
						// falls through to false.
						if ((sData != string.Empty) && (sData == eTYPE.ToString()))
						{
							return true;
						}
					}
				}
				catch(Exception)
				{
					return false;
				}
			
				return bValid;
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Builds the working folder path by appending the global id to the system temp path.
		/// Path.GetTempPath returns a path that ends with a separator, so "C:\Temp\" and "abc" give
		/// "C:\Temp\abc" with no trailing separator, and callers add one. Export and import with
		/// the same id use the same folder.
		/// </summary>
		string GetTemporaryPath(string strTBGuid)
		{
			try
			{
				string strTemporaryPath = string.Empty;

				strTemporaryPath = string.Empty;

				try
				{
					strTemporaryPath = System.IO.Path.GetTempPath() + strTBGuid;
				}
				catch(Exception ex)
				{
					throw ex;
				}

				return strTemporaryPath;
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Zips every file in strSourcePath into strTargetPath\strTargetFile, adding the extension
		/// chosen by m_ePackageTYPE. Example: source "C:\Temp\abc\", path "D:\Out", file "MyTB",
		/// template kind gives the pattern "C:\Temp\abc\*.*" and the target "D:\Out\MyTB.TBT". A
		/// package kind other than template or full gets no extension.
		/// </summary>
		void ZipFile(string strTargetFile, string strTargetPath, 
				string strSourcePath)
		{
			try
			{
				try
				{
					IZipProvider zipper = new ZipProviderFactory().CreateZipProvider();

					// Adds a backslash only when the last character is not one already. The export
					// passes m_strTempPath, which already ends in one, so that path is left
					// unchanged.
					if (strSourcePath.LastIndexOf("\\") != (strSourcePath.Length - 1))
					{
						strSourcePath += "\\";
					}

					strSourcePath += "*.*";

					// Ensures a single separator between the target folder and the file name,
					// whether or not the caller supplied one.
					strTargetPath = strTargetPath.EndsWith(@"\") ? strTargetPath : strTargetPath + @"\";
			
					strTargetPath += strTargetFile;

					if(m_ePackageTYPE == TBPackageTYPE.eTB_Template)
					{
						strTargetPath += ".TBT";
					}
					else if(m_ePackageTYPE == TBPackageTYPE.eTB_Full)
					{
						strTargetPath += ".TBF";
					}

					zipper.Zip(strSourcePath, strTargetPath, "NoSystem", false, false, "");
				}
				catch (Exception ex)
				{
					// Wraps any provider failure with this method's name. Each caller adds its own
					// prefix, so messages chain like "ERROR SaveTrialBalanceAsTemplate: ERROR
					// TemplateIO ZipFile: ...".
					throw new Exception("ERROR TemplateIO ZipFile: " + ex.Message);
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Exports the trial balance. In order, it stores the flags, reads the current period,
		/// creates the temp folder, writes the property document and one XML per table, zips the
		/// folder, and removes it. The flags only change what the CreateXML_ methods select and
		/// which columns they zero.
		/// </summary>
		public void SaveTrialBalanceAsTemplate(	bool		bDeleteCTB,
												bool		bDeleteJE,
												bool		bDeleteFirstJE,
												bool		bDeleteBalance,
												bool		bDeleteMapAccountGrouping,
												bool		bDeleteAccount,
												string		sTemplateName,
												string		sTemplatePath	)
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR SaveTrialBalanceAsTemplate: Require SQL DAL object does not exists.");
				}

				try
				{
					// The flags are copied into fields because the CreateXML_ methods take no
					// parameters and read them from the instance when reflection invokes them.
					m_bDeleteCTB					= bDeleteCTB;
					m_bDeleteJE						= bDeleteJE;
					m_bDeleteFirstJE				= bDeleteFirstJE;
					m_bDeleteBalance				= bDeleteBalance;
					m_bDeleteMapAccountGrouping		= bDeleteMapAccountGrouping;
					m_bDeleteAccount				= bDeleteAccount;

					// Must run before the table loop, because template-mode balance exports filter
					// on m_iCurrentPeriod; without it they would filter on PeriodIntNo -1.
					m_iCurrentPeriod = m_AdminDAL.GetPeriodIntNo(m_iTrialBalanceIntID, 0, m_strLocalBin);
					// Removing accounts forces the journal entry, first journal entry and mapping
					// flags on, since those tables carry AccountIntID values. Example:
					// bDeleteAccount true with bDeleteJE false sets all three to true. With
					// bDeleteAccount false, the flags stay exactly as passed.
					if((m_bDeleteAccount) && ((!m_bDeleteJE) || (!m_bDeleteFirstJE) || (!m_bDeleteMapAccountGrouping)))
					{
						m_bDeleteJE						= true;
						m_bDeleteFirstJE				= true;
						m_bDeleteMapAccountGrouping		= true;
					}
						
					// Directory.CreateDirectory returns the existing folder when it already exists
					// rather than failing.
					string strTemporaryPath = GetTemporaryPath(m_strGlobalTBGuid);

					DirectoryInfo di = Directory.CreateDirectory(strTemporaryPath);
					// The trailing backslash is added once here, so each CreateXML_ method can
					// append its file name directly.
					m_strTempPath = strTemporaryPath;
					m_strTempPath += @"\";

					try
					{
						// The property document must exist before AddPropertyInfo runs, because
						// AddPropertyInfo uses m_PropertyInfoXML and m_PropertyROOT.
						CreatePropertyInfo();

						// The trial balance type is stored as text. On import,
						// Insert_TrialBalanceType reads it back and converts it to a 16-bit value.
						AddPropertyInfo(m_constPropertyTBTYPE, Convert.ToString(
								m_AdminDAL.GetTrialBalanceType(m_iTrialBalanceIntID))); 
						// PackageType is recorded so that VerifyPackageType can reject a package
						// opened with the wrong kind. Any kind other than full is written as
						// template.
						if(m_ePackageTYPE == TBPackageTYPE.eTB_Full)
						{
							AddPropertyInfo(m_constPropertyPackageTYPE, TBPackageTYPE.eTB_Full.ToString());
						}
						else
						{
							AddPropertyInfo(m_constPropertyPackageTYPE, TBPackageTYPE.eTB_Template.ToString());
						}
						
						DataTable oTable = m_AdminDAL.GetTrialBalanceTables();

						// An empty table list skips the loop, and the package then holds only
						// propertyinfo.xml.
						if(oTable.Rows.Count > 0)
						{
							string strTable;
							MethodInfo CreateXML  = null;
							object[] parameters = null; 

							for (int i = 0; i < oTable.Rows.Count; i++)
							{
								strTable = string.Empty;
								// The table name is taken from column index 1 of each row, so the
								// code depends on the column order of the list the data layer
								// returns.
								strTable = oTable.Rows[i][1].ToString();

								CreateXML  = null; 
								// The method name is built in lower case. For example,
								// "JournalEntryHeader" becomes CreateXML_journalentryheader. The
								// NonPublic and Instance flags are needed because every CreateXML_
								// method is a private instance method. A table with no matching
								// method is skipped silently and gets no XML file.
								CreateXML = typeof(TemplateIO).GetMethod("CreateXML_" + strTable.ToLower(),BindingFlags.Instance | BindingFlags.NonPublic);
								if(CreateXML != null)
								{
									parameters = null; 
									// The parameters are null because every CreateXML_ method
									// takes none. An exception thrown inside one arrives here
									// wrapped in a TargetInvocationException.
									CreateXML.Invoke(this, parameters);
								}
							}
						}

						// Saved after the table loop and before zipping, so propertyinfo.xml is in
						// the folder when it is packed.
						SavePropertyInfo();

						ZipFile(sTemplateName,sTemplatePath, m_strTempPath);

						// Removes the folder after a successful zip. The catch below also removes
						// it when any step from CreatePropertyInfo through the zip fails, and then
						// rethrows.
						di.Delete(true);
					}
					catch(Exception ex)
					{
						di.Delete(true);
						throw ex;
					}
				}
				catch(Exception ex)
				{
					// Prefixes the method name onto whatever message came from the data layer, the
					// reflection call, the file system or the zip step.
					throw new Exception("ERROR SaveTrialBalanceAsTemplate: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Shortcut for a full export. It requires a non-empty name and path, then calls
		/// SaveTrialBalanceAsTemplate with the journal entry flag on, the account flag taken from
		/// bClearAccounts, and every other flag off. The extension and the zeroing of amounts still
		/// follow the package kind given to the constructor. Example: bClearAccounts true triggers
		/// the cascade, which also turns on the first journal entry and mapping flags.
		/// </summary>
		public void CreateFullTrialBalance(string sMDBName, string sMDBPath, bool bClearAccounts)
		{
			try
			{
				if((string.IsNullOrEmpty(sMDBName)) || (string.IsNullOrEmpty(sMDBPath)))
				{
					throw new Exception("ERROR CreateFullTrialBalance: null or empty string provided for required string parameters.");
				}

				try
				{
					SaveTrialBalanceAsTemplate(false, true, false, false, false, bClearAccounts,
						sMDBName,sMDBPath);
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateFullTrialBalance: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Imports a package. It checks the extension and that the file exists, unzips into a fresh
		/// temp folder, verifies the package kind, sets the trial balance type, loads each table in
		/// a fixed order, and removes the folder. Each table load goes through
		/// Insert_TBTableUsingTempTable.
		/// </summary>
		public void ReceiveTrialBalancePackage(string sTBPackagePathFile)
		{
			try
			{
				if((string.IsNullOrEmpty(sTBPackagePathFile)))
				{
					throw new Exception("ERROR ReceiveTrialBalancePackage: null or empty string provided for required string parameter.");
				}

				try
				{
					// The extension check runs first because it needs no disk access; a wrong kind
					// fails before the file's existence is checked.
					if(!VerifyPackageExtension(m_ePackageTYPE, sTBPackagePathFile))
					{
						throw new Exception("INVALID file type to trial balance package. ");
					}

					if(!File.Exists(sTBPackagePathFile))
					{
						throw new Exception("INVALID path to trial balance package. ");
					}

					m_strTempDirectoryPath = String.Empty;

					// Uses the same folder path an export with this global id would use.
					m_strTempDirectoryPath = GetTemporaryPath(m_strGlobalTBGuid);

					DirectoryInfo di = new DirectoryInfo(m_strTempDirectoryPath);

					// Any existing folder is deleted recursively before being recreated. Without
					// this, files left from an earlier package, such as an optional fundtype.xml,
					// could be loaded together with this one.
					if(Directory.Exists(m_strTempDirectoryPath))
					{
						di.Delete(true);
					}
					
					di.Create();

					IZipProvider zipper = new ZipProviderFactory().CreateZipProvider();

					zipper.UnZip(sTBPackagePathFile, "*", m_strTempDirectoryPath, "NoSystem", true);

					// Adds the trailing separator that VerifyPackageType, Insert_TrialBalanceType
					// and Insert_TBTableUsingTempTable need, since they append file names
					// directly.
					if (m_strTempDirectoryPath.LastIndexOf("\\") != (m_strTempDirectoryPath.Length - 1))
					{
						m_strTempDirectoryPath += "\\";
					}

					// When the kind does not match, the extracted folder is removed before
					// throwing.
					if(!VerifyPackageType(m_ePackageTYPE, m_strTempDirectoryPath))
					{
						di.Delete(true);
						throw new Exception("UNABLE to verify trial balance package type(TBT/TBF). ");
					}

					// Sets the trial balance type before any table rows are loaded.
					Insert_TrialBalanceType(m_iTrialBalanceIntID, m_strTempDirectoryPath);

					// Each builder holds a comma-separated list of name and SQL type pairs that
					// defines one temp table. It lists the same columns the matching CreateXML_
					// method selects, in the same order. The builder is cleared with Remove before
					// each table is described.
					StringBuilder sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("AccountTypeIntID smallint,");
					sbColumns.Append("Name varchar(3),");
					sbColumns.Append("Description varchar(64),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// The last argument is the timeout handed to the data layer for the stored
					// procedure. Most tables use 300; larger balance and fund tables get more.
					Insert_TBTableUsingTempTable("accounttype" ,sbColumns.ToString(), "dbo.USP_TB_Admin_AccountTypeInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("Balance VARCHAR(20),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");
					
					// Beginning balances keep Balance as text (VARCHAR(20)), matching the other
					// amount columns in this import.
					Insert_TBTableUsingTempTable("writeupyearbeginningbalance" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_WriteUpYearBeginningBalanceInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("GroupingListIntID int,");
					sbColumns.Append("VendorTypeIntID smallint,");
					sbColumns.Append("Name varchar(128),");
					sbColumns.Append("DoNotDeleteFlg char(1),");
					sbColumns.Append("TaxEntityNumber smallint,");
					sbColumns.Append("SelectedGroupingListFlg char(1),");
					sbColumns.Append("Sequence int,");
					sbColumns.Append("M3IntStatus smallint,");
					sbColumns.Append("CreationIntYear smallint,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");
					
					// The grouping lists load before the grouping rows further down, which carry
					// GroupingListIntID.
					Insert_TBTableUsingTempTable("groupinglist" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_GroupingListInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("WriteUpJournalTypeIntID smallint,");
					sbColumns.Append("Abbreviation varchar(8),");
					sbColumns.Append("Name varchar(64),");
					sbColumns.Append("UsedPrevDtAsDefaultFlg char(1),");
					sbColumns.Append("DefaultTransactionDt datetime,");
					sbColumns.Append("ReferenceIntNo int,");
					sbColumns.Append("RepeatPrevAccountNoFlg char(1),");
					sbColumns.Append("RepeatPrevAccountDescriptionFlg char(1),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("writeupjournaltype", sbColumns.ToString(), 
						"dbo.USP_TB_Admin_WriteUpJournalTypeInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint, ");
					sbColumns.Append("ViewIntID smallint, ");
					sbColumns.Append("Name varchar(64), ");
					sbColumns.Append("DoNotDeleteFlg char, ");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// Views load before viewcolumns, which reference ViewIntID.
					Insert_TBTableUsingTempTable("viewlist" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_ViewListInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("PriorPeriodNo smallint,");
					sbColumns.Append("Name varchar(64),");
					sbColumns.Append("Abbreviation varchar(16),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("priorperiod" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_PriorPeriodInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("FormulaIntID int,");
					sbColumns.Append("Name varchar(64),");
					sbColumns.Append("Description varchar(64),");
					sbColumns.Append("Formula varchar(max),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("trialbalancelinkformula" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_TrialBalanceLinkFormulaInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("WriteUpJournalTypeIntID smallint,");
					sbColumns.Append("DateTypeIntID smallint,");
					sbColumns.Append("TranDtTm datetime,");
					sbColumns.Append("ReferenceNo smallint,");
					sbColumns.Append("AccountNoDescription smallint,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("writeupjournalsetting" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_WriteUpJournalSettingInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("PeriodTypeIntID smallint,");
					sbColumns.Append("PeriodIntNo smallint,");
					sbColumns.Append("BeginDt datetime,");
					sbColumns.Append("EndDt datetime,");
					sbColumns.Append("PeriodIntID int,");
					sbColumns.Append("IntYear smallint,");
					sbColumns.Append("PriorYearNo smallint,");
					sbColumns.Append("IsCurrentPeriodFlg char(1),");
					sbColumns.Append("PeriodNoInYear smallint,");
					sbColumns.Append("IsOpenFlg char(1),");
					sbColumns.Append("PriorPeriodNo smallint,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// The period definitions load before the journal entry and balance tables,
					// which carry PeriodTypeIntID and PeriodIntNo.
					Insert_TBTableUsingTempTable("period" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_PeriodInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("AccountClassIntID int,");
					sbColumns.Append("AccountTypeIntID smallint,");
					sbColumns.Append("Abbreviation varchar(8),");
					sbColumns.Append("Description varchar(128),");
					sbColumns.Append("Sequence smallint,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");
					
					// Account classes load before ratio classes, groupings and accounts, all of
					// which carry AccountClassIntID.
					Insert_TBTableUsingTempTable("accountclass" ,sbColumns.ToString(),
						"dbo.USP_TB_Admin_AccountClassInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("RatioClassIntID int,");
					sbColumns.Append("Abbreviation varchar(8),");
					sbColumns.Append("Description varchar(64),");
					sbColumns.Append("AccountClassIntID int,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("ratioclass" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_RatioClassInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("BalanceTypePeriodMappingIntID smallint,");
					sbColumns.Append("ReferencedMappingIntID smallint,");
					sbColumns.Append("BalanceTypeIntID smallint,");
					sbColumns.Append("PriorPeriodNo smallint,");
					sbColumns.Append("Description varchar(256),");
					sbColumns.Append("Abbreviation varchar(32),");
					sbColumns.Append("Formula varchar(2048),");
					sbColumns.Append("Sequence int,");
					sbColumns.Append("DoNotDeleteFlg char(1),");
					sbColumns.Append("FormatIntID smallint,");
					sbColumns.Append("BlockedFlg char(1),");
					sbColumns.Append("ReportListIntID int,");
					sbColumns.Append("ShowDetailFlg char(1),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// Lead sheet format rows share the first columns of balancetypeperiodmapping
					// and add sequence, format and report fields.
					Insert_TBTableUsingTempTable("rptleadsheetformat" ,sbColumns.ToString(),
						"dbo.USP_TB_Admin_RptLeadSheetFormatInsSET", 300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("BalanceTypePeriodMappingIntID smallint,");
					sbColumns.Append("ReferencedMappingIntID smallint,");
					sbColumns.Append("BalanceTypeIntID smallint,");
					sbColumns.Append("PriorPeriodNo smallint,");
					sbColumns.Append("Description varchar(256),");
					sbColumns.Append("Abbreviation varchar(32),");
					sbColumns.Append("Formula varchar(2048),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// This table gets a larger timeout value, 1200, than the default 300 used for
					// most tables.
					Insert_TBTableUsingTempTable("balancetypeperiodmapping" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_BalanceTypePeriodMappingInsSET",1200);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("SubsidiaryDocGuid varchar(36),");
					sbColumns.Append("SubsidiaryBalanceTypePeriodMappingIntID smallint,"); 
					sbColumns.Append("SubsidiaryGroupingListIntID int,"); 
					sbColumns.Append("ConsolidateBalanceTypePeriodMappingIntID smallint,");
					sbColumns.Append("ConsolidationLevel smallint,");
					sbColumns.Append("UseNameInThisTrialBalanceFlg char,");
					sbColumns.Append("NoOfPriorPeriodToImport smallint,");
					sbColumns.Append("Sequence smallint,");
					sbColumns.Append("RoundToNearestDigit smallint,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// A template exported with the consolidation flag set carries only rows stored
					// under id 0, so this load may find an empty table and skip it.
					Insert_TBTableUsingTempTable("consolidation" ,sbColumns.ToString(),
						"dbo.USP_TB_Admin_ConsolidationInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("GroupingIntID int,");
					sbColumns.Append("GroupingListIntID int,");
					sbColumns.Append("FirstLevelIndex varchar(32),");
					sbColumns.Append("SecondLevelIndex varchar(32),");
					sbColumns.Append("Name varchar(256),");
					sbColumns.Append("GroupingIndex varchar(32),");
					sbColumns.Append("GroupingLevel smallint,");
					sbColumns.Append("Sequence int,");
					sbColumns.Append("AccountClassIntID int,");
					sbColumns.Append("RatioClassIntID int,");
					sbColumns.Append("FlipTypeIntID smallint,");
					sbColumns.Append("FlipToGroupingIntID int,"); 
					sbColumns.Append("DoNotModifyFlag char(1),");
					sbColumns.Append("MappingTypeIntID smallint,");
					sbColumns.Append("CompanyOrFundCode varchar(32),");
					sbColumns.Append("FinancialStatementItemFlg char(1),");
					sbColumns.Append("DisplayAsLineItemInFinancialStatementFlg char(1),");
					sbColumns.Append("SendDataToTaxFlg char(1),");
					sbColumns.Append("TaxCodeIsOverrideFlg char(1),");
					sbColumns.Append("TaxCodeSupportDetailsFlg char(1),");
					sbColumns.Append("PropertyNum int,");
					sbColumns.Append("PageNumInTaxReturn int,");
					sbColumns.Append("LineNumInTaxReturn int,");
					sbColumns.Append("VendorTypeIntID smallint,");
					sbColumns.Append("TaxSuffix varchar(16),");
					sbColumns.Append("WorkpaperReferenceLink varchar(512),");
					sbColumns.Append("DisabledFlg char(1),");
					sbColumns.Append("TaxGroup varchar(16),");
					sbColumns.Append("OptionCode varchar(16),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// Groupings carry the longest column list. Their nullable ids arrive as -1
					// through the ISNULL aliases in CreateXML_grouping.
					Insert_TBTableUsingTempTable("grouping" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_GroupingInsSET",300);

					// The fund tables load only when fundtype.xml is present in the package.
					// Without this check, a package with no fund files would fail with the
					// required-file error from Insert_TBTableUsingTempTable.
					if(File.Exists(m_strTempDirectoryPath + "fundtype.xml")) 
					{
						sbColumns.Remove(0, sbColumns.Length);

						sbColumns.Append("TrialBalanceIntID bigint,");
						sbColumns.Append("FundTypeIntID int,");
						sbColumns.Append("FundTypeIndex nvarchar(16),");
						sbColumns.Append("Description nvarchar(256),");
						sbColumns.Append("FundCharIDRangeStart nvarchar(16),");
						sbColumns.Append("FundCharIDRangeEnd nvarchar(16),");
						sbColumns.Append("Sequence int,");
						sbColumns.Append("CreatedDtTm varchar(30),");
						sbColumns.Append("LastUpdatedDtTm varchar(30)");
						
						Insert_TBTableUsingTempTable("fundtype" ,sbColumns.ToString(), 
							"dbo.USP_TB_Admin_FundTypeInsSET",600);

						sbColumns.Remove(0, sbColumns.Length);

						sbColumns.Append("TrialBalanceIntID bigint,");
						sbColumns.Append("FundSubTypeIntID int,");
						sbColumns.Append("FundSubTypeIndex nvarchar(16),");
						sbColumns.Append("Description nvarchar(256),");
						sbColumns.Append("FundTypeIntId int,");
						sbColumns.Append("FundRangeStart nvarchar(16),");
						sbColumns.Append("FundRangeEnd nvarchar(16),");
						sbColumns.Append("Sequence int,");
						sbColumns.Append("CreatedDtTm varchar(30),");
						sbColumns.Append("LastUpdatedDtTm varchar(30)");
						
						Insert_TBTableUsingTempTable("fundsubtype" ,sbColumns.ToString(), 
							"dbo.USP_TB_Admin_FundSubTypeInsSET",600);

						sbColumns.Remove(0, sbColumns.Length);

						sbColumns.Append("TrialBalanceIntID bigint,");
						sbColumns.Append("FundIntID int,");
						sbColumns.Append("FundCharID nvarchar(16),");
						sbColumns.Append("Description nvarchar(256),");
						sbColumns.Append("FundSubTypeIntId int,");
						sbColumns.Append("FundTypeIntId int,");
						sbColumns.Append("Sequence int,");
						sbColumns.Append("CreatedDtTm varchar(30),");
						sbColumns.Append("LastUpdatedDtTm varchar(30)");
						
						Insert_TBTableUsingTempTable("fund" ,sbColumns.ToString(), 
							"dbo.USP_TB_Admin_FundInsSET",600);
					}

					// The account segment table is optional in the same way and loads only when
					// its XML file is present.
					if(File.Exists(m_strTempDirectoryPath + "accountsegment.xml")) 
					{
						sbColumns.Remove(0, sbColumns.Length);

						sbColumns.Append("TrialBalanceIntID bigint,");
						sbColumns.Append("SegmentIntID smallint,");
						sbColumns.Append("Name varchar(128),");
						sbColumns.Append("StartingPosition smallint,");
						sbColumns.Append("Length smallint,");
						sbColumns.Append("AccountSegmentTypeCd char(4),");
						sbColumns.Append("IsDeletedFlg char(1),");
						sbColumns.Append("LastUpdatedDtTm varchar(30)");
						
						Insert_TBTableUsingTempTable("accountsegment" ,sbColumns.ToString(), 
							"dbo.USP_TB_Admin_AccountSegmentInsSET",600);
					}

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("AccountCharNo varchar(256),");
					sbColumns.Append("Description varchar(256),");
					sbColumns.Append("AccountClassIntID int,");
					sbColumns.Append("RatioClassIntID int,");
					sbColumns.Append("DivisionIntID int,");
					sbColumns.Append("ForeignCurrencyExchangeRateTypeIntID int,");
					sbColumns.Append("IsRoundingAccountFlg char(1),");
					sbColumns.Append("AllowDeleteFlg char(1),");
					sbColumns.Append("CurrencySymbol char(1),");
					sbColumns.Append("SignFlg char(1),");
					sbColumns.Append("FlipDisplayFlg char(1),");
					sbColumns.Append("InactiveFlg char(1),");
					sbColumns.Append("IsRetainedEarningsAccountFlg char(1),");
					sbColumns.Append("LastUpdatedDtTm varchar(30),");
					sbColumns.Append("FundIntID int");
					
					// Accounts load after classes, ratio classes and funds, whose ids they carry.
					Insert_TBTableUsingTempTable("account" ,sbColumns.ToString(),
						"dbo.USP_TB_Admin_AccountInsSET",600);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("JournalEntryGuid varchar(36),");
					sbColumns.Append("PeriodTypeIntID smallint,");
					sbColumns.Append("PeriodIntNo smallint,");
					sbColumns.Append("JournalEntryTypeIntID int,");
					sbColumns.Append("JournalEntryNo int,");
					sbColumns.Append("TranDate datetime,");
					sbColumns.Append("Description varchar(256),");
					sbColumns.Append("WorkpaperReference varchar(32),");
					sbColumns.Append("RecurringOnRollforwardFlg char(1),");
					sbColumns.Append("ReversingOnRollforwardFlg char(1),");
					sbColumns.Append("EmptyRecurringOnRollForwardFlg char(1),");
					sbColumns.Append("Note varchar(2048),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// Headers load before the detail rows, which share JournalEntryGuid.
					Insert_TBTableUsingTempTable("journalentryheader" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_JournalEntryHeaderInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("ViewIntID smallint,");
					sbColumns.Append("BalanceTypePeriodMappingIntID smallint,");
					sbColumns.Append("Sequence smallint,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("viewcolumns" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_ViewColumnsInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("BalanceTypePeriodMappingIntID smallint,");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("Note varchar(64),");
					sbColumns.Append("WorkPaperReferenceName varchar(64),");
					sbColumns.Append("WorkPaperReferenceIndex varchar(64),");
					sbColumns.Append("ScreenTip varchar(64),");
					sbColumns.Append("TypeIntID smallint,");
					sbColumns.Append("YearEndDt datetime,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("workpaperreferencetext" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_WorkPaperReferenceTextInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("JournalEntryDetailIntID int,");
					sbColumns.Append("JournalEntryGuid varchar(36),");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("Debit VARCHAR(20),");
					sbColumns.Append("Credit VARCHAR(20),");
					sbColumns.Append("iM3Type smallint,");
					sbColumns.Append("LastUpdatedDtTm varchar(30),");
                    sbColumns.Append("JournalEntryLink nvarchar(max)");

                    // Detail rows end with JournalEntryLink as nvarchar(max), matching the last
                    // column CreateXML_journalentrydetail selects.
                    Insert_TBTableUsingTempTable("journalentrydetail", sbColumns.ToString(),
						"dbo.USP_TB_Admin_JournalEntryDetailInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("JournalEntryGuid varchar(36),");
					sbColumns.Append("WriteUpJournalTypeIntID smallint,");
					sbColumns.Append("JournalEntryIntID int,");
					sbColumns.Append("JournalEntryCharNo varchar(10),");
					sbColumns.Append("PeriodTypeIntID smallint,");
					sbColumns.Append("PeriodIntNo smallint,");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("Description varchar(256),");
					sbColumns.Append("TransactionDt datetime,");
					sbColumns.Append("Amount VARCHAR(20),");
					sbColumns.Append("WorkpaperReference varchar(32),");
					sbColumns.Append("Note varchar(2048),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("writeupjournalentry" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_WriteUpJournalEntryInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);
					
					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("GroupingIntID int,");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// The mappings load after both accounts and groupings, since each row pairs a
					// GroupingIntID with an AccountIntID.
					Insert_TBTableUsingTempTable("mapaccountgrouping" ,sbColumns.ToString(),
						"dbo.USP_TB_Admin_MapAccountGroupingInsSET",300);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("PeriodTypeIntID smallint,");
					sbColumns.Append("PeriodIntNo smallint,");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("UnadjustedBalance VARCHAR(20),");
					sbColumns.Append("AdjustingJournalEntries VARCHAR(20),");
					sbColumns.Append("AdjustedBalance VARCHAR(20),");
					sbColumns.Append("ReclassifyingJournalEntries VARCHAR(20),");
					sbColumns.Append("FinalBalance VARCHAR(20),");
					sbColumns.Append("FederalTaxJournalEntries VARCHAR(20),");
					sbColumns.Append("FederalTaxBalance VARCHAR(20),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					// The three balance tables come last and get the largest timeout value, 1500.
					Insert_TBTableUsingTempTable("commonbalance" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_CommonBalanceInsSET",1500);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("PeriodTypeIntID smallint,");
					sbColumns.Append("PeriodIntNo smallint,");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("StateTaxJournalEntries VARCHAR(20),");
					sbColumns.Append("StateTaxBalance VARCHAR(20),");
					sbColumns.Append("ProposedJournalEntries VARCHAR(20),");
					sbColumns.Append("ProposedBalance VARCHAR(20),");
					sbColumns.Append("IFRSJournalEntries VARCHAR(20),");
					sbColumns.Append("IFRSBalance VARCHAR(20),");
					sbColumns.Append("OtherJournalEntriesOne VARCHAR(20),");
					sbColumns.Append("OtherBalanceOne VARCHAR(20),");
					sbColumns.Append("OtherJournalEntriesTwo VARCHAR(20),");
					sbColumns.Append("OtherBalanceTwo VARCHAR(20),");
					sbColumns.Append("OtherJournalEntriesThree VARCHAR(20),");
					sbColumns.Append("OtherBalanceThree VARCHAR(20),");
					sbColumns.Append("OtherImportedBalanceOne VARCHAR(20),");
					sbColumns.Append("OtherImportedBalanceTwo VARCHAR(20),");
					sbColumns.Append("OtherImportedBalanceThree VARCHAR(20),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("otherbalance" ,sbColumns.ToString(), 
						"dbo.USP_TB_Admin_OtherBalanceInsSET",1500);

					sbColumns.Remove(0, sbColumns.Length);

					sbColumns.Append("TrialBalanceIntID bigint,");
					sbColumns.Append("PeriodTypeIntID smallint,");
					sbColumns.Append("PeriodIntNo smallint,");
					sbColumns.Append("AccountIntID int,");
					sbColumns.Append("BeginningBalance VARCHAR(20),");
					sbColumns.Append("YearToDateBeginningBalance VARCHAR(20),");
					sbColumns.Append("ClientJournalEntries VARCHAR(20),");
					sbColumns.Append("UnadjustedYearToDateBalance VARCHAR(20),");
					sbColumns.Append("LastUpdatedDtTm varchar(30)");

					Insert_TBTableUsingTempTable("clientbalance", sbColumns.ToString(), 
						"dbo.USP_TB_Admin_ClientBalanceInsSET", 1500);

					// The folder is removed only after the last table has loaded.
					di.Delete(true);
				}
				catch(Exception ex)
				{
					// Prefixes the method name; a failing table load already carries the table
					// name from Insert_TBTableUsingTempTable.
					throw new Exception("ERROR ReceiveTrialBalancePackage: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Reads the TrialBalanceType element from the extracted propertyinfo.xml and stores it for
		/// iTBID. When the element is missing, nothing is inserted and no error is raised. When the
		/// text is not numeric, the conversion fails and the failure is rethrown with this method's
		/// name.
		/// </summary>
		void Insert_TrialBalanceType(long iTBID, string strPath)
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR Insert_TrialBalanceType: Require SQL DAL object does not exists.");
				}

				try
				{
					string sPropertyPath = string.Empty;
					sPropertyPath = strPath;
					sPropertyPath += m_constPropertyInfoFile;

					XmlDocument doc = new System.Xml.XmlDocument();
					doc.Load(sPropertyPath);

					string sXPath;
					
					// Uses the same element name AddPropertyInfo wrote during export.
					sXPath = "//" + m_constPropertyTBTYPE;

					XmlNode node;

					node = doc.SelectSingleNode(sXPath);

					if(node != null)
					{
						string sData = node.InnerText;

						// The text is converted to a 16-bit value and widened to int for the data
						// layer call.
						m_AdminDAL.InsertTrialBalanceType(iTBID,(int)GaldalinConvert.ToInt16(sData));
					}
				}	
				catch(Exception ex)
				{
					throw new Exception("ERROR Insert_TrialBalanceType: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Loads one table's XML from the import folder into the database. The rows are bulk-copied
		/// into a temp table named after the table plus the trial balance id, the stored procedure
		/// copies them into place, and the temp table is dropped. Example: "account" with id 42
		/// reads "&lt;folder&gt;account.xml" into temp table "account42". A missing file throws; an
		/// empty or unmatched table is skipped.
		/// </summary>
		void Insert_TBTableUsingTempTable(string strTable, string strColumns, 
													string strStorProcedure, int iTimeOut)
		{
			try
			{
				if((string.IsNullOrEmpty(strTable)) || (string.IsNullOrEmpty(strColumns)) 
						 || (string.IsNullOrEmpty(strStorProcedure)))
				{
					throw new Exception("ERROR Insert_TBTableUsingTempTable: null or empty string provided for required string parameters.");
				}

				// Guards against calls made before ReceiveTrialBalancePackage has set the import
				// folder.
				if(string.IsNullOrEmpty(m_strTempDirectoryPath))
				{
					throw new Exception("ERROR Insert_TBTableUsingTempTable: required temporary directory doest not exists.");
				}

				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR Insert_TBTableUsingTempTable: Require SQL DAL object does not exists.");
				}

				try
				{
					string strTempTable = strTable;

					// The id suffix keeps temp tables apart when different trial balances are
					// imported.
					strTempTable += Convert.ToString(m_iTrialBalanceIntID);

					DataSet ds = new DataSet(strTable);

					string xmlPath = m_strTempDirectoryPath + strTable + ".xml";

					if(!File.Exists(xmlPath))
					{
						throw new Exception("REQUIRED XML file for trial balance table does not exists.");
					}

					// ReadXml infers the schema from the file, so the columns come from the
					// attributes that the CreateXML_ methods wrote.
					ds.ReadXml(xmlPath);

					if(ds.Tables.Count > 0)
					{
						// The DataTable is looked up by the table name. If the file's row elements
						// carry another name, the lookup yields null and nothing is inserted.
						DataTable oTable = ds.Tables[strTable];	
						
						if((oTable != null) && (oTable.Rows.Count > 0))
						{
							m_AdminDAL.BulkInsertFromDataTable(oTable, strTempTable, strColumns);

							// Passes the timeout, the UTC timestamp from construction and the
							// database name to the stored procedure, which moves the rows from the
							// temp table into the trial balance.
							m_AdminDAL.InsertTableContentsFromTempTable(m_iTrialBalanceIntID, 
								strStorProcedure, strTempTable, iTimeOut, m_CurrentDT, m_strLocalBin);

							m_AdminDAL.DropTempTable(strTempTable);
						}
					}
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR Insert_TBTableUsingTempTable (" + strTable + "): " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Builds a new property document with the root and an empty TemplateTables element.
		/// Because it replaces the document each time, repeated exports on one instance do not pile
		/// up elements.
		/// </summary>
		void CreatePropertyInfo()
		{
			try
			{
				try
				{
					m_PropertyInfoXML = null;
					m_PropertyInfoXML = new XmlDocument();


					m_PropertyROOT = null;
					m_PropertyROOT = m_PropertyInfoXML.CreateElement(m_constPropertyROOT);
					m_PropertyInfoXML.AppendChild(m_PropertyROOT);
 
					m_PropertyTABLES = null;
					m_PropertyTABLES = m_PropertyInfoXML.CreateElement(m_constPropertyTABLES);
					m_PropertyROOT.AppendChild(m_PropertyTABLES);
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreatePropertyInfo: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Appends an element with the given name and text directly under the root, after
		/// TemplateTables. Adding the same name twice gives two elements, and readers using
		/// SelectSingleNode see only the first.
		/// </summary>
		void AddPropertyInfo(string strProperty, string strValue)
		{
			try
			{
				try
				{
					XmlElement Element = null;

					Element = m_PropertyInfoXML.CreateElement(strProperty);
					m_PropertyROOT.AppendChild(Element);
					Element.InnerText = strValue;
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR AddPropertyInfo: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Appends a Table element with the given text under TemplateTables. CreatePropertyInfo
		/// must have run first, or m_PropertyTABLES is null.
		/// </summary>
		void AddPropertyInfoTemplateTable(string strTable)
		{
			try
			{
				try
				{
					XmlElement Element = null;

					Element = m_PropertyInfoXML.CreateElement("Table");
					m_PropertyTABLES.AppendChild(Element);
					Element.InnerText = strTable;
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR AddPropertyInfoTemplateTable: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Writes the document into the export folder. The literal file name must stay equal to
		/// m_constPropertyInfoFile, because the import readers build the path from that field.
		/// </summary>
		void SavePropertyInfo()
		{
			try
			{
				try
				{
					m_PropertyInfoXML.Save(m_strTempPath + "propertyinfo.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR SavePropertyInfo: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		#endregion
		#region Methods - TableXML

		/// <summary>
		/// Same pattern as every CreateXML_ method: select columns for this trial balance id, map
		/// every column to an XML attribute, and write "&lt;table&gt;.xml" into the export folder.
		/// The method is reached only through reflection, by its lower-case table name. None of the
		/// delete flags change this table.
		/// </summary>
		void CreateXML_writeupyearbeginningbalance()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_writeupyearbeginningbalance: Require SQL DAL object does not exists.");
				}

				try
				{	
					string	strColumns = string.Empty;

					strColumns = "TrialBalanceIntID,AccountIntID,Balance,LastUpdatedDtTm";

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);
				
					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "writeupyearbeginningbalance", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						// With attribute mapping, each row becomes one element that carries its
						// values as attributes, and the import reads them back as columns.
						column.ColumnMapping = MappingType.Attribute;
					}

					// The file name must match the name Insert_TBTableUsingTempTable builds from
					// the table name on import.
					oTable.WriteXml(m_strTempPath + "writeupyearbeginningbalance.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_writeupyearbeginningbalance: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the write-up journal settings for this trial balance; no flag changes its
		/// filter.
		/// </summary>
		void CreateXML_writeupjournalsetting()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_writeupjournalsetting: Require SQL DAL object does not exists.");
				}

				try
				{	
					string	strColumns = string.Empty;

					strColumns = "TrialBalanceIntID,WriteUpJournalTypeIntID,DateTypeIntID,TranDtTm,ReferenceNo,AccountNoDescription,LastUpdatedDtTm";

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);
				
					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "writeupjournalsetting", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "writeupjournalsetting.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_writeupjournalsetting: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the link formulas unchanged; no flag changes its filter.
		/// </summary>
		void CreateXML_trialbalancelinkformula()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_trialbalancelinkformula: Require SQL DAL object does not exists.");
				}

				try
				{	
					string	strColumns = string.Empty;

					strColumns = "TrialBalanceIntID,FormulaIntID,Name,Description,Formula,LastUpdatedDtTm";

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);
				
					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "trialbalancelinkformula", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "trialbalancelinkformula.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_trialbalancelinkformula: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the prior period names and abbreviations unchanged.
		/// </summary>
		void CreateXML_priorperiod()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_priorperiod: Require SQL DAL object does not exists.");
				}

				try
				{	
					string	strColumns = string.Empty;

					strColumns = "TrialBalanceIntID,PriorPeriodNo,Name,Abbreviation,LastUpdatedDtTm";

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);
				
					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "priorperiod", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "priorperiod.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_priorperiod: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the account types unchanged.
		/// </summary>
		void CreateXML_accounttype()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_accounttype: Require SQL DAL object does not exists.");
				}

				try
				{	
					string	strColumns = string.Empty;

					strColumns = "TrialBalanceIntID,AccountTypeIntID,Name,Description,LastUpdatedDtTm";

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);
				
					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "accounttype", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "accounttype.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_accounttype: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the account classes and turns a NULL account type into -1.
		/// </summary>
		void CreateXML_accountclass()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_accountclass: Require SQL DAL object does not exists.");
				}

				try
				{	
					string	strColumns = string.Empty;

					// "AccountTypeIntID = ISNULL(AccountTypeIntID,'-1')" is a SQL column alias. It
					// keeps the column name and replaces NULL with -1, so every row carries a
					// value for that attribute in the XML.
					strColumns = "TrialBalanceIntID,AccountClassIntID,AccountTypeIntID = ISNULL(AccountTypeIntID,'-1'),Abbreviation,Description,Sequence,LastUpdatedDtTm";

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "accountclass", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "accountclass.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_accountclass: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the ratio classes unchanged.
		/// </summary>
		void CreateXML_ratioclass()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_ratioclass: Require SQL DAL object does not exists.");
				}

				try
				{	
					string	strColumns = string.Empty;

					strColumns = "TrialBalanceIntID,RatioClassIntID,Abbreviation,Description,AccountClassIntID,LastUpdatedDtTm";

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "ratioclass", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "ratioclass.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_ratioclass: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the grouping lists. It turns a NULL vendor type into -1 and, with the
		/// consolidation flag set, leaves out the list with id 0.
		/// </summary>
		void CreateXML_groupinglist()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_groupinglist: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,");
					sbColumns.Append("GroupingListIntID,");
					sbColumns.Append("VendorTypeIntID = ISNULL(VendorTypeIntID,'-1'),");
					sbColumns.Append("Name,");
					sbColumns.Append("DoNotDeleteFlg,");
					sbColumns.Append("TaxEntityNumber,");
					sbColumns.Append("SelectedGroupingListFlg,");
					sbColumns.Append("Sequence,");
					sbColumns.Append("M3IntStatus,");
					sbColumns.Append("CreationIntYear,");
					sbColumns.Append("LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					// Example: id 42 with the flag set gives " WHERE TrialBalanceIntID = 42 and
					// GroupingListIntID <> 0".
					if(m_bDeleteCTB)
					{
						strWhere += " and GroupingListIntID <> 0";
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "groupinglist", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "groupinglist.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_groupinglist: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the groupings. Each nullable id column is aliased through ISNULL to -1, and the
		/// same GroupingListIntID 0 exclusion as CreateXML_groupinglist applies, so groupings and
		/// their lists drop out together.
		/// </summary>
		void CreateXML_grouping()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_grouping: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,");
					sbColumns.Append("GroupingIntID,");
					sbColumns.Append("GroupingListIntID,");
					sbColumns.Append("FirstLevelIndex,");
					sbColumns.Append("SecondLevelIndex = ISNULL(SecondLevelIndex,'-1'),");
					sbColumns.Append("Name,");
					sbColumns.Append("GroupingIndex,");
					sbColumns.Append("GroupingLevel,");
					sbColumns.Append("Sequence,");
					sbColumns.Append("AccountClassIntID = ISNULL(AccountClassIntID,'-1'),");
					sbColumns.Append("RatioClassIntID = ISNULL(RatioClassIntID,'-1'),");
					sbColumns.Append("FlipTypeIntID = ISNULL(FlipTypeIntID,'-1'),");
					sbColumns.Append("FlipToGroupingIntID = ISNULL(FlipToGroupingIntID,'-1'),");
					sbColumns.Append("DoNotModifyFlag,");
					sbColumns.Append("MappingTypeIntID,");
					sbColumns.Append("CompanyOrFundCode,");
					sbColumns.Append("FinancialStatementItemFlg,");
					sbColumns.Append("DisplayAsLineItemInFinancialStatementFlg,");
					sbColumns.Append("SendDataToTaxFlg,");
					sbColumns.Append("TaxCodeIsOverrideFlg,");
					sbColumns.Append("TaxCodeSupportDetailsFlg,");
					sbColumns.Append("PropertyNum,");
					sbColumns.Append("PageNumInTaxReturn,");
					sbColumns.Append("LineNumInTaxReturn,");
					sbColumns.Append("VendorTypeIntID = ISNULL(VendorTypeIntID,'-1'),");
					sbColumns.Append("TaxSuffix,");
					sbColumns.Append("WorkpaperReferenceLink,");
					sbColumns.Append("DisabledFlg,");
					sbColumns.Append("TaxGroup,");
					sbColumns.Append("OptionCode,");
					sbColumns.Append("LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					if(m_bDeleteCTB)
					{
						strWhere += " and GroupingListIntID <> 0";
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "grouping", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "grouping.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_grouping: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the accounts. The nullable class, ratio, division, exchange rate type and fund
		/// ids become -1.
		/// </summary>
		void CreateXML_account()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_account: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,");
					sbColumns.Append("AccountIntID,");
					sbColumns.Append("AccountCharNo,");
					sbColumns.Append("Description,");
					sbColumns.Append("AccountClassIntID = ISNULL(AccountClassIntID,'-1'),");
					sbColumns.Append("RatioClassIntID = ISNULL(RatioClassIntID,'-1'),");
					sbColumns.Append("DivisionIntID = ISNULL(DivisionIntID,'-1'),");
					sbColumns.Append("ForeignCurrencyExchangeRateTypeIntID = ISNULL(ForeignCurrencyExchangeRateTypeIntID,'-1'),");
					sbColumns.Append("IsRoundingAccountFlg,");
					sbColumns.Append("AllowDeleteFlg,");
					sbColumns.Append("CurrencySymbol,");
					sbColumns.Append("SignFlg,");
					sbColumns.Append("FlipDisplayFlg,");
					sbColumns.Append("InactiveFlg,");
					sbColumns.Append("IsRetainedEarningsAccountFlg,");
					sbColumns.Append("LastUpdatedDtTm,");
					sbColumns.Append("FundIntId = ISNULL(FundIntId,'-1')");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";

					// With the account flag set, the filter uses -1 in place of this trial
					// balance's id.
					if(m_bDeleteAccount)
					{
						strWhere += "-1";
					}
					else
					{
						strWhere += Convert.ToString(m_iTrialBalanceIntID);
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "account", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "account.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_account: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the account segments, switched to the -1 filter by the account flag. On import
		/// this table is loaded only when its file is in the package.
		/// </summary>
		void CreateXML_accountsegment()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_accountsegment: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID, SegmentIntID, Name, StartingPosition, ");
					sbColumns.Append("Length, AccountSegmentTypeCd, IsDeletedFlg, ");
					sbColumns.Append("LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";

					if(m_bDeleteAccount)
					{
						strWhere += "-1";
					}
					else
					{
						strWhere += Convert.ToString(m_iTrialBalanceIntID);
					}


					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "accountsegment", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "accountsegment.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_accountsegment: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the funds, turning a NULL sub type into -1, and switches to the -1 filter with
		/// the account flag.
		/// </summary>
		void CreateXML_fund()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_fund: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID, FundIntID, FundCharID, Description,");
					sbColumns.Append("FundSubTypeIntID = ISNULL(FundSubTypeIntID,'-1'),");
					sbColumns.Append("FundTypeIntID,");
					sbColumns.Append("Sequence,");
					sbColumns.Append("CreatedDtTm,");
					sbColumns.Append("LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";

					if(m_bDeleteAccount)
					{
						strWhere += "-1";
					}
					else
					{
						strWhere += Convert.ToString(m_iTrialBalanceIntID);
					}


					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "fund", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "fund.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_fund: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the fund types. Unlike the fund rows, these ignore the account flag and always
		/// use this trial balance's id. On import, the three fund tables load only when
		/// fundtype.xml exists.
		/// </summary>
		void CreateXML_fundtype()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_fundtype: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID, FundTypeIntID, FundTypeIndex, Description,");
					sbColumns.Append("FundCharIDRangeStart, FundCharIDRangeEnd,");
					sbColumns.Append("Sequence, CreatedDtTm, LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "fundtype", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "fundtype.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_fundtype: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the fund sub types; like fund types, they always use this trial balance's id.
		/// </summary>
		void CreateXML_fundsubtype()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_fundsubtype: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID, FundSubTypeIntID, FundSubTypeIndex, Description,");
					sbColumns.Append("FundTypeIntID, FundRangeStart, FundRangeEnd,");
					sbColumns.Append("Sequence, CreatedDtTm, LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "fundsubtype", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "fundsubtype.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_fundsubtype: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the account-to-grouping mappings. The consolidation flag switches it from a
		/// plain id filter to a join that drops mappings whose grouping belongs to list 0. The
		/// mapping flag swaps the id for -1 in either form.
		/// </summary>
		void CreateXML_mapaccountgrouping()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_mapaccountgrouping: Require SQL DAL object does not exists.");
				}

				try
				{
					string	strColumns = string.Empty;					

					StringBuilder	sbWhere = new StringBuilder();

					if(m_bDeleteCTB)
					{
						// The columns are prefixed with the alias M because the join also exposes
						// Grouping columns with the same names.
						strColumns = "M.TrialBalanceIntID,M.GroupingIntID,M.AccountIntID,M.LastUpdatedDtTm";
						sbWhere.Append(" M INNER JOIN [");
						// Doubles any closing bracket in the database name, as T-SQL bracket
						// quoting requires, so the name stays inside one bracketed identifier.
						// Example: "a]b" becomes "[a]]b]".
						sbWhere.Append(m_strLocalBin == null ? null : m_strLocalBin.Replace("]", "]]"));
						sbWhere.Append("]..Grouping G ");
						// The join matches on both trial balance id and grouping id, because
						// grouping ids are scoped per trial balance.
						sbWhere.Append("ON (M.TrialBalanceIntID = G.TrialBalanceIntID AND M.GroupingIntID = G.GroupingIntID)");
						sbWhere.Append(" WHERE G.TrialBalanceIntID = ");

						if(m_bDeleteMapAccountGrouping)
						{
							sbWhere.Append("-1");
						}
						else
						{
							sbWhere.Append(m_iTrialBalanceIntID);
						}

						// Mirrors the GroupingListIntID <> 0 filter of the grouping exports, so no
						// mapping points at a grouping left out of the package.
						sbWhere.Append(" AND G.GroupingListIntID <> 0"); 
					}
					else
					{
						strColumns = "TrialBalanceIntID,GroupingIntID,AccountIntID,LastUpdatedDtTm";
						sbWhere.Append(" WHERE TrialBalanceIntID = ");

						if(m_bDeleteMapAccountGrouping)
						{
							sbWhere.Append("-1");
						}
						else
						{
							sbWhere.Append(Convert.ToString(m_iTrialBalanceIntID));
						}
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,sbWhere.ToString(), "mapaccountgrouping", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "mapaccountgrouping.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_mapaccountgrouping: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the period definitions and turns a NULL prior period number into -1.
		/// </summary>
		void CreateXML_period()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_period: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,PeriodTypeIntID,PeriodIntNo,BeginDt,EndDt,PeriodIntID,IntYear,PriorYearNo,");
					sbColumns.Append("IsCurrentPeriodFlg,PeriodNoInYear,IsOpenFlg,PriorPeriodNo = ISNULL(PriorPeriodNo,'-1'),LastUpdatedDtTm");
					
					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "period", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "period.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_period: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the journal entry headers. The journal entry flag switches the filter to id 0,
		/// and the first journal entry flag also removes type 9999.
		/// </summary>
		void CreateXML_journalentryheader()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_journalentryheader: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,JournalEntryGuid,PeriodTypeIntID,PeriodIntNo,JournalEntryTypeIntID,JournalEntryNo,");
					sbColumns.Append("TranDate,Description,WorkpaperReference,RecurringOnRollforwardFlg,ReversingOnRollforwardFlg,");
					sbColumns.Append("EmptyRecurringOnRollForwardFlg,Note,LastUpdatedDtTm");
					
					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";

					if(m_bDeleteJE)
					{
						strWhere += "0";
					}
					else
					{
						strWhere += Convert.ToString(m_iTrialBalanceIntID);
					}

					// This condition is appended after either id filter. Example: both flags set
					// gives " WHERE TrialBalanceIntID = 0 and JournalEntryTypeIntID <> 9999".
					if(m_bDeleteFirstJE)
					{
						strWhere += " and JournalEntryTypeIntID <> 9999";
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "journalentryheader", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "journalentryheader.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_journalentryheader: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the journal entry details. A full package keeps the debit and credit amounts. A
		/// template that keeps journal entries exports the same rows with the amounts set to 0.
		/// </summary>
		void CreateXML_journalentrydetail()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_journalentrydetail: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbWhere = new StringBuilder();

					sbWhere.Append(" WHERE TrialBalanceIntID = ");

					if(m_bDeleteJE)
					{
						sbWhere.Append("0");
					}
					else
					{
						sbWhere.Append(Convert.ToString(m_iTrialBalanceIntID));
					}

					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,JournalEntryDetailIntID,JournalEntryGuid,AccountIntID,");
					sbColumns.Append("Debit,Credit,iM3Type,LastUpdatedDtTm, JournalEntryLink");

					// With the journal entry flag set, the filter already uses id 0, so the real
					// amount columns are kept for those rows.
					if((!m_bDeleteJE) && (m_ePackageTYPE == TBPackageTYPE.eTB_Template))
					{
						sbColumns.Remove(0, sbColumns.Length);

						sbColumns.Append("TrialBalanceIntID,JournalEntryDetailIntID,JournalEntryGuid,AccountIntID,");
						// "Debit = 0" selects a constant 0 under the column name Debit, so the XML
						// keeps the same attributes while carrying no amounts.
						sbColumns.Append("Debit = 0,Credit = 0,iM3Type,LastUpdatedDtTm, JournalEntryLink");
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,sbWhere.ToString(), "journalentrydetail", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "journalentrydetail.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_journalentrydetail: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the write-up journal types unchanged.
		/// </summary>
		void CreateXML_writeupjournaltype()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_writeupjournaltype: Require SQL DAL object does not exists.");
				}

				try
				{
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,WriteUpJournalTypeIntID,Abbreviation,Name,UsedPrevDtAsDefaultFlg,DefaultTransactionDt,");
					sbColumns.Append("ReferenceIntNo,RepeatPrevAccountNoFlg,RepeatPrevAccountDescriptionFlg,LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "writeupjournaltype", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "writeupjournaltype.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_writeupjournaltype: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the write-up journal entries; the journal entry flag switches the filter to id
		/// 0, as for the headers and details.
		/// </summary>
		void CreateXML_writeupjournalentry()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_writeupjournalentry: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,JournalEntryGuid,WriteUpJournalTypeIntID,JournalEntryIntID,JournalEntryCharNo,PeriodTypeIntID,");
					sbColumns.Append("PeriodIntNo,AccountIntID,Description,TransactionDt,Amount,WorkpaperReference,Note,LastUpdatedDtTm");
					
					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					if(m_bDeleteJE)
					{
						strWhere += "0";
					}
					else
					{
						strWhere += Convert.ToString(m_iTrialBalanceIntID);
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "writeupjournalentry", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "writeupjournalentry.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_writeupjournalentry: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the balance type period mappings, turning NULL referenced mapping and prior
		/// period ids into -1.
		/// </summary>
		void CreateXML_balancetypeperiodmapping()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_balancetypeperiodmapping: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,BalanceTypePeriodMappingIntID,");
					sbColumns.Append("ReferencedMappingIntID = ISNULL(ReferencedMappingIntID,'-1'),");
					sbColumns.Append("BalanceTypeIntID,");
					sbColumns.Append("PriorPeriodNo = ISNULL(PriorPeriodNo,'-1'),");
					sbColumns.Append("Description,Abbreviation,Formula,LastUpdatedDtTm");
					
					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					if(m_bDeleteCTB)
					{
						// With the consolidation flag set, rows with BalanceTypeIntID 103 are
						// dropped, and only rows with ReferencedMappingIntID below 10000 or NULL
						// are kept. The NULL test is needed because the comparison alone would
						// discard those rows.
						strWhere += " AND ((BalanceTypeIntID <> 103) and ((ReferencedMappingIntID < 10000) or (ReferencedMappingIntID is null)))";
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "balancetypeperiodmapping", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "balancetypeperiodmapping.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_balancetypeperiodmapping: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the lead sheet format rows with the same ISNULL handling as the balance type
		/// period mappings; no flag changes its filter.
		/// </summary>
		void CreateXML_rptleadsheetformat()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_rptleadsheetformat: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,BalanceTypePeriodMappingIntID,");
					sbColumns.Append("ReferencedMappingIntID = ISNULL(ReferencedMappingIntID,'-1'),");
					sbColumns.Append("BalanceTypeIntID,");
					sbColumns.Append("PriorPeriodNo = ISNULL(PriorPeriodNo,'-1'),");
					sbColumns.Append("Description,Abbreviation,Formula,Sequence,DoNotDeleteFlg,FormatIntID,BlockedFlg,ReportListIntID,ShowDetailFlg,LastUpdatedDtTm");
					
					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "rptleadsheetformat", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "rptleadsheetformat.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_rptleadsheetformat: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the consolidation setup; the consolidation flag switches the filter to id 0.
		/// </summary>
		void CreateXML_consolidation()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_consolidation: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,SubsidiaryDocGuid,SubsidiaryBalanceTypePeriodMappingIntID,SubsidiaryGroupingListIntID,");
					sbColumns.Append("ConsolidateBalanceTypePeriodMappingIntID,ConsolidationLevel,UseNameInThisTrialBalanceFlg,NoOfPriorPeriodToImport,");
					sbColumns.Append("Sequence,RoundToNearestDigit,LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";

					if(m_bDeleteCTB)
					{
						strWhere += "0";
					}
					else
					{
						strWhere += Convert.ToString(m_iTrialBalanceIntID);
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "consolidation", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "consolidation.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_consolidation: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the view list unchanged.
		/// </summary>
		void CreateXML_viewlist()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_viewlist: Require SQL DAL object does not exists.");
				}

				try
				{	
					string	strColumns = string.Empty;

					strColumns = "TrialBalanceIntID,ViewIntID,Name,DoNotDeleteFlg,LastUpdatedDtTm";

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";
					strWhere += Convert.ToString(m_iTrialBalanceIntID);

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "viewlist", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "viewlist.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_viewlist: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the view columns. With the consolidation flag set, the rows come from the data
		/// layer's GetViewColumnsNoConsolidate instead of the plain select.
		/// </summary>
		void CreateXML_viewcolumns()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_viewcolumns: Require SQL DAL object does not exists.");
				}

				try
				{
					DataTable	oTable = null;

					if(m_bDeleteCTB)
					{
						oTable = m_AdminDAL.GetViewColumnsNoConsolidate(m_iTrialBalanceIntID, m_strLocalBin);
					}
					else
					{
						string	strColumns = string.Empty;

						strColumns = "TrialBalanceIntID,ViewIntID,BalanceTypePeriodMappingIntID,Sequence,LastUpdatedDtTm";

						string	strWhere = string.Empty;

						strWhere = " WHERE TrialBalanceIntID = ";
						strWhere += Convert.ToString(m_iTrialBalanceIntID);
						
						oTable = m_AdminDAL.GetTable(strColumns ,strWhere, "viewcolumns", m_strLocalBin);
					}

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "viewcolumns.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_viewcolumns: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the work paper reference text, switched to the -1 filter by the account flag.
		/// </summary>
		void CreateXML_workpaperreferencetext()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_workpaperreferencetext: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("TrialBalanceIntID,BalanceTypePeriodMappingIntID,AccountIntID,Note,WorkPaperReferenceName,");
					sbColumns.Append("WorkPaperReferenceIndex,ScreenTip,TypeIntID,YearEndDt,LastUpdatedDtTm");

					string	strWhere = string.Empty;

					strWhere = " WHERE TrialBalanceIntID = ";

					if(m_bDeleteAccount)
					{
						strWhere += "-1";
					}
					else
					{
						strWhere += Convert.ToString(m_iTrialBalanceIntID);
					}

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(sbColumns.ToString() ,strWhere, "workpaperreferencetext", m_strLocalBin);

					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "workpaperreferencetext.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_workpaperreferencetext: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the common balances. A full package keeps every period's amounts. A template
		/// that keeps accounts exports only the current period, with every amount column set to 0.
		/// </summary>
		void CreateXML_commonbalance()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_commonbalance: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbWhere = new StringBuilder();

					sbWhere.Append(" WHERE TrialBalanceIntID = ");
					
					if(m_bDeleteAccount)
					{
						sbWhere.Append("-1");
					}
					else
					{
						sbWhere.Append(Convert.ToString(m_iTrialBalanceIntID));
					}

					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("UnadjustedBalance,AdjustingJournalEntries,AdjustedBalance,ReclassifyingJournalEntries,");
					sbColumns.Append("FinalBalance,FederalTaxJournalEntries,FederalTaxBalance,");

					// Example: a template with id 42 and current period 5 gives " WHERE
					// TrialBalanceIntID = 42 AND PeriodIntNo = 5" and columns such as
					// "UnadjustedBalance = 0". With the account flag set, the -1 filter and real
					// columns are used instead.
					if((!m_bDeleteAccount) && (m_ePackageTYPE == TBPackageTYPE.eTB_Template))
					{
						sbColumns.Remove(0, sbColumns.Length);						

						sbColumns.Append("UnadjustedBalance = 0,AdjustingJournalEntries = 0,AdjustedBalance = 0,ReclassifyingJournalEntries = 0,");
						sbColumns.Append("FinalBalance = 0,FederalTaxJournalEntries = 0,FederalTaxBalance = 0,");
						sbWhere.Append(" AND PeriodIntNo = ");
						sbWhere.Append(Convert.ToString(m_iCurrentPeriod));
					}

					// The amount list ends with a comma, so LastUpdatedDtTm can follow it directly
					// in the final column list.
					StringBuilder	strColumns = new StringBuilder();

					strColumns.Append("TrialBalanceIntID,PeriodTypeIntID,PeriodIntNo,AccountIntID,");
					strColumns.Append(sbColumns);
					strColumns.Append("LastUpdatedDtTm");

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns.ToString() ,sbWhere.ToString(), "commonbalance", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "commonbalance.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_commonbalance: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the client balances under the same full, template and account-flag rules as
		/// CreateXML_commonbalance.
		/// </summary>
		void CreateXML_clientbalance()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_clientbalance: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbWhere = new StringBuilder();

					sbWhere.Append(" WHERE TrialBalanceIntID = ");
					
					if(m_bDeleteAccount)
					{
						sbWhere.Append("-1");
					}
					else
					{
						sbWhere.Append(Convert.ToString(m_iTrialBalanceIntID));
					}

					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("BeginningBalance,YearToDateBeginningBalance,ClientJournalEntries,UnadjustedYearToDateBalance,");

					// In template mode the four client amount columns are zeroed and the rows are
					// limited to m_iCurrentPeriod.
					if((!m_bDeleteAccount) && (m_ePackageTYPE == TBPackageTYPE.eTB_Template))
					{
						sbColumns.Remove(0, sbColumns.Length);						

						sbColumns.Append("BeginningBalance = 0,YearToDateBeginningBalance = 0,ClientJournalEntries = 0,UnadjustedYearToDateBalance = 0,");
						sbWhere.Append(" AND PeriodIntNo = ");
						sbWhere.Append(Convert.ToString(m_iCurrentPeriod));
					}

					StringBuilder	strColumns = new StringBuilder();

					strColumns.Append("TrialBalanceIntID,PeriodTypeIntID,PeriodIntNo,AccountIntID,");
					strColumns.Append(sbColumns);
					strColumns.Append("LastUpdatedDtTm");

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns.ToString() ,sbWhere.ToString(), "clientbalance", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "clientbalance.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_clientbalance: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		/// <summary>
		/// Exports the remaining balance columns under the same rules as the other two balance
		/// exports.
		/// </summary>
		void CreateXML_otherbalance()
		{
			try
			{
				if(m_AdminDAL == null)
				{
					throw new NullReferenceException("ERROR CreateXML_otherbalance: Require SQL DAL object does not exists.");
				}

				try
				{	
					StringBuilder	sbWhere = new StringBuilder();

					sbWhere.Append(" WHERE TrialBalanceIntID = ");
					
					if(m_bDeleteAccount)
					{
						sbWhere.Append("-1");
					}
					else
					{
						sbWhere.Append(Convert.ToString(m_iTrialBalanceIntID));
					}

					StringBuilder	sbColumns = new StringBuilder();

					sbColumns.Append("StateTaxJournalEntries,StateTaxBalance,ProposedJournalEntries,ProposedBalance,");
					sbColumns.Append("IFRSJournalEntries,IFRSBalance,OtherJournalEntriesOne,OtherBalanceOne,");
					sbColumns.Append("OtherJournalEntriesTwo,OtherBalanceTwo,OtherJournalEntriesThree,OtherBalanceThree,");
					sbColumns.Append("OtherImportedBalanceOne,OtherImportedBalanceTwo,OtherImportedBalanceThree,");

					// In template mode all fifteen amount columns are zeroed and the rows are
					// limited to the current period read at the start of the export.
					if((!m_bDeleteAccount) && (m_ePackageTYPE == TBPackageTYPE.eTB_Template))
					{
						sbColumns.Remove(0, sbColumns.Length);						

						sbColumns.Append("StateTaxJournalEntries = 0,StateTaxBalance = 0,ProposedJournalEntries = 0,ProposedBalance = 0,");
						sbColumns.Append("IFRSJournalEntries = 0,IFRSBalance = 0,OtherJournalEntriesOne = 0,OtherBalanceOne = 0,");
						sbColumns.Append("OtherJournalEntriesTwo = 0,OtherBalanceTwo = 0,OtherJournalEntriesThree = 0,OtherBalanceThree = 0,");
						sbColumns.Append("OtherImportedBalanceOne = 0,OtherImportedBalanceTwo = 0,OtherImportedBalanceThree = 0,");

						sbWhere.Append(" AND PeriodIntNo = ");
						sbWhere.Append(Convert.ToString(m_iCurrentPeriod));
					}

					StringBuilder	strColumns = new StringBuilder();

					strColumns.Append("TrialBalanceIntID,PeriodTypeIntID,PeriodIntNo,AccountIntID,");
					// The column fragment is appended between the four key columns and
					// LastUpdatedDtTm, matching the column list used for otherbalance on import.
					strColumns.Append(sbColumns.ToString());
					strColumns.Append("LastUpdatedDtTm");

					DataTable oTable = null;

					oTable = m_AdminDAL.GetTable(strColumns.ToString() ,sbWhere.ToString(), "otherbalance", m_strLocalBin);
				
					foreach (DataColumn column in oTable.Columns)
					{
						column.ColumnMapping = MappingType.Attribute;
					}

					oTable.WriteXml(m_strTempPath + "otherbalance.xml");
				}
				catch(Exception ex)
				{
					throw new Exception("ERROR CreateXML_otherbalance: " + ex.Message);
				}
			}
			catch(Exception)
			{
				 throw;
			}
		}

		#endregion
	}
}
