using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.Win32;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Wraps the shared taxonomy, workpaper and title data instances. The loaded flags and paths
	/// belong to this object, but the data behind them is shared by every instance.
	/// </summary>
	public class KtDataAccess
	{
        #region Private Fields

        private bool m_bTaxDataLoaded = false;
        private bool m_bWPDataLoaded = false;
        private bool m_bTitleDataLoaded = false;

        private string m_strTaxFilePath = string.Empty;
        private string m_strWPFilePath = string.Empty;
        private string m_strTitleFilePath = string.Empty;

		#endregion Private Fields

		#region Construction

		public KtDataAccess()
		{
		}

		/// <summary>
		/// Load failures are swallowed here and show up only in the loaded flags.
		/// </summary>
		public KtDataAccess(string strTaxonomyFilePath, string strWorkpaperPath, string strTitlePath)
		{
			LoadData(strTaxonomyFilePath, strWorkpaperPath, strTitlePath);
		}

		public KtDataAccess(string strTaxonomyFilePath, string strWorkpaperPath, XmlDocument xmlDataCache, string strTitlePath)
		{
			LoadDataFromXmlDoc(strTaxonomyFilePath, strWorkpaperPath, xmlDataCache, strTitlePath);
		}

		#endregion Construction

		#region Load, Save XML Files

		/// <summary>
		/// Load TitleData from Title Xml File
		/// </summary>
		/// <param name="strTitleFilePath"> Title Xml File path</param>
		/// <returns>true if data successfully loaded, else false</returns>
		public bool LoadDataFromTitleXml(string strTitleFilePath)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strTitleFilePath))
			{
				try
				{
					System.Diagnostics.Trace.WriteLine("strTitleFilePath " + strTitleFilePath);

					// Clearing these paths only changes this object's fields. The loaded flags and
					// the shared taxonomy and workpaper instances keep whatever they held before.
					m_strTaxFilePath = string.Empty;
					m_strWPFilePath = string.Empty;
					m_strTitleFilePath = strTitleFilePath;
					// Loads through the shared TitleDAInstance, so every KtDataAccess sees the
					// same title data.
					m_bTitleDataLoaded = TitleDataAccess.TitleDAInstance.LoadData(strTitleFilePath);

					return m_bTitleDataLoaded;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return false;
				}
			}
		}

		/// <summary>
		/// Loads xml dataisland(xmldocument) into xml dom collection maintained by data access object
		/// </summary>
		/// <param name="strTaxonomyFilePath">File system path for input taxonomy file</param>
		/// <param name="strWorkpaperPath">File system path for input workpaper file</param>
		/// <param name="xmlDataCache">input xml document object</param>
		/// <param name="strTitleFilePath">File system path for input title file</param>
		/// <returns>true if load was successful</returns>
		public bool LoadDataFromXmlDoc(string strTaxonomyFilePath, string strWorkpaperPath, XmlDocument xmlDataCache, string strTitleFilePath)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					GaldalinTrace.WriteLine(@"strTaxonomyFilePath: " + strTaxonomyFilePath);
					GaldalinTrace.WriteLine(@"strWorkpaperPath: " + strWorkpaperPath);
					GaldalinTrace.WriteLine(@"strTitleFilePath: " + strTitleFilePath);

					m_strTaxFilePath = strTaxonomyFilePath;
					m_strWPFilePath = strWorkpaperPath;
					m_bTaxDataLoaded = TaxonomyDataAccess.TaxonomyDAInstance.LoadData(strTaxonomyFilePath);
					m_bWPDataLoaded = WorkpaperDataAccess.WorkpaperDAInstance.LoadData(strWorkpaperPath, xmlDataCache);
					// The title file is loaded only after the workpaper loads and only when the
					// path is non-empty and the file exists. A null title path throws, and the
					// catch turns it into false.
					if (m_bWPDataLoaded && strTitleFilePath.Length > 0 && File.Exists(strTitleFilePath))
					{
						m_strTitleFilePath = strTitleFilePath;
						m_bTitleDataLoaded = TitleDataAccess.TitleDAInstance.LoadData(strTitleFilePath);
					}

					// The title result does not affect the return value. Only taxonomy and
					// workpaper must load.
					if (m_bTaxDataLoaded && m_bWPDataLoaded)
					{
						return true;
					}
					return false;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return false;
				}
			}
		}

		/// <summary>
		/// Load xml data
		/// </summary>
		/// <param name="strTaxonomyFilePath">taxonomy data path</param>
		/// <param name="strWorkpaperPath">workpaper data path</param>
		/// <param name="strTitleFilePath">title data path</param>
		/// <returns>true for success</returns>
		public bool LoadData(string strTaxonomyFilePath, string strWorkpaperPath, string strTitleFilePath)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					m_strTaxFilePath = strTaxonomyFilePath;
					m_strWPFilePath = strWorkpaperPath;
					m_bTaxDataLoaded = TaxonomyDataAccess.TaxonomyDAInstance.LoadData(strTaxonomyFilePath);
					// Unlike the data-island overload, this passes true as the second argument
					// instead of an XmlDocument.
					m_bWPDataLoaded = WorkpaperDataAccess.WorkpaperDAInstance.LoadData(strWorkpaperPath, true);
					if (m_bWPDataLoaded && strTitleFilePath.Length > 0 && File.Exists(strTitleFilePath))
					{
						m_strTitleFilePath = strTitleFilePath;
						m_bTitleDataLoaded = TitleDataAccess.TitleDAInstance.LoadData(strTitleFilePath);
					}

					if (m_bTaxDataLoaded && m_bWPDataLoaded)
					{
						return true;
					}
					return false;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return false;
				}
			}
		}

		/// <summary>
		/// Load xml data
		/// </summary>
		/// <param name="strWorkpaperPath">workpaper data path</param>
		public void LoadWorkpaperDataFromFile(string strWorkpaperPath)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strWorkpaperPath))
			{
				try
				{
					m_strWPFilePath = strWorkpaperPath;
					// Only the workpaper is reloaded. The taxonomy and title flags keep their
					// earlier values.
					m_bWPDataLoaded = WorkpaperDataAccess.WorkpaperDAInstance.LoadDataFromFile(strWorkpaperPath);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Load xml data
		/// </summary>
		/// <param name="strTaxonomyFilePath">taxonomy data path</param>
		/// <param name="strWorkpaperXMLPath">workpaper data path</param>
		/// <param name="strTitleFilePath">title data path</param>
		public void LoadDataFromFile(string strTaxonomyFilePath, string strWorkpaperXMLPath, string strTitleFilePath)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					m_strTaxFilePath = strTaxonomyFilePath;
					m_strWPFilePath = strWorkpaperXMLPath;
					m_bTaxDataLoaded = TaxonomyDataAccess.TaxonomyDAInstance.LoadData(strTaxonomyFilePath);
					m_bWPDataLoaded = WorkpaperDataAccess.WorkpaperDAInstance.LoadDataFromFile(strWorkpaperXMLPath);
					if (m_bWPDataLoaded && strTitleFilePath.Length > 0 && File.Exists(strTitleFilePath))
					{
						m_strTitleFilePath = strTitleFilePath;
						m_bTitleDataLoaded = TitleDataAccess.TitleDAInstance.LoadData(strTitleFilePath);
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Load the schemas for workpaper 
		/// </summary>
		/// <param name="strWorkpaperDataSchemaPath">workpaper data schema path</param>
		/// <param name="strTitleDataSchemaPath">title data schema path</param>
		public void LoadSchemas(string strWorkpaperDataSchemaPath, string strTitleDataSchemaPath)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// A schema is applied only to data that has already loaded. Call this after a
					// Load method, or it does nothing.
					if (!string.IsNullOrEmpty(strWorkpaperDataSchemaPath) && m_bWPDataLoaded)
					{
						WorkpaperDataAccess.WorkpaperDAInstance.LoadSchema(strWorkpaperDataSchemaPath);
					}

					if (!string.IsNullOrEmpty(strTitleDataSchemaPath) && m_bTitleDataLoaded)
					{
						TitleDataAccess.TitleDAInstance.LoadSchema(strTitleDataSchemaPath);
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Save WorkpaperData in current Workpaper Path
		/// </summary>
		/// <returns> True is successful</returns>
		public bool SaveWorkpaperData()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					return WorkpaperDataAccess.WorkpaperDAInstance.SaveData();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return false;
				}
			}
		}

		/// <summary>
		/// Save workpaper data to specified save file
		/// </summary>
		/// <param name="strSaveFile">save file</param>
		/// <exception cref="System.Exception">Thrown if unable to save</exception>
		public void SaveWorkpaperDataToFile(string strSaveFile)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strSaveFile))
			{
				try
				{
					if (string.IsNullOrEmpty(strSaveFile))
					{
						// A null or empty target saves to the workpaper path set by the last load.
						strSaveFile = m_strWPFilePath;
					}
					if (!WorkpaperDataAccess.WorkpaperDAInstance.SaveDataToFile(strSaveFile))
					{
						Exception exception = new Exception("Unable to save");
						throw exception;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Serialize data back into data island
		/// </summary>
		/// <param name="strDocFile">document source file location</param>
		/// <exception cref="System.Exception">Thrown if unable to save</exception>
		public void SaveWorkpaperDataToDataIsland(string strDocFile)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strDocFile))
			{
				try
				{
					if (!WorkpaperDataAccess.WorkpaperDAInstance.SaveDataToDataIsland(strDocFile))
					{
						Exception exception = new Exception("Unable to save");
						throw exception;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Save Title data to Title file
		/// </summary>
		public void SaveTitleDataToFile()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// Saves to the path recorded when the title data was loaded. If no title file
					// was loaded, that path is empty.
					if (!TitleDataAccess.TitleDAInstance.SaveDataToFile(m_strTitleFilePath))
					{
						Exception exception = new Exception("Unable to save");
						throw exception;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// SetWorkpaperEncrypted
		/// </summary>
		/// <param name="bEncrypted">true to set encrypted else false for decrypted</param>
		public void SetWorkpaperEncrypted(bool bEncrypted)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(bEncrypted.ToString()))
			{
				WorkpaperDataAccess.WorkpaperDAInstance.Encrypted = bEncrypted;
			}
		}

		/// <summary>
		/// Specifies whether data is encrypted
		/// </summary>
		public bool WorkpaperEncrypted
		{
			get
			{ return WorkpaperDataAccess.WorkpaperDAInstance.Encrypted; }
		}

		/// <summary>
		/// Get a clone of current workpaper xml data 
		/// </summary>
		/// <param name="xmlDataCache">xml clone of current data</param>
		public void GetCopyOfXmlDocument(out XmlDocument xmlDataCache)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// Copies in the current encryption state of the workpaper.
					GetCopyOfXmlDocument(WorkpaperDataAccess.WorkpaperDAInstance.Encrypted, out xmlDataCache);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Get a clone of current workpaper xml data 
		/// </summary>
		/// <param name="bEncrypted">bool to indicae encrypted data</param>
		/// <param name="xmlDataCache">xml clone of current data</param>
		public void GetCopyOfXmlDocument(bool bEncrypted, out XmlDocument xmlDataCache)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(bEncrypted ? "encrypted" : "decrypted"))
			{
				try
				{
					WorkpaperDataAccess.WorkpaperDAInstance.GetCopyOfXmlDocument(bEncrypted, out xmlDataCache);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Create empty metadata wpheader
		/// </summary>
		public void InitializeMetaData()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					WorkpaperDataAccess.WorkpaperDAInstance.InitializeMetaData();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Validte Workpaper Xml
		/// </summary>
		/// <returns>0 if success else evaluate the enum offline</returns>
		/// <remarks>if schema locator finds no schema it would still return success(0)</remarks>
		public XmlValidationResult ValidateWorkpaperDataXML()
		{
			return WorkpaperDataAccess.WorkpaperDAInstance.ValidateXml();
		}

		/// <summary>
		/// Validate Title Xml
		/// </summary>
		/// <returns>0 if success elase evaluate the enum offline</returns>
		/// <remarks>if schema locator finds no schema it would still eturn success(0)</remarks>
		public XmlValidationResult ValidateTitleDataXML()
		{
			return TitleDataAccess.TitleDAInstance.ValidateXml();
		}

		/// <summary>
		/// Returns the last workpaper xml validation message
		/// </summary>
		/// <returns>last validation message</returns>
		/// <remarks>if last validation result was success it would evaluate message to string empty</remarks>
		public string GetWorkpaperDataXMLValidationMessage()
		{
			return WorkpaperDataAccess.WorkpaperDAInstance.GetXmlValidationLastMessage();
		}

		/// <summary>
		/// Returns the last title xml validation message
		/// </summary>
		/// <returns>last validation message</returns>
		/// <remarks>if last validation result was success it would evaluate message to string empty</remarks>
		public string GetTitleDataXMLValidationMessage()
		{
			return TitleDataAccess.TitleDAInstance.GetXmlValidationLastMessage();
		}

		#endregion Load, Save XML File

		#region Get Methods

		/// <summary>
		/// Gets the Workpaper Meta Data
		/// </summary>
		/// <returns>WPHeader object with all wpheader data</returns>
		public WorkpaperMetaData GetWorkpaperMetaData()
		{
			return WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData;
		}

		/// <summary>
		/// Returns the table collection
		/// </summary>
		/// <returns>SortedList of Workpaper table object</returns>
		public SortedList<Guid, WorkpaperTable> GetWorkpaperTablesCollection()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					return WorkpaperDataAccess.WorkpaperDAInstance.GetAllTables();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		/// <summary>
		/// Gets the workpaper table object for the Guid
		/// </summary>
		/// <param name="guidTable">Guid of the workpaper table object</param>
		/// <returns>WorkpaperTable object, null on failure</returns>
		public WorkpaperTable GetWorkpaperTable(Guid guidTable)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(guidTable.ToString()))
			{
				try
				{
					return WorkpaperDataAccess.WorkpaperDAInstance.GetTableByGuid(guidTable);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		/// <summary>
		/// Get workpaper column object giving table id and colm id
		/// </summary>
		/// <param name="guidTable">table id</param>
		/// <param name="strColID">column id</param>
		/// <returns>WorkpaperColumn object, null on failure</returns>
		public WorkpaperColumn GetWorkpaperColumnByID(Guid guidTable, string strColID)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strColID))
			{
				try
				{
					return WorkpaperDataAccess.WorkpaperDAInstance.GetColumnByID(guidTable, strColID);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		/// <summary>
		/// Get workpaper row object given table id and row id
		/// </summary>
		/// <param name="guidTable">table guid</param>
		/// <param name="strRowID">row id</param>
		/// <returns>WorkpaperRow object, null on failure</returns>
		public WorkpaperRow GetWorkpaperRowByID(Guid guidTable, string strRowID)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strRowID))
			{
				try
				{
					return WorkpaperDataAccess.WorkpaperDAInstance.GetRowByID(guidTable, strRowID);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		/// <summary>
		/// Get workpaper cell object given table id and row and column id
		/// </summary>
		/// <param name="guidTable">table guid</param>
		/// <param name="strRowID">row id </param>
		/// <param name="strColID">col id</param>
		/// <returns>Workpaper cell object, null on failure</returns>
		public WorkpaperCell GetWorkpaperCellByRowColID(Guid guidTable, string strRowID, string strColID)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strRowID + "." + strColID))
			{
				try
				{
					return WorkpaperDataAccess.WorkpaperDAInstance.GetCellByRowColID(guidTable, strRowID, strColID);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		/// <summary>
		/// Returns tips collection i.e. tip objects collection
		/// </summary>
		/// <returns>SortedList of Tips section objects with key as bookmark name</returns>
		public SortedList<string, WorkpaperTipsCollection> GetWorkpaperNonTableTipsCollections()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				return WorkpaperDataAccess.WorkpaperDAInstance.GetNonTableTipsCollections();
			}
		}

		/// <summary>
		/// Returns reference collection i.e. reference objects collection
		/// </summary>
		/// <returns>SortedList of reference objects with key as reference id</returns>
		public SortedList<string, WorkpaperReference> GetWorkpaperReferences()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				return WorkpaperDataAccess.WorkpaperDAInstance.GetWorkpaperReferences();
			}
		}

		/// <summary>
		/// Get tip collection object given a free text bookmark name
		/// </summary>
		/// <param name="strBookmark">free text name where a tip can be inserted</param>
		/// <returns>tips collection object</returns>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// 1. Tips collection not found for requested bookmark name
		/// 2. Unable to retrieve tips collection object</exception>
		public WorkpaperTipsCollection GetWorkpaperTipsCollectionNotInTable(string strBookmark)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strBookmark))
			{
				return WorkpaperDataAccess.WorkpaperDAInstance.GetTipsCollectionNotInTable(strBookmark);
			}
		}

		/// <summary>
		/// Get workpaper reference given a free text bookmark name
		/// </summary>
		/// <param name="strBookmark">free text name where a reference can be inserted</param>
		/// <returns>reference</returns>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// 1. Reference not found for requested bookmark name
		/// 2. Unable to retrieve reference object</exception>
		public WorkpaperReference GetWorkpaperReferenceByBookmarkName(string strBookmark)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strBookmark))
			{
				return WorkpaperDataAccess.WorkpaperDAInstance.GetWorkpaperReferenceByBookmarkName(strBookmark);
			}
		}

		/// <summary>
		/// Returns all workpaper list collection
		/// </summary>
		/// <returns>SortedList of workpaper lists</returns>
		public SortedList<string, WorkpaperList> GetAllWorkpaperLists()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				return WorkpaperDataAccess.WorkpaperDAInstance.GetAllLists();
			}
		}

		/// <summary>
		/// Get workpaper list object given list id
		/// </summary>
		/// <param name="strListID">list id</param>
		/// <returns>workpaper list object</returns>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// 1. Workpaper list not found for requested list id
		/// 2. Unable to retrieve workpaper list object</exception>
		public WorkpaperList GetWorkpaperListByID(string strListID)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strListID))
			{
				return WorkpaperDataAccess.WorkpaperDAInstance.GetListByID(strListID);
			}
		}

		/// <summary>
		/// Get Tip Object given workpaper bookmark
		/// </summary>
		/// <param name="strBookmark">bookmark name</param>
		/// <returns>tip object</returns>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// Unable to retrieve tip object</exception>
		public WorkpaperBaseObject GetWorkpaperObjectByBookmark(String strBookmark)
		{
			return WorkpaperDataAccess.WorkpaperDAInstance.GetObjectByBookmark(strBookmark);
		}

		/// <summary>
		/// Get Xml Fragment for given object
		/// </summary>
		/// <param name="wpObject">Workpaper base object</param>
		/// <returns>xml string if object found else empty string</returns>
		public string GetXMLFromWorkPaperBaseObject(WorkpaperBaseObject wpObject)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// A null object throws here. The exception is logged and an empty string is
					// returned.
					return wpObject.XmlNodeData.OuterXml;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}

			return string.Empty;
		}
		#endregion

		#region Taxonomy Queries

		/// <summary>
		/// Returns all the column types available to be added to given table
		/// </summary>
		/// <param name="guidTable">table uid</param>
		/// <param name="mode">workpaper mode</param>
		/// <returns>array of available column types, null on failure</returns>
		public ArrayList GetAvailableColumnTypes(Guid guidTable, WorkpaperMode mode)
		{
			ArrayList arrColumnList = null;

			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					arrColumnList = null;
					if (!m_bTaxDataLoaded)
					{
						return null;
					}
					WorkpaperTable wpTable = WorkpaperDataAccess.WorkpaperDAInstance.GetTableByGuid(guidTable);
					// A missing table or table type makes a member access throw here. The catch
					// turns that into a null return, the same result as when no taxonomy is
					// loaded.
					TaxonomyTableType taxTabType = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(wpTable.Type);
					arrColumnList = new ArrayList();
					// A column type is offered only while the table holds fewer columns of that
					// type than MaxOccurs. For example, with MaxOccurs 2 and two such columns
					// already present, the type is no longer listed.
					foreach (KeyValuePair<ColumnType, TaxonomyTableColumnRule> kvp in taxTabType.ColumnRules)
					{
						TaxonomyTableColumnRule taxTableColRule = kvp.Value;
						// Modes other than Build and Use offer nothing, which gives an empty list
						// rather than null.
						switch (mode)
						{
							case WorkpaperMode.Build:
								if (taxTableColRule.CanBuilderAdd)
								{
									int nCount = 0;
									foreach (WorkpaperColumn wpColumn in wpTable.Columns)
									{
										if (wpColumn.Type == taxTableColRule.ColumnType.Type)
											nCount++;
									}
									if (nCount < taxTableColRule.MaxOccurs)
									{
										arrColumnList.Add(taxTableColRule.ColumnType.Type);
									}
								}
								break;
							case WorkpaperMode.Use:
								if (taxTableColRule.CanUserAdd)
								{
									int nCount = 0;
									foreach (WorkpaperColumn wpColumn in wpTable.Columns)
									{
										if (wpColumn.Type == taxTableColRule.ColumnType.Type)
											nCount++;
									}
									if (nCount < taxTableColRule.MaxOccurs)
									{
										arrColumnList.Add(taxTableColRule.ColumnType.Type);
									}
								}
								break;
							default:
								break;
						}
					}
					return arrColumnList;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		/// <summary>
		/// Returns all the row types available to be added to given table
		/// </summary>
		/// <param name="guidTable">table uid</param>
		/// <param name="mode">workpaper mode</param>
		/// <returns>array of available row types</returns>
		public ArrayList GetAvailableRowTypes(Guid guidTable, WorkpaperMode mode)
		{
			ArrayList arrRowList = null;

			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					arrRowList = null;
					if (!m_bTaxDataLoaded)
					{
						return null;
					}
					WorkpaperTable wpTable = WorkpaperDataAccess.WorkpaperDAInstance.GetTableByGuid(guidTable);
					TaxonomyTableType taxTable = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(wpTable.Type);
					arrRowList = new ArrayList();
					// Rows follow the same MaxOccurs rule as columns, checked against the existing
					// rows of each type.
					foreach (KeyValuePair<RowType, TaxonomyTableRowRule> kvp in taxTable.RowRules)
					{
						TaxonomyTableRowRule taxTableRowRule = kvp.Value;
						switch (mode)
						{
							case WorkpaperMode.Build:
								if (taxTableRowRule.CanBuilderAdd)
								{
									int columnCount = 0;
									foreach (WorkpaperRow wpRow in wpTable.Rows)
									{
										if (wpRow.Type == taxTableRowRule.RowType.Type)
											columnCount++;
									}
									if (columnCount < taxTableRowRule.MaxOccurs)
									{
										arrRowList.Add(taxTableRowRule.RowType.Type);
									}
								}
								break;
							case WorkpaperMode.Use:
								if (taxTableRowRule.CanUserAdd)
								{
									int columnCount = 0;
									foreach (WorkpaperRow wpRow in wpTable.Rows)
									{
										if (wpRow.Type == taxTableRowRule.RowType.Type)
											columnCount++;
									}
									if (columnCount < taxTableRowRule.MaxOccurs)
									{
										arrRowList.Add(taxTableRowRule.RowType.Type);
									}
								}
								break;
							default:
								break;
						}
					}
					return arrRowList;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return null;
				}
			}
		}

		/// <summary>
		/// Same as GetAvailableRowTypes, except that in Build mode a row type also needs all of its
		/// ColumnRequired column types present in the table.
		/// </summary>
		public ArrayList GetAvailableRowTypesNew(Guid guidTable, WorkpaperMode mode)
		{
			ArrayList arrRowList = null;

			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					arrRowList = null;
					if (!m_bTaxDataLoaded)
					{
						return null;
					}
					WorkpaperTable wpTable = WorkpaperDataAccess.WorkpaperDAInstance.GetTableByGuid(guidTable);
					TaxonomyTableType taxTable = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(wpTable.Type);
					arrRowList = new ArrayList();
					bool bAllRequiredColumnAreAvailable;
					foreach (KeyValuePair<RowType, TaxonomyTableRowRule> kvp in taxTable.RowRules)
					{
						TaxonomyTableRowRule taxTableRowRule = kvp.Value;
						switch (mode)
						{
							case WorkpaperMode.Build:
								bAllRequiredColumnAreAvailable = true;
								if (taxTableRowRule.ColumnRequired.Count != 0)
								{
									// A Build-mode row type is offered only when the table already
									// holds every column type listed in ColumnRequired. Use mode
									// skips this check.
									bAllRequiredColumnAreAvailable = CheckRequiredColumnsAvailabilityInTable(taxTableRowRule.ColumnRequired,
										wpTable);
								}

								if (taxTableRowRule.CanBuilderAdd)
								{
									if (bAllRequiredColumnAreAvailable)
									{
										int columnCount = 0;
										foreach (WorkpaperRow wpRow in wpTable.Rows)
										{
											if (wpRow.Type == taxTableRowRule.RowType.Type)
												columnCount++;
										}
										if (columnCount < taxTableRowRule.MaxOccurs)
										{
											arrRowList.Add(taxTableRowRule.RowType.Type);
										}
									}
								}
								break;
							case WorkpaperMode.Use:
								if (taxTableRowRule.CanUserAdd)
								{
									int columnCount = 0;
									foreach (WorkpaperRow wpRow in wpTable.Rows)
									{
										if (wpRow.Type == taxTableRowRule.RowType.Type)
											columnCount++;
									}
									if (columnCount < taxTableRowRule.MaxOccurs)
									{
										arrRowList.Add(taxTableRowRule.RowType.Type);
									}
								}
								break;
							default:
								break;
						}
					}
					return arrRowList;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return null;
				}
			}
		}

		/// <summary>
		/// Checks if all required columns are available in specified table
		/// </summary>
		/// <param name="bRequiredColumnList">list of required column types</param>
		/// <param name="wpTable">table to check</param>
		/// <returns>true if all required columns are available in specified table</returns>
		private bool CheckRequiredColumnsAvailabilityInTable(ArrayList bRequiredColumnList, WorkpaperTable wpTable)
		{
			// The list is cast element by element to ColumnType, so any other element type throws
			// InvalidCastException here.
			foreach (ColumnType requiredColumnType in bRequiredColumnList)
			{
				bool bRequiredColumnExists = false;
				foreach (WorkpaperColumn wpColumn in wpTable.Columns)
				{
					// Types are compared by their string form, so the required list and the column
					// type must format the same way.
					if ((wpColumn.Type).ToString().Equals(requiredColumnType.ToString()))
					{
						bRequiredColumnExists = true;
						break;
					}
				}

				if (!bRequiredColumnExists)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// returns available table types
		/// </summary>
		/// <returns>array of table types</returns>
		public ArrayList GetAllTableTypes()
		{
			ArrayList arrTableList = null;

			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					arrTableList = null;
					if (!m_bTaxDataLoaded)
					{
						return null;
					}
					SortedList<TableType, TaxonomyTableType> tableList = TaxonomyDataAccess.TaxonomyDAInstance.GetTableTypes();
					arrTableList = new ArrayList(tableList.Count);
					for (int i = 0; i < tableList.Count; i++)
					{
						TaxonomyTableType taxTable = tableList.Values[i];
						arrTableList.Add(taxTable.Type);
					}

					return arrTableList;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		/// <summary>
		/// Return list of available cell types for given column and row
		/// </summary>
		/// <param name="typeCol"> column type</param>
		/// <param name="typeRow"> row type</param>
		/// <param name="bDefaultFound">out param, specified whether default cell type is found in the junction</param>
		/// <returns> array list of available cell types</returns>
		public ArrayList GetAvailableCellTypes(ColumnType typeCol, RowType typeRow, out bool bDefaultFound)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(typeCol.ToString() + " : " + typeRow.ToString()))
			{
				ArrayList arrCellList = null;
				bDefaultFound = false;
				try
				{
					TaxonomyRowColumnMatrix taxCRMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(typeCol);
					if (taxCRMatrix == null)
					{
						// The code XMLok is raised together with an error message. Callers tell
						// success from failure by the exception, not by this code.
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined matrix object for given column type.");
					}
					// The indexer throws when the row type has no junction. The catch logs the
					// exception and rethrows it.
					TaxonomyRowColumnJunction taxCRJunction = taxCRMatrix.Junction[typeRow];
					arrCellList = new ArrayList();
					for (int i = 0; i < taxCRJunction.JunctionCellConstraint.MapOfCellChoice.Count; i++)
					{
						TaxonomyCellChoice taxCC = taxCRJunction.JunctionCellConstraint.MapOfCellChoice.Values[i];
						if (taxCC.IsDefault)
						{
							// The default choice is moved to the front, so callers can take index
							// 0 as the default whenever bDefaultFound is true. If more than one
							// choice is marked default, the last one found ends up first.
							arrCellList.Insert(0, taxCC.TypeCell.Type);
							bDefaultFound = true;
						}
						else
						{
							arrCellList.Add(taxCC.TypeCell.Type);
						}
					}

					// A freshly constructed TaxonomyCellType gives the base cell type. It is added
					// once at the end, so it is always offered even when the junction omits it.
					TaxonomyCellType taxCellType = new TaxonomyCellType();
					if (!arrCellList.Contains(taxCellType.Type))
						arrCellList.Add(taxCellType.Type);

					return arrCellList;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// returns available column types
		/// </summary>
		/// <returns>array of column types</returns>
		public ArrayList GetAllColumnTypes()
		{
			ArrayList arrColumnList = null;

			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					arrColumnList = null;
					if (!m_bTaxDataLoaded)
					{
						return null;
					}
					SortedList<ColumnType, TaxonomyColumnType> columnList = TaxonomyDataAccess.TaxonomyDAInstance.GetColumnTypes();
					arrColumnList = new ArrayList(columnList.Count);
					for (int i = 0; i < columnList.Count; i++)
					{
						TaxonomyColumnType taxColumn = columnList.Values[i];
						arrColumnList.Add(taxColumn.Type);
					}

					return arrColumnList;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		/// <summary>
		/// returns available row types
		/// </summary>
		/// <returns>array of row types</returns>
		public ArrayList GetAllRowTypes()
		{
			ArrayList arrRowList = null;

			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					arrRowList = null;
					if (!m_bTaxDataLoaded)
					{
						return null;
					}
					SortedList<RowType, TaxonomyRowType> rowList = TaxonomyDataAccess.TaxonomyDAInstance.GetRowTypes();
					arrRowList = new ArrayList(rowList.Count);
					for (int i = 0; i < rowList.Count; i++)
					{
						TaxonomyRowType taxRow = rowList.Values[i];
						arrRowList.Add(taxRow.Type);
					}

					return arrRowList;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		[Obsolete]
		public ArrayList GetAllCellTypes()
		{
			ArrayList arrCellList = null;

			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					arrCellList = null;
					// Unlike the other getters, this one does not check whether the taxonomy has
					// loaded.
					SortedList<CellType, TaxonomyCellType> cellList = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
					arrCellList = new ArrayList(cellList.Count);
					for (int i = 0; i < cellList.Count; i++)
					{
						TaxonomyCellType taxCell = cellList.Values[i];
						arrCellList.Add(taxCell.Type);
					}

					return arrCellList;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		// Returns cell constraint
		public TaxonomyCellType GetCellConstriants(ColumnType typeCol, RowType typeRow, CellType typeCell, out bool bExistingCellTypeRemainsValid)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					bExistingCellTypeRemainsValid = false;
					TaxonomyCellType taxCellType = null;
					TaxonomyRowColumnMatrix taxCRMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(typeCol);
					if (taxCRMatrix == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined matrix object for given column type.");
					}
					// Throws when the row type has no junction. The out flag stays false and the
					// exception is rethrown.
					TaxonomyRowColumnJunction taxCRJunction = taxCRMatrix.Junction[typeRow];
					for (int i = 0; i < taxCRJunction.JunctionCellConstraint.MapOfCellChoice.Count; i++)
					{
						TaxonomyCellChoice taxCC = taxCRJunction.JunctionCellConstraint.MapOfCellChoice.Values[i];
						if (taxCC.TypeCell.Type == typeCell)
						{
							bExistingCellTypeRemainsValid = true;
							taxCellType = taxCC.TypeCell;
							break;
						}
					}

					// Null when the junction has no choice of the requested cell type.
					return taxCellType;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		public TaxonomyCellChoice GetTaxonomyCellChoice(ColumnType typeCol, RowType typeRow, CellType typeCell, out bool bExistingCellTypeRemainsValid)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					bExistingCellTypeRemainsValid = false;
					TaxonomyCellChoice taxCellChoice = null;
					TaxonomyRowColumnMatrix taxCRMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(typeCol);
					if (taxCRMatrix == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined matrix object for given column type.");
					}
					TaxonomyRowColumnJunction taxCRJunction = taxCRMatrix.Junction[typeRow];
					for (int i = 0; i < taxCRJunction.JunctionCellConstraint.MapOfCellChoice.Count; i++)
					{
						// This variable keeps the last choice examined even when nothing matches,
						// so only the flag below decides whether it is returned.
						taxCellChoice = taxCRJunction.JunctionCellConstraint.MapOfCellChoice.Values[i];
						if (taxCellChoice.TypeCell.Type == typeCell)
						{
							bExistingCellTypeRemainsValid = true;
							TaxonomyCellType taxCellType = taxCellChoice.TypeCell;
							break;
						}
					}

					if (bExistingCellTypeRemainsValid)
					{
						return taxCellChoice;
					}
					else
					{
						// When the requested type is not allowed here, the junction's default
						// choice is returned instead. The out flag is then recomputed and is true
						// only if the default has the same type.
						return GetTaxonomyDefaultCellChoice(typeCol, typeRow, typeCell, out bExistingCellTypeRemainsValid);
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		public TaxonomyCellChoice GetTaxonomyDefaultCellChoice(ColumnType typeCol, RowType typeRow, CellType typeCell, out bool bExistingCellTypeRemainsValid)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					bExistingCellTypeRemainsValid = false;
					TaxonomyCellType taxCellType = null;
					TaxonomyCellChoice taxCellChoice = null;
					TaxonomyRowColumnMatrix taxCRMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(typeCol);
					if (taxCRMatrix == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined matrix object for given column type.");
					}
					TaxonomyRowColumnJunction taxCRJunction = taxCRMatrix.Junction[typeRow];
					for (int i = 0; i < taxCRJunction.JunctionCellConstraint.MapOfCellChoice.Count; i++)
					{
						taxCellChoice = taxCRJunction.JunctionCellConstraint.MapOfCellChoice.Values[i];
						if (taxCellChoice.IsDefault)
						{
							if (taxCellChoice.TypeCell.Type == typeCell)
							{
								bExistingCellTypeRemainsValid = true;
							}
							taxCellType = taxCellChoice.TypeCell;
							break;
						}
					}
					// A junction with no default choice is treated as a taxonomy error and throws,
					// unlike CalculateDefaultCellType, which returns null.
					if (taxCellType == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined default cell type for given column and row types.");
					}

					return taxCellChoice;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		public TaxonomyCellChoice GetTaxonomyPerfectCellChoice(ColumnType typeCol, RowType typeRow, CellType typeCell, out bool bExistingCellTypePreserveValid)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// This flag is never set to true in this method, so callers always get false.
					bExistingCellTypePreserveValid = false;
					TaxonomyRowColumnMatrix taxCRMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(typeCol);
					if (taxCRMatrix == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined matrix object for given column type.");
					}
					TaxonomyRowColumnJunction taxCRJunction = taxCRMatrix.Junction[typeRow];

					TaxonomyCellChoice taxCellChoice = null;

					// Only these field types try to keep their current type. Every other type goes
					// straight to the junction default.
					switch (typeCell)
					{
						case CellType.TextField:
						case CellType.SignoffField:
						case CellType.RadioField:
						case CellType.CheckboxField:
						case CellType.DropdownField:
							taxCellChoice = CalculatePreserveCellType(taxCRJunction, typeCell);
							break;
						default:
							taxCellChoice = CalculateDefaultCellType(taxCRJunction);
							break;
					}

					return taxCellChoice;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		public TaxonomyRowColumnJunction GetTaxonomyPerfectJunction(ColumnType typeCol, RowType typeRow, CellType typeCell, out bool bExistingCellTypePreserveValid)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// Always false here. Only the junction is looked up.
					bExistingCellTypePreserveValid = false;
					TaxonomyRowColumnMatrix taxCRMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(typeCol);
					if (taxCRMatrix == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined matrix object for given column type.");
					}
					TaxonomyRowColumnJunction taxCRJunction = taxCRMatrix.Junction[typeRow];

					return taxCRJunction;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the choice whose type equals typeCell, or the junction default when no choice
		/// matches.
		/// </summary>
		private TaxonomyCellChoice CalculatePreserveCellType(TaxonomyRowColumnJunction taxJunction, CellType typeCell)
		{
			for (int i = 0; i < taxJunction.JunctionCellConstraint.MapOfCellChoice.Count; i++)
			{
				TaxonomyCellChoice taxCC = taxJunction.JunctionCellConstraint.MapOfCellChoice.Values[i];
				if (taxCC.TypeCell.Type == typeCell)
				{
					return taxCC;
				}
			}			

			// Falls back to the default choice. The result can be null when the junction has no
			// default.
			return CalculateDefaultCellType(taxJunction);
		}

		private TaxonomyCellChoice CalculateDefaultCellType(TaxonomyRowColumnJunction taxJunction)
		{
			for (int i = 0; i < taxJunction.JunctionCellConstraint.MapOfCellChoice.Count; i++)
			{
				TaxonomyCellChoice taxCC = taxJunction.JunctionCellConstraint.MapOfCellChoice.Values[i];
				if (taxCC.IsDefault)
				{
					return taxCC;
				}
			}

			// Null means the junction defines no default choice.
			return null;
		}

		public ArrayList GetAllColumnTemplates()
		{
			ArrayList arrColTemp = null;

			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					arrColTemp = null;
					if (!m_bTaxDataLoaded)
					{
						return null;
					}
					SortedList<string, TaxonomyColumnTemplate> columnTempList = TaxonomyDataAccess.TaxonomyDAInstance.GetColumnTemplates();
					arrColTemp = new ArrayList(columnTempList.Count);
					for (int i = 0; i < columnTempList.Count; i++)
					{
						TaxonomyColumnTemplate taxColTemp = columnTempList.Values[i];
						arrColTemp.Add(taxColTemp);
					}

					return arrColTemp;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		public SortedList<string, TaxonomyRowTemplate> GetAllRowTemplates()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					return TaxonomyDataAccess.TaxonomyDAInstance.GetRowTemplates();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		public SortedList<string, TaxonomyTableTemplate> GetAllTableTemplates()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					return TaxonomyDataAccess.TaxonomyDAInstance.GetTableTemplates();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					return null;
				}
			}
		}

		#endregion Taxonomy Queries

		#region Title Queries

		/// <summary>
		/// Gets all title lists
		/// </summary>
		/// <returns>hashtable containing all title lists</returns>
		public Hashtable GetAllTitleLists()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				return TitleDataAccess.TitleDAInstance.GetAllLists();
			}
		}

		public ArrayList GetAllListNames()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				return TitleDataAccess.TitleDAInstance.GetAllListNames();
			}
		}

		/// <summary>
		/// Gets title list by id
		/// </summary>
		/// <param name="strListID">list id to search</param>
		/// <returns>title list object</returns>
		public WorkpaperList GetTitleListByID(string strListID)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strListID))
			{
				return TitleDataAccess.TitleDAInstance.GetListByID(strListID);
			}
		}

		/// <summary>
		/// Gets title list object given list Name
		/// </summary>
		/// <param name="strListName">Name of list to search</param>
		/// <returns>title list object</returns>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// 1. Title list not found for requested list Name
		/// 2. Unable to retrieve title list object</exception>
		public WorkpaperList GetTitleListByName(string strListName)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strListName))
			{
				return TitleDataAccess.TitleDAInstance.GetListByName(strListName);
			}
		}

		/// <summary>
		/// Get ID of title list
		/// </summary>
		/// <param name="strListName">title list name</param>
		/// <returns>title list id</returns>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// 1. Title listid not found
		/// 2. Unable to retrieve title list id</exception>
		public string GetTitleListIDByName(string strListName)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strListName))
			{
				return TitleDataAccess.TitleDAInstance.GetListIDByName(strListName);
			}
		}

		#endregion Title Queries

		#region Insert_Workpaper_Sections

		/// <summary>
		/// Create Xml data island
		/// </summary>
		/// <param name="guidWorkpaper">Workpaper id to create</param>
		/// <param name="bIsBuildMode">true if mode is build else false for use</param>
		/// <param name="strWorkpaperPath">wpfilepath to use</param>
		/// <returns>new guid that was generated</returns>
		public Guid CreateWorkpaperDataXML(Guid guidWorkpaper, bool bIsBuildMode, string strWorkpaperPath)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strWorkpaperPath))
			{
				try
				{
					return WorkpaperDataAccess.WorkpaperDAInstance.CreateWorkpaperDataXML(guidWorkpaper, bIsBuildMode, strWorkpaperPath);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Inserts Workpaper table 
		/// </summary>
		/// <param name="typeTable">type of table to insert</param>
		/// <param name="bPublishToEngagement">flag to tell publish to engaements or not</param>
		/// <param name="bPublishToStandAlone">flag to tell publish to standalone element or not</param>
		/// <param name="mode">workpaper mode</param>
		/// <returns>guid of table if successful else guid empty</returns>
		public Guid InsertWorkpaperTable(TableType typeTable, bool bPublishToEngagement, bool bPublishToStandAlone, WorkpaperMode mode)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(typeTable.ToString()))
			{
				try
				{
					TaxonomyTableType taxTable = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(typeTable);
					if (taxTable == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined table type.");
					}
					// The new table is inserted into the workpaper before any of its columns
					// exist. A later failure leaves a partly built table.
					WorkpaperTable wpTable = WorkpaperDataAccess.WorkpaperDAInstance.InsertTable(typeTable, WorkpaperDataAccess.WorkpaperDAInstance.CalculateTableID(typeTable), taxTable.TableAutoFormat, bPublishToEngagement, bPublishToStandAlone, mode);
					if (wpTable == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create table.");
					}

					System.Collections.ArrayList arrMatrixCRList = new System.Collections.ArrayList();
					System.Collections.ArrayList arrCol = new System.Collections.ArrayList();
					int nColIndex = 0;
					// Required columns are named by stepping one character from "A" (A, B, C...).
					// Names stay single letters only while fewer than 27 columns are created; past
					// "Z" the next name is "[".
					string sColName = "A";
					WorkpaperColumn wpColumn = null;

					for (int i = 0; i < taxTable.ColumnRules.Count; i++)
					{
						TaxonomyTableColumnRule taxColRule = taxTable.ColumnRules.Values[i];
						// Only rules whose MinOccurs is exactly 1 produce a starting column. Rules
						// with MinOccurs 0 or above 1 add nothing here.
						if (taxColRule.MinOccurs == 1)
						{
							wpColumn = wpTable.InsertColumnInternal(taxColRule.ColumnType.Type, nColIndex, sColName);
							if (wpColumn == null)
							{
								throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create column.");
							}
							TaxonomyRowColumnMatrix taxRowColMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(taxColRule.ColumnType.Type);
							if (taxRowColMatrix == null)
							{
								throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined matrix object for given column type.");
							}
							// This list and arrCol are filled together, so index j in one always
							// pairs with index j in the other. The cell loop below depends on that
							// pairing.
							arrMatrixCRList.Add(taxRowColMatrix);
							arrCol.Add(wpColumn);
							char cName = sColName[0];
							cName++;
							sColName = cName.ToString();
							nColIndex++;
						}
					}

					// The index is reused as the row position counter, so rows are placed from
					// position 0 no matter how many columns were made.
					nColIndex = 0;
					// Row names start at 101 and go up by one per created row, so three required
					// rows are named 101, 102 and 103.
					int nRowName = 101;
					for (int i = 0; i < taxTable.RowRules.Count; i++)
					{
						TaxonomyTableRowRule taxRowRule = taxTable.RowRules.Values[i];
						if (taxRowRule.MinOccurs == 1)
						{
							WorkpaperRow wpRow = wpTable.InsertRowInternal(taxRowRule.RowType.Type, nColIndex, nRowName.ToString());
							if (wpRow == null)
							{
								throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create row.");
							}
							for (int j = 0; j < arrMatrixCRList.Count; j++)
							{
								TaxonomyRowColumnMatrix taxRowColMatrix = (TaxonomyRowColumnMatrix)arrMatrixCRList[j];
								// The indexer is expected to throw when the matrix has no junction
								// for this row type. The exception is caught below, and the table
								// already inserted stays in the workpaper data.
								TaxonomyRowColumnJunction taxRCJunc = taxRowColMatrix.Junction[wpRow.Type];
								// If the junction has no default choice, the cell is inserted as
								// Undefined rather than failing.
								CellType cellDefault = CellType.Undefined;
								for (int k = 0; k < taxRCJunc.JunctionCellConstraint.MapOfCellChoice.Count; k++)
								{
									TaxonomyCellChoice taxCC = taxRCJunc.JunctionCellConstraint.MapOfCellChoice.Values[k];
									if (taxCC.IsDefault)
									{
										cellDefault = taxCC.TypeCell.Type;
										break;
									}
								}
								wpColumn = arrCol[j] as WorkpaperColumn;
								wpRow.InsertCell(cellDefault, j, wpColumn.ID, wpColumn.GUID);
							}
							nRowName++;
							nColIndex++;
						}
					}

					return wpTable.TableGuid;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					// Any failure is reported as Guid.Empty instead of an exception. The table,
					// columns and rows created before the failure are not removed.
					return System.Guid.Empty;
				}
			}
		}

		public WorkpaperTable InsertWorkpaperTable(TableType typeTable, int nNumColumn, int nNumRow, bool bPublishToEngagement, bool bPublishToStandAlone)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(typeTable.ToString()))
			{
				try
				{
					TaxonomyTableType taxTable = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(typeTable);
					if (taxTable == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLok, "Undefined table type.");
					}

					// The mode comes from the workpaper metadata text, parsed without regard to
					// case. Text that matches no WorkpaperMode member throws, and the catch turns
					// that into a null return.
					WorkpaperMode wpMode = (WorkpaperMode)Enum.Parse(typeof(WorkpaperMode), 
						WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STMode, true);

					WorkpaperTable wpTable = WorkpaperDataAccess.WorkpaperDAInstance.InsertTable(typeTable, 
						WorkpaperDataAccess.WorkpaperDAInstance.CalculateTableID(typeTable), taxTable.TableAutoFormat, 
						bPublishToEngagement, bPublishToStandAlone, wpMode);
					if (wpTable == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create table.");
					}

					System.Collections.ArrayList arrCol = new System.Collections.ArrayList();
					int nColIndex = 0;
					string sColName = "A";
					WorkpaperColumn wpColumn = null;

					// Columns and rows are created with Undefined types. Zero or negative counts
					// give a table with no columns or no rows.
					for (int i = 0; i < nNumColumn; i++)
					{
						wpColumn = wpTable.InsertColumnInternal(ColumnType.Undefined, nColIndex, sColName);
						if (wpColumn == null)
						{
							throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create column.");
						}
						arrCol.Add(wpColumn);
						char cName = sColName[0];
						cName++;
						sColName = cName.ToString();
						nColIndex++;

					}

					nColIndex = 0;
					int nRowName = 101;
					for (int i = 0; i < nNumRow; i++)
					{
						WorkpaperRow wpRow = wpTable.InsertRowInternal(RowType.Undefined, nColIndex, nRowName.ToString());
						if (wpRow == null)
						{
							throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create row.");
						}
						for (int j = 0; j < nNumColumn; j++)
						{
							wpColumn = arrCol[j] as WorkpaperColumn;
							wpRow.InsertCell(CellType.Undefined, j, wpColumn.ID, wpColumn.GUID);
						}
						nRowName++;
						nColIndex++;

					}

					return wpTable;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					// On failure the caller gets null. Anything already inserted is left in place.
					return null;
				}
			}
		}

		/// <summary>
		/// Inserts workaper tip not in a table
		/// </summary>
		/// <param name="strBookmark">bbookmark name</param>
		/// <param name="strCategory">category of tip</param>
		/// <param name="strChm">key to search tip in chm</param>
		/// <param name="strHtml">key to search tip in html</param>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// Unable to create tips collection section 
		/// Unable to create tip</exception>
		public void InsertWorkpaperTipNotInTable(string strBookmark, string strCategory, string strChm, string strHtml)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strBookmark + " : " + strCategory))
			{
				try
				{
					// Check for tips section first. If tips section does not exists create it
					WorkpaperTipsCollection wpTipsCollection = WorkpaperDataAccess.WorkpaperDAInstance.GetTipsCollectionNotInTable(strBookmark);

					// Insert tips collection
					if (wpTipsCollection == null)
					{
						// The tips section for the bookmark is created on first use, and later
						// tips are appended to it.
						wpTipsCollection = WorkpaperDataAccess.WorkpaperDAInstance.InsertTipCollectionNotInTable(strBookmark);
						if (wpTipsCollection == null)
						{
							throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create tips section.");
						}
					}

					// Insert tip
					if (wpTipsCollection.InsertTip(strCategory, strChm, strHtml) == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create tip.");
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Insert workpaper reference
		/// </summary>
		/// <param name="strBookmark">bookmark name where reference should be inserted</param>
		/// <param name="guidWorkpaper">workpaper guid of reference as hyper link target</param>
		/// <param name="bRelated">true if guidworkpaper is related workpaper, false if it is precheducesser workpaper</param>
		/// <param name="strText">reference text</param>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// Unable to create reference</exception>
		public void InsertWorkpaperReference(string strBookmark, Guid guidWorkpaper, bool bRelated, string strText)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strBookmark + " : " + strText))
			{
				try
				{
					if (WorkpaperDataAccess.WorkpaperDAInstance.InsertWorkpaperReference(strBookmark, guidWorkpaper, bRelated, strText) == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create reference.");
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Insert workapper list
		/// </summary>
		/// <param name="strListID">list id</param>
		/// <param name="strName">list name</param>
		/// <exception cref="System.Exception">Exceptions are thrown here for 
		/// 1. list with same id already exits
		/// 2. Unable to create list section</exception>
		public void InsertWorkpaperList(string strListID, string strName)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strListID + " : " + strName))
			{
				try
				{
					// check for list section first. If list section does not exists create it
					if (WorkpaperDataAccess.WorkpaperDAInstance.GetListByID(strListID) != null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLItemDuplicated, "Duplicate list found.");
					}

					// Create List
					if (WorkpaperDataAccess.WorkpaperDAInstance.InsertList(strListID, strName) == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create list section.");
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		public void InsertTitleList(string strListID, string strName)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(strListID + " : " + strName))
			{
				try
				{
					// check for list section first. If list section does not exists create it
					if (TitleDataAccess.TitleDAInstance.GetListByID(strListID) != null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLItemDuplicated, "Duplicate list found.");
					}

					// Create List
					if (TitleDataAccess.TitleDAInstance.InsertList(strListID, strName) == null)
					{
						throw new GaldalinApplicationException(GaldalinExceptionCode.XMLUnknownError, "Unable to create list section.");
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}
		#endregion

		#region REturn Override Strings

		/// <summary>
		/// Exceptions are logged and swallowed, so tracing never stops the caller.
		/// </summary>
		public void TraceWPReferences()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					WorkpaperDataAccess.WorkpaperDAInstance.TraceWPReferencesArray();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Flag for status of taxonomy file load
		/// </summary>
		public bool TaxonomyDataLoaded
		{
			get { return m_bTaxDataLoaded; }
		}

		/// <summary>
		/// Flag for status of workpaper file data load
		/// </summary>
		public bool WorkpaperDataLoaded
		{
			get { return m_bWPDataLoaded; }
		}

		/// <summary>
		/// Flag for status of title file data load
		/// </summary>
		public bool TitleDataLoaded
		{
			get { return m_bTitleDataLoaded; }
		}

		#endregion
	}
}
