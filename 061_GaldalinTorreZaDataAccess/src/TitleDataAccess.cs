using System;
using System.Collections;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for TitleDataAccess.
	/// </summary>
	internal sealed class TitleDataAccess
	{
		string m_strXMLPath = string.Empty;
		private TitleData m_titleXMLData;			// Data Structure that holds parsed information of Pfxtorrezatitle.xml

		private Hashtable m_titleLists = new Hashtable();
		private Hashtable m_titleNameLists = new Hashtable();

		// Declare the Singleton DataAccesOpererations instance
		static readonly TitleDataAccess m_TitleDAInstance;

		// Constructor
		public TitleDataAccess()
		{
		}

		// Need to initialize the singleton in the static constructor for thread safety
		static TitleDataAccess()
		{
			m_TitleDAInstance = new TitleDataAccess();
		}

		/// <summary>
		/// This is the shared instance. The constructor is still public, so any other instance
		/// keeps its own separate document and tables.
		/// </summary>
		public static TitleDataAccess TitleDAInstance
		{
			get
			{
				return m_TitleDAInstance;
			}
		}

		// Gets Title lists. If it is null, this method will create new Lists
		private Hashtable TitleLists
		{
			get
			{
				if(m_titleLists == null)
				{
					m_titleLists = new Hashtable();
				}
				return m_titleLists;
			}
		}

		/// <summary>
		/// Gets Title lists. If it is null, this method will create new Lists
		/// </summary>
		private Hashtable TitleNameLists
		{
			get
			{
				if(m_titleNameLists == null)
				{   
					m_titleNameLists = new Hashtable();
				}
				return m_titleNameLists;
			}
		}		

		#region Public Methods

		/// <summary>
		/// Loads the specified XML file into the designated processing object.
		/// </summary>
		/// <param name="strXMLPath">The path of the XML file to be loaded, including directories and file name.</param>
		/// <returns>A Boolean object indicating whether the file specified was successfully loaded into the XML structure.</returns>
		public bool LoadData(string strXMLPath)
		{
			using ( new FunctionTimer("'" + strXMLPath + "'") )
			{
				m_strXMLPath = strXMLPath;
				// The path is kept so that the parameterless LoadData can reload the same file.
				return LoadData();
			}
		}
		public bool LoadData()
		{
			using ( new FunctionTimer() )
			{
				try
				{   
					// The document is replaced first, then both tables are rebuilt from it. Any
					// failure returns false, and whatever was already replaced keeps its new
					// value.
					m_titleXMLData = new TitleData(m_strXMLPath);
					PopulateLists();
					PopulateListsWithName();
					return true;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return false;
				}
			}
		}

		////////////////////////////////////////////////////////////
		///  LoadSchema
		///  An XML schema is a description of a type of XML
		///  document:  typically expressed in terms of constraints
		///  on the structure and content of documents of that type,
		///  above and beyond the basic syntax constraints imposed
		///  by XML itself.
		////////////////////////////////////////////////////////////
		public bool LoadSchema(string strSchemaPath)
		{
			try
			{   
				// This returns false only when no document is loaded. It still returns true when
				// SetSchemaInformation ignored the call, either because a schema set was already
				// attached or because the path had no backslash.
				if(m_titleXMLData != null)
				{  
					m_titleXMLData.SetSchemaInformation(strSchemaPath);
					return true;
				}						
				else
					return false;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				return false;
			}
		}

		////////////////////////////////////////////////////////////
		///  ValidateXml
		///  Important: It is critical to check all errors that
		///  are encountered during validation. The validation
		///  engine will not stop validating an XML file if an error
		///  is encountered.  Therefore, all errors encountered are
		///  important, not just the last error.
		////////////////////////////////////////////////////////////
		public XmlValidationResult ValidateXml()
		{
			try
			{   
				// Any exception, including calling this before LoadData, is reported as
				// UnknownError rather than thrown.
				m_titleXMLData.XmlValidation();
				return m_titleXMLData.ValidationResult;
			}
			catch(Exception)
			{				
				return XmlValidationResult.UnknownError;
			}
		}

		public string GetXmlValidationLastMessage()
		{
			// LoadData must have created the document first. The message is from the most recent
			// validation event, which may belong to an earlier run.
			return m_titleXMLData.XmlValidationLastMessage;
		}

		public bool SaveDataToFile(string strFileName)
		{
			using ( new FunctionTimer("'" + strFileName + "'") )
			{
				try
				{   
					m_titleXMLData.SaveDataToFile(strFileName);
					return true;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return false;
				}
			}
		}

		private void PopulateLists()
		{
			using ( new FunctionTimer() )
			{
				try
				{
					// Both tables are built from the same XPath, keyed by ID here and by name
					// below. Hashtable.Add throws on a duplicate key, so a repeated ID or name
					// fails the whole LoadData.
					TitleLists.Clear();
					XmlNodeList xnodeList = m_titleXMLData.GetSelectedNodeLists("/GaldalinTorreZaTitle/lists/list");
					for( int i=0; i < xnodeList.Count; i++ )
					{
						XmlNode xNodeObject = xnodeList.Item(i);
						// Each table builds its own WorkpaperList from the node, so the two tables
						// hold different objects for the same list.
						WorkpaperList wpaperList = new WorkpaperList(ref xNodeObject);

						TitleLists.Add(wpaperList.ID, wpaperList);
					}
					GaldalinTrace.WriteLine(string.Format("{0} lists by ID", TitleLists.Count));
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		private void PopulateListsWithName()
		{
			using ( new FunctionTimer() )
			{
				try
				{
					TitleNameLists.Clear();
					XmlNodeList xnodeList = m_titleXMLData.GetSelectedNodeLists("/GaldalinTorreZaTitle/lists/list");
					for( int i=0; i < xnodeList.Count; i++ )
					{
						XmlNode xNodeObject = xnodeList.Item(i);
						WorkpaperList wpaperList = new WorkpaperList(ref xNodeObject);

						TitleNameLists.Add(wpaperList.Name, wpaperList);
					}
					GaldalinTrace.WriteLine(string.Format("{0} lists by name", TitleNameLists.Count));
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		// Doc management related
		/// <summary>
		/// Gets the list associated with the given list ID.
		/// </summary>
		/// <param name="strListID">The ID of the list requested.</param>
		/// <returns>The WorkpaperList associated with the given list ID.</returns>
		public WorkpaperList GetListByID(string strListID)
		{
			using ( new FunctionTimer("'" + strListID + "'") )
			{
				WorkpaperList retList = null;
				try
				{
					if(TitleLists.ContainsKey(strListID))
					{
						retList = (WorkpaperList)TitleLists[strListID];
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					retList = null;
				}

				if(retList == null)
				{
					GaldalinTrace.WriteLine(strListID + " not found");
				}

				return retList;
			}
		}

		/// <summary>
		/// Gets the list associated with the given list name.
		/// </summary>
		/// <param name="strListName">The name of the list requested.</param>
		/// <returns>The WorkpaperList associated with the given list name.</returns>
		public WorkpaperList GetListByName(string strListName)
		{
			using ( new FunctionTimer("'" + strListName + "'") )
			{
				WorkpaperList retList = null;
				try
				{
					if(TitleNameLists.ContainsKey(strListName))
					{
						retList = (WorkpaperList)TitleNameLists[strListName];
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					retList = null;
				}
	
				if(retList == null)
				{
					GaldalinTrace.WriteLine(strListName + " not found");
				}

				return retList;
			}
		}
		
		public Hashtable GetAllLists()
		{
			return TitleLists;
		}
		public ArrayList GetAllListNames()
		{
			ArrayList nameList = new ArrayList();
			if(TitleLists.Values != null)
			{
				foreach(WorkpaperList wpList in TitleLists.Values)
				{
					nameList.Add(wpList.Name);
				}
			}
			// The default ArrayList comparer sorts the names with culture-sensitive string
			// comparison.
			nameList.Sort();
			return nameList;
		}
		
		public string GetListIDByName(string strListName)
		{
			if(TitleLists.Values != null)
			{
				// This is a linear, case-sensitive scan of the ID table, not a lookup in the name
				// table. It returns the first match in hash order, or an empty string when none is
				// found.
				foreach(WorkpaperList wpList in TitleLists.Values)
				{
					if(String.Compare(wpList.Name, strListName) == 0)
					{
						return wpList.ID;
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Inserts a new list into the XML document with the given ID and name.
		/// </summary>
		/// <param name="strListID">The requested list ID.</param>
		/// <param name="strListName">The requested list name.</param>
		/// <returns>The new WorkpaperList.</returns>
		public WorkpaperList InsertList(string strListID, string strListName)
		{
			using ( new FunctionTimer("'" + strListID + "','" + strListName + "'") )
			{
				try
				{
					// The list node is created on the title document and appended under "lists".
					// The "lists" element is created first if the document lacks it.
					WorkpaperList newList = new WorkpaperList(m_titleXMLData.STXmlDocument, strListID, strListName);
					XmlNode xmlNode = m_titleXMLData.GetSelectedNode("/GaldalinTorreZaTitle/lists");

					if(xmlNode == null)
					{
						XmlNode kToolsTitleNode = m_titleXMLData.GetSelectedNode("/GaldalinTorreZaTitle");
						if(kToolsTitleNode == null)
						{
							throw new GaldalinApplicationException(GaldalinExceptionCode.TitleParsingError, "GaldalinTorreZaTitle is not found.");
						}
						XmlElement elt = m_titleXMLData.CreateElement("lists");
						xmlNode = elt;
						kToolsTitleNode.AppendChild(xmlNode);
					}

					xmlNode.AppendChild(newList.XmlNodeData);

					// Hashtable is not thread safe. This function should be guarded in calling code in
					//    DA ops and the GUI framework.
					TitleLists.Add(newList.ID, newList);
					TitleNameLists[newList.Name] = newList;
			
					return newList;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return null;
				}
			}
		}

		#endregion
	}
}
