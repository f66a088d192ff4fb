namespace Galdalin.Ribbon.Common
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Data;
	using System.IO;
	using System.Xml;
	using System.Reflection;
	using Microsoft.Win32;
	using Microsoft.Office.Core;
	using Galdalin.CommonLibrary.ComInterfaces;
	using stdole;
	using System.Windows.Forms;
	using System.Data.OleDb;
    using System.Runtime.InteropServices;
    using Galdalin.CommonLibrary.Tracing;

	/// <summary>
	/// This calss used to perform all events and and handle helper functionalits 
	/// needed for ribbon. This class is entry for Galdalin.Ribbon.Common library. 
	/// This class is attached to ribbon as controll for all events, thus class data is main data source.
	/// </summary>
	[ComVisible(true)]
	public abstract class RibbonManager : BaseGaldalinOfficeExecutor, IRibbonExtensibility
	{
		#region Members

		protected TickMarkList m_AllTickMarkDataList;
		protected RibbonData m_CachedData;
		protected RibbonDataList m_RibbonDataList;
		protected IRibbonUI m_ribbonUI;
		protected XmlDocument m_RibbonXMLDocument;
		protected IDbConnection m_TickMarkDBConnection;
		protected string m_AllTickMarkContainerID = string.Empty;
		protected string m_RecentTickMarkContainerID = string.Empty;
		protected string m_ImagePath = string.Empty;
		protected string m_MacroForShowTickmarkWindow = string.Empty;
		protected string m_MacroForInsertTickMark = string.Empty;
		protected SortedList<string, IPictureDisp> m_ImageStorage;
		protected bool m_IsKCDocument;

		public ICommunicateOfficeToRibbon CommunicateOfficeToRibbon;
		public Dictionary<string, ICommunicateRibbonToOffice> CommunicateRibbonToOfficeList;

		public ToggleEventHandler OnToggleEventHandler;
		public ButtonEventHandler OnButtonEventHandler;
		public GalleryEventHandler OnGalleryEventHandler;
		public PeriodEventHandler OnPeriodEventHandler;
		public ComboEventHandler OnComboEventHandler;
		public TickMarkEventHandler OnTickMarkEventHandler;

		public Dictionary<string, string> m_MapIDs;

		private const string sIDIDENTIFIER = "AX";
		private const string sCONCATENATECHAR = "_";
		private List<string> m_MessageForNoCOM = new List<string>();
		private List<string> m_MessageForNoCOMOnStartUp = new List<string>();

		private RegistryKey m_EngagementKey;

		#endregion Members

		#region Initialization

		/// <summary>
		/// Constructor
		/// </summary>
		public RibbonManager()
		{
			// The abstract methods are called from this base constructor, so they run before the
			// derived constructor body. Fields set there are not yet available to them.
			this.Initialize();
		}

		public abstract void InitializeRibbonData(ref XmlDocument pRibbonXMLNode, out string pAllTickMarkContainerID,
			out string pRecentTickMarkContainerID, out string pMacroForShowTickmarkWindow, out string pMacroForInsertTickmark);

		public abstract void SpecifyUnknownDataInRibbon(ref RibbonDataList ribbonDataList, ref TickMarkList tickMarkDataList);

		public abstract string GetDocumentName();

		protected abstract string GetTickmarkPath();

		/// <summary>
		/// This function is responsible to initiailize/memory allocate all variables
		/// </summary>
		protected void Initialize()
		{
			using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					this.m_RibbonXMLDocument = new XmlDocument();
					this.m_RibbonDataList = new RibbonDataList();
					this.m_AllTickMarkDataList = new TickMarkList();
					this.m_ImageStorage = new SortedList<string, IPictureDisp>();
					m_MapIDs = new Dictionary<string, string>();
					CommunicateRibbonToOfficeList = new Dictionary<string, ICommunicateRibbonToOffice>();

					// This must run first. It fills the XML document and the original container
					// and macro IDs that the tree walk below compares against.
					this.InitializeRibbonData(ref this.m_RibbonXMLDocument
						 , out this.m_AllTickMarkContainerID
						 , out this.m_RecentTickMarkContainerID
						 , out this.m_MacroForShowTickmarkWindow
						 , out this.m_MacroForInsertTickMark);

					foreach (XmlElement eachElement in m_RibbonXMLDocument.GetElementsByTagName("tab"))
					{
						this.ReadNodeToListAndAttachEvent(eachElement, null, this.m_RibbonDataList);
					}

					// This runs before SpecifyUnknownDataInRibbon, so the subclass receives a
					// tickmark list that is already loaded. It loads nothing while the connection
					// is still null.
					this.ReadTickMarkFromDB();
					this.SpecifyUnknownDataInRibbon(ref this.m_RibbonDataList, ref this.m_AllTickMarkDataList);

					// This runs after the tree walk, because it needs the container IDs already
					// replaced with their generated form.
					this.CreateTickMarkXMLNode(); //merge Tickmark node
					this.AttachMainEvents();
				}
				catch (Exception ex)
				{
					// Any failure leaves the lists partly filled, but the object is still
					// constructed.
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		#endregion Initialization

		#region Xml Handling

		/// <summary>
		/// This function is helper that reads all xml node, create a new ID for each element attach events,
		/// and create a unique data for each elment in Ribbondata simulteniously
		/// </summary>
		/// <param name="nodeData">Xml node whose iteration will get perform </param>
		/// <param name="parentRibbonData">parent data for xml node tag</param>
		/// <param name="objRibbonDataList">data list where item is going to add.</param>
		/// 
		protected void ReadNodeToListAndAttachEvent(XmlElement nodeData, RibbonData parentRibbonData
			, RibbonDataList objRibbonDataList)
		{
			try
			{
				RibbonData uniqueRibbonData = null;
				List<XmlAttribute> attributeRemoveList = new List<XmlAttribute>();
				// condition when node is group having onclick event functionality, if node has period tag thenit needs speical handling,
				//but period is just helper, so we need control ID to be set forits parent item
				// control ID data struture is mantained

				bool hasPeriodCode = false;
				string periodPrefixText = string.Empty;
				int startPeriod = 0;
				int endPeriod = 0;

				string strControlIDforDataStructure = string.Empty;
				string strConrolIDofXML = string.Empty;
				if (nodeData.Attributes["id"] != null)
				{
					//Calculate control ID for unique data structure and xml node
					strConrolIDofXML = nodeData.GetAttribute("id");
					strControlIDforDataStructure = this.GetID(parentRibbonData, strConrolIDofXML);

					//save TickMarkID
					if (strConrolIDofXML.Trim().ToUpper() == m_AllTickMarkContainerID.Trim().ToUpper())
					{
						this.m_AllTickMarkContainerID = strControlIDforDataStructure;
					}
					if (strConrolIDofXML.Trim().ToUpper() == m_RecentTickMarkContainerID.Trim().ToUpper())
					{
						this.m_RecentTickMarkContainerID = strControlIDforDataStructure;
					}

					//update mapping
					this.m_MapIDs.Add(strConrolIDofXML.Trim().ToUpper(), strControlIDforDataStructure);

					//Start Adding unique data from xml node to Ribbon data structure
					uniqueRibbonData = new RibbonData(strControlIDforDataStructure, nodeData.Name);
					// Update xml node data with new id
					nodeData.SetAttribute("id", strControlIDforDataStructure);

					uniqueRibbonData.ParentControlID = parentRibbonData != null ? parentRibbonData.ControlID : string.Empty;
					uniqueRibbonData.Node = nodeData;

					uniqueRibbonData.Enable = true;
					uniqueRibbonData.Visible = true;

					foreach (XmlAttribute eachattribute in nodeData.Attributes)
					{
						switch (eachattribute.Name.Trim().ToUpper())
						{
							case "IMAGE":
								if (this.m_ImageStorage.ContainsKey(eachattribute.InnerText.Trim().ToUpper()))
								{
									uniqueRibbonData.Image = this.m_ImageStorage[eachattribute.InnerText.Trim().ToUpper()];
								}
								else
								{
									uniqueRibbonData.Image = this.GetImageFromResource(eachattribute.InnerText);
									if (uniqueRibbonData.Image == null)
									{
										// A null image is not cached, so the resource lookup is
										// retried for every node that names the same image.
										break;
									}

									this.m_ImageStorage.Add(eachattribute.InnerText.Trim().ToUpper(), uniqueRibbonData.Image);
								}
								break;
							case "LABEL":
								uniqueRibbonData.Label = eachattribute.InnerText;
								break;
							case "ENABLE":
								// Boolean.Parse accepts only "true"/"false" in any case. Any other
								// value throws, and the rest of this node is skipped by the catch
								// below.
								uniqueRibbonData.Enable = Boolean.Parse(eachattribute.InnerText);
								break;
							case "VISIBLE":
								uniqueRibbonData.Visible = Boolean.Parse(eachattribute.InnerText);
								break;
							case "KEYTIP":
								uniqueRibbonData.KeyTip = eachattribute.InnerText;
								break;
							case "SCREENTIP":
								uniqueRibbonData.ScreenTip = eachattribute.InnerText;
								break;
							case "SUPERTIP":
								uniqueRibbonData.SuperTip = eachattribute.InnerText;
								break;
							case "GETENABLED":
								uniqueRibbonData.IsDynamicEnabled = true;
								break;
							case "METHODNAME":
								uniqueRibbonData.MethodName = eachattribute.InnerText;
								// These attributes are not part of the ribbon schema. They are
								// collected here and removed after the loop, because removing them
								// while enumerating the attribute collection would invalidate the
								// enumerator.
								attributeRemoveList.Add(eachattribute);
								break;
							case "PERIODPREFIX":
								hasPeriodCode = true;
								periodPrefixText = eachattribute.InnerText;
								attributeRemoveList.Add(eachattribute);
								break;
							case "PERIODSTART":
								hasPeriodCode = true;
								// Int32.Parse throws on a non-numeric value, with the same effect
								// as an invalid ENABLE value.
								startPeriod = Int32.Parse(eachattribute.InnerText);
								attributeRemoveList.Add(eachattribute);
								break;
							case "PERIODEND":
								hasPeriodCode = true;
								endPeriod = Int32.Parse(eachattribute.InnerText);
								attributeRemoveList.Add(eachattribute);
								break;
						}
					}

					//Now all data is set in attribte, we can add data into ribbon data list
					objRibbonDataList.Add(uniqueRibbonData);

					//Period has speial handling. as stated above, we need to add extra controles for peiords, period controls 
					// all childs of periods are generated and added to xml in insert period
					if (hasPeriodCode)
					{
						// The method name moves to each generated period button, and the
						// container's own name is cleared. This stops a click on the container
						// from running the period method without a period number.
						this.InsertPeriod(nodeData, uniqueRibbonData, strConrolIDofXML, periodPrefixText, startPeriod,
						   endPeriod, uniqueRibbonData.MethodName);
						uniqueRibbonData.MethodName = string.Empty;
					}

					//remove special attribute from orginal xml node, which cause error or failing ridonn,
					//and which are not needed for ribbon UI
					foreach (XmlAttribute eachAttribute in attributeRemoveList)
					{
						nodeData.Attributes.Remove(eachAttribute);
					}

					//attach events to node, we attaching event to node data simulataneously
					if (!hasPeriodCode)
					{
						this.AttachEventToNode(nodeData);
					}
				}

				//End Adding unique data from xml node to Ribbon data structure

				//Recusrively call the function to process rest of xml tree sturture, if node does not have period
				//tag
				if (!hasPeriodCode)
				{
					foreach (XmlNode eachNode in nodeData.ChildNodes)
					{
						XmlElement eachElement = eachNode as XmlElement;
						if (eachElement != null)
						{
							this.ReadNodeToListAndAttachEvent(eachElement, uniqueRibbonData ?? parentRibbonData,
								uniqueRibbonData != null ? uniqueRibbonData.ChildList : objRibbonDataList);
						}
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		///  Function creates a unique ID for data structure for each xml element, this ID is used to identify uniquie
		///  control also helps in search where system does not alrready know ID, it generates
		/// </summary>
		/// <param name="parentRibbonData">parent data or item</param>
		/// <param name="ID">old/orginal ID of control</param>
		/// <returns>unique id</returns>
		protected string GetID(RibbonData parentRibbonData, string ID)
		{
			// The generated ID wraps the original in "AX" on both sides and prefixes the parent's
			// full ID with "_". For example, tab "Main" gives "AXMainAX", and group "Grp" inside
			// it gives "AXMainAX_AXGrpAX". A top-level node (null parent) gets only the wrapped
			// form.
			string generatedID = sIDIDENTIFIER + ID + sIDIDENTIFIER;
			try
			{
				if (parentRibbonData != null)
				{
					generatedID = parentRibbonData.ControlID + sCONCATENATECHAR + generatedID;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				GaldalinTrace.WriteLine(ID);
			}
			return generatedID;
		}

		/// <summary>
		///  we this class generates new UID for control but we need old ID at ssome place like for shopliftss and 
		///  afew more function to identify label, and calling methos. 
		/// </summary>
		/// <param name="id"> new ID</param>
		/// <returns>orginal ID</returns>
		protected string GetOriginalID(string id)
		{
			try
			{
				// This keeps only the text after the last underscore and strips every "AX" from
				// it. "AXMainAX_AXGrpAX" gives "Grp". An original ID that itself contains "_" or
				// "AX" does not come back intact.
				string[] arrIDSplited = id.Split(sCONCATENATECHAR.ToCharArray());
				return arrIDSplited[arrIDSplited.Length - 1].Replace(sIDIDENTIFIER, string.Empty);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				GaldalinTrace.WriteLine(id);
			}
			return id;

		}

		/// <summary>
		/// This function uses xml node data to deside which event is going to attach to xml element. 
		/// based node type it will attach different ribbon event handlers to xml element(tag). Once the this function
		/// finished attaching routine, all element will more or less bind to event handler to receive envet data.
		/// </summary>
		/// <param name="nodeData">xml node</param>
		protected void AttachEventToNode(XmlElement nodeData)
		{
			try
			{
				switch (nodeData.Name.Trim().ToUpper())
				{
					case "TOGGLEBUTTON":
					case "CHECKBOX":
						nodeData.SetAttribute("onAction", "HandleToggleEvent");
						break;
					case "GALLERY":
						nodeData.SetAttribute("onAction", "HandleGalleryEvent");
						break;
					case "DROPDOWN":
					case "COMBOBOX":
						nodeData.SetAttribute("onAction", "HandleComboEvent");
						break;
					case "TAB":
					case "BOX":
					case "GROUP":
					case "MENU":
					case "TABS":
					case "RIBBON":
					case "SPLITBUTTON":
						break;
					default:
						nodeData.SetAttribute("onAction", "HandleButtonEvent");
						break;
				}
				if (nodeData.Name.Trim().ToUpper() == "COMBOBOX" || nodeData.Name.Trim().ToUpper() == "DROPDOWN")
				{
					nodeData.SetAttribute("getItemCount", "GetComboItemCount");
					nodeData.SetAttribute("getItemID", "GetComboItemID");
					nodeData.SetAttribute("getItemLabel", "GetComboItemLabel");
					nodeData.SetAttribute("getSelectedItemIndex", "GetSelectedItemIndex");
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// When there is group item with the perid property (speification)
		/// and when common library encounterts such scenario it will treat diffently,
		/// like it will generate defferent xml element bases on speifcation.
		/// Thus speial handling of event and data structure with new ID is needs to be take care as below.
		///  
		/// </summary>
		/// <param name="periodContainerNode">group node</param>
		/// <param name="sParentID">orginal group control ID</param>
		/// <param name="prefixText">prefix text specified in xml element</param>
		/// <param name="periodStart">start of periods specified in xml element</param>
		/// <param name="periodEnd">end of periods specified in xml element</param>
		protected void InsertPeriod(XmlElement periodContainerNode, RibbonData parentRibbonData, string sParentID,
			string prefixText, int periodStart, int periodEnd, string methodName)
		{
			try
			{
				//Start generating period control
				XmlElement buttonNode = null;
				RibbonData buttonRibbonData = null;
				string strControlIDforDataStructure = string.Empty;
				string strControlIDofXML = string.Empty;
				// The range is inclusive. Start 1 and end 3 give three buttons labelled "<prefix>
				// 1" to "<prefix> 3", with Tag 1 to 3. If start is greater than end, no buttons
				// are made.
				for (int i = periodStart; i <= periodEnd; i++)
				{
					// The period button's original ID is "Period" + container original ID +
					// number. For example, container "Qtr" gives "PeriodQtr2". It is mapped like
					// XML IDs, so a clash with an existing ID throws in Add and stops the loop.
					strControlIDofXML = "Period" + sParentID + i.ToString();

					strControlIDforDataStructure = GetID(parentRibbonData, strControlIDofXML);

					//update mapping
					this.m_MapIDs.Add(strControlIDofXML.Trim().ToUpper(),strControlIDforDataStructure);

					//Start Adding unique data from xml node to Ribbon data structure
					buttonRibbonData = new RibbonData(strControlIDforDataStructure, "button");
					//get the macro/method name defined in period element, and murge it to this period ribbonControl item
					//it is used in event handling
					buttonRibbonData.MethodName = methodName;
					buttonRibbonData.Enable = parentRibbonData.Enable;
					buttonRibbonData.Label = prefixText + " " + i.ToString();
					buttonRibbonData.ParentControlID = parentRibbonData.ControlID;
					buttonRibbonData.Visible = parentRibbonData.Visible;
					// The period number is kept boxed in Tag. HandlePeriodEvent reads it back
					// through ToString and int.Parse.
					buttonRibbonData.Tag = i;

					buttonNode = this.m_RibbonXMLDocument.CreateElement("button", string.Empty);
					buttonNode.SetAttribute("id", buttonRibbonData.ControlID);
					buttonNode.SetAttribute("label", buttonRibbonData.Label);
					buttonNode.SetAttribute("onAction", "HandlePeriodEvent");

					periodContainerNode.AppendChild(buttonNode);
					buttonRibbonData.Node = buttonNode;
					parentRibbonData.ChildList.Add(buttonRibbonData);
				}
				//End  generating period control
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Create xml element for tick mark and recent mark controles. by default tick mark control MUST 
		/// be specified as button on container group in ribbon. following function generate tick mark based on tick mark list
		/// and recent tick mark. 
		/// it is not that user needs to add tickmark on button and group, taht is handled by if node is tick mark
		/// or if node have different id as all tick mark id( where all tickmarkcontainer ID - configured by user)
		/// and same for recnt container , as well.
		/// </summary>
		protected void CreateTickMarkXMLNode()
		{
			try
			{
				RibbonData ribbonDataTickMarkContainer = this.GetRibbonData(m_AllTickMarkContainerID);
				RibbonData ribbonDataRecentTickMarkContainer = GetRibbonData(m_RecentTickMarkContainerID);
				//control must be specified otherwise we cant handle it
				if (ribbonDataTickMarkContainer == null || ribbonDataTickMarkContainer.Node == null)
				{
					return;
				}

				//catch any node to migrate TickMark node 
				ribbonDataTickMarkContainer.Node.SetAttribute("getItemCount", "GetTickMarkItemCount");
				ribbonDataTickMarkContainer.Node.SetAttribute("getItemID", "GetTickMarkItemID");
				ribbonDataTickMarkContainer.Node.SetAttribute("getItemImage", "GetTickMarkItemImage");
				ribbonDataTickMarkContainer.Node.SetAttribute("getItemLabel", "GetTickMarkItemLabel");
				ribbonDataTickMarkContainer.Node.SetAttribute("getItemSupertip", "GetTickMarkItemSuperTip");
				ribbonDataTickMarkContainer.Node.SetAttribute("getItemScreentip", "GetTickMarkItemScreenTip");
				ribbonDataTickMarkContainer.Node.SetAttribute("itemHeight", "16");
				ribbonDataTickMarkContainer.Node.SetAttribute("itemWidth", "16");

				// if we find  node for reccet tick, we migrate it also
				// reccentl we contain 6 items that is max
				if (ribbonDataRecentTickMarkContainer != null && ribbonDataRecentTickMarkContainer.Node != null)
				{
					XmlElement eachElementNewCreated = null;

					//we noned to clear all child of node before addeding new items
					ClearChildNode(ribbonDataRecentTickMarkContainer.Node);
					// The recent container always holds exactly six slots, matching the six
					// entries refreshed in RefreshTickMark, UpdateTickMark and
					// SetRecentTickmarkEnabled.
					for (int iReccentTickIncrement = 0; iReccentTickIncrement < 6;
					   iReccentTickIncrement++)
					{
						eachElementNewCreated =
						   this.m_RibbonXMLDocument.CreateElement("button",
						   string.Empty);
						// Recent buttons take IDs "Tick_<container>_<n>". The "Tick_" prefix makes
						// GetRibbonData look them up in the tickmark list instead of the ribbon
						// tree, so they resolve only while a TickData carries that control ID.
						eachElementNewCreated.SetAttribute("id", "Tick_" + this.m_AllTickMarkContainerID + "_" + iReccentTickIncrement.ToString());
						eachElementNewCreated.SetAttribute("getImage", "GetImage");
						eachElementNewCreated.SetAttribute("getLabel", "GetRecentTickmarkLabel");
						eachElementNewCreated.SetAttribute("onAction", "HandleRecentTickMarkEvent");
						eachElementNewCreated.SetAttribute("getScreentip", "GetScreenTip");
						eachElementNewCreated.SetAttribute("getSupertip", "GetSuperTip");
						eachElementNewCreated.SetAttribute("getVisible", "GetVisible");
						eachElementNewCreated.SetAttribute("getEnabled", "GetEnabled");
						ribbonDataRecentTickMarkContainer.Node.AppendChild(eachElementNewCreated);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

		}

		/// <summary>
		/// Most important function, as stated in GetAllToTree funcction of this class, following is needed to be called,
		/// for main items like CustomUI, Tab and applciation, and thier handling The function attach main level events 
		/// on load, on load Image to document property. 
		/// </summary>
		protected void AttachMainEvents()
		{
			try
			{
				if (m_RibbonXMLDocument == null)
				{
					return;
				}

				System.Xml.XmlElement nodeCustomUI =
				   this.m_RibbonXMLDocument.DocumentElement;

				nodeCustomUI.SetAttribute("onLoad", "OnLoad");
				nodeCustomUI.SetAttribute("loadImage", "OnLoadImage");
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

		}

		#endregion Xml Handling

		#region Dynamic Function Support

		/// <summary>
		/// This funciton is essential piece and part of whole library, which contains only external level 
		/// piece once is called by office ribbon framework, it return string that with following pattern,
		///  1.<?xml version="1.0" encoding="UTF-8"?>
		///  2.<customUI xmlns="http://schemas.microsoft.com/office/2009/07/customui" 
		///  3.>    
		///  4.<!--Setting of ribbon tab-->
		///  5.<ribbon>
		///  6.<tabs>
		///  7.<tab id="Tab1" insertBeforeMso="TabInsert" label="InsertBeforeMso inserted">
		/// 
		/// 
		/// nstead of excuglativlelyu sepcifc these, loads all these element to new xmel navuiagtor
		/// modifes the new xml, liek atched events id, chanMainge certain attribte and return it into
		/// single stirng
		/// </summary>
		/// <param name="id"></param>
		/// 
		public string GetCustomUI(string id)
		{
			try
			{
				StringBuilder stringData = new StringBuilder(m_RibbonXMLDocument.DocumentElement.OuterXml);
				char ch = '"';
				// Elements created with an empty namespace under a document with a default
				// namespace serialize as xmlns="". This removes that text so the generated buttons
				// inherit the customUI namespace.
				return stringData.Replace("xmlns=" + ch + ch, "").ToString();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// This event gets raised when ribbon loads and document is ready to accept all 
		/// self rendering principal. we need IFibbionUI interface to call attach control like
		/// for forcefull UI update, We specifc to  cache this object, for furhter need.
		/// </summary>
		/// <param name="IribbonUI">ribbon object</param>
		public void OnLoad(IRibbonUI IribbonUI)
		{
			try
			{
				this.m_ribbonUI = IribbonUI;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// When specifed name of image attribute not found in local image storage, it call this 
		/// stdole.ipictureDisp method to load image outside of ribbon, thus you should return 
		/// originated image for requested item from external source(resource/file/URL).
		/// This methods return IPictureDisp interface as specfed in xml element( customUI).
		/// </summary>
		/// <param name="imageName">image name as osorce of imge for element</param>
		/// <returns>image resource</returns>
		public IPictureDisp OnLoadImage(string imageName)
		{
			try
			{
				imageName = imageName.Trim().ToUpper();
				return this.m_ImageStorage.ContainsKey(imageName)
					 ? this.m_ImageStorage[imageName]
					 : null;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				GaldalinTrace.WriteLine(imageName);
			}
			return null;
		}
		#endregion Dynamic Function Support

		#region Ribbon Data Handling

		/// <summary>
		/// This function form data handling , handle toggle button and all set data event from client
		/// because this library act as data source, rest of all function are data setup, thus data creation
		/// data change, and data fetching/handling provides, 
		/// </summary>
		/// <param name="rControl"></param>
		/// <param name="rPressed"></param>
		/// 
		public void HandleToggleEvent(IRibbonControl rControl, Boolean rPressed)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);
				if (objRibbonData == null)
				{
					return;
				}

				// MethodName is swapped only for the duration of ExecuteMethod and then restored.
				// "Press,Release" runs "Press" when pressed and "Release" when released. A single
				// name runs in both cases.
				string strMethodReserveFrist = objRibbonData.MethodName;

				//the method name may hold two comma separated methods,
				// 1- the first one is used when pressed
				// 2 - the last one is used when released
				string[] arrMethods = strMethodReserveFrist.Split(",".ToCharArray());
				objRibbonData.MethodName = rPressed ? arrMethods[0] : arrMethods[arrMethods.Length - 1];

				this.ExecuteMethod(objRibbonData, rControl, rPressed);

				objRibbonData.MethodName = strMethodReserveFrist;
				if (this.OnToggleEventHandler != null)
				{
					this.OnToggleEventHandler(objRibbonData, rControl, this, rPressed);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// This function handle all gallery events like 
		/// 1) all user interface item that is tick mark
		/// 2) all data gallery item other than tick mark 
		/// </summary>
		/// <param name="rControl">ribbon element raising event</param>
		/// <param name="rID">ribbon id corps to  element raising event</param>
		/// <param name="rIndex">index of item of corps to  element raising event</param>
		/// 
		public void HandleGalleryEvent(IRibbonControl rControl, string rID, string rIndex)
		{
			try
			{
				if (rControl.Id.Trim().ToUpper() == this.m_AllTickMarkContainerID.Trim().ToUpper())
				{

					this.HandleTickMarkEvent(rControl, rID);
					return;
				}

				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				if (objRibbonData == null)
				{
					return;
				}

				this.ExecuteMethod(objRibbonData, rControl, rID, rIndex);

				if (this.OnGalleryEventHandler != null)
				{
					// rIndex is parsed only after the method has already run. A non-numeric index
					// skips just the event handler.
					this.OnGalleryEventHandler(objRibbonData, rControl, this, rID, Int32.Parse(rIndex));
				}

			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// This event data handling for button, and the most readyl used data handling function of library 
		/// and wont usualyl throw an exception, as most of its data modified in cleint end.
		/// if neeed new feature here, can be and shoulsd be added and backward compatbile 
		/// </summary>
		/// <param name="rControl"></param>
		/// 
		public void HandleButtonEvent(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);
				if (objRibbonData == null)
				{
					return;
				}

				this.ExecuteMethod(objRibbonData, rControl);

				if (this.OnButtonEventHandler != null)
				{
					this.OnButtonEventHandler(objRibbonData, rControl, this);
				}

			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// The function handles all dropDown and combobox event, rarely in state when it throuw exception
		/// as data its self some time become exception like unknown type of combobox(header, data or blank) etc,
		/// best handling of this event done on  afew clinet interface, in particualr html container versin, where client
		/// visual studio handlng and visual studio based master type define dropdown and data dropdown by CommonLibrary.
		/// all onther client should aggera to this type of classification
		///
		/// </summary>
		/// <param name="rControl"></param>
		/// <param name="rItemID"></param>
		/// <param name="rItemIndex"></param>
		/// 
		public void HandleComboEvent(IRibbonControl rControl, string rItemID, string rItemIndex)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				ComboData objComboItem = null;
				// The index is parsed before the null check, so a bad index is logged even for an
				// unknown control. An index past ComboList throws and runs nothing.
				int iItemIndex = Int32.Parse(rItemIndex);

				if (objRibbonData == null)
				{
					return;
				}

				objComboItem = objRibbonData.ComboList[iItemIndex];

				this.ExecuteMethod(objRibbonData, rControl, objComboItem, iItemIndex);

				if (this.OnComboEventHandler != null)
				{
					this.OnComboEventHandler(objRibbonData, rControl, this, objComboItem, iItemIndex);
				}

			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// This fucions helps all event comining for tick mark element, 
		/// in current version we dont any tick mark node, instead we have all
		/// tickmark and recnt tick contanig node, which are special xml elment contaner 
		/// node. who does not have specified userlevel node, the following issue example
		/// helps it out.
		/// <Gallery id="Rbn_ctr_alltick"
		///	label="Tick Container"
		///	sizeI="R"
		///	itemWidth="16"
		///	itemHeight="16"
		///	mask="L3"
		/// th="Alpha Sorting"
		///	columns="2"
		///	rows="2"
		///	maxDropDownHeight="210"
		///	maxDropDownWidth="150"
		///	keyTip="TM"
		///	onAction="HandleGalleryEvent"
		///	getItemCount="GetTickMarkItemCount"
		///	getItemID="GetTickMarkItemID"
		///	getItemImage="GetTickMarkItemImage"
		///	getItemLabel="GetTickMarkItemLabel"
		///	getItemSupertip="GetTickMarkItemSuperTip"
		///	getItemScreentip="GetTickMarkItemScreenTip"
		///	getSelectedItemIndex="GetSelectedItemIndex"
		///		getVisible="GetVisible">
		/// </summary>
		/// <param name="rControl">ribbon element raising event</param>
		/// <param name="rID">ribbon id corps to  element raising event</param>
		/// 
		public void HandleTickMarkEvent(IRibbonControl rControl, string rID)
		{
			try
			{
				// rID is the tickmark's control ID. For recent slots this is the "Tick_..." button
				// ID itself.
				TickData objTickData = this.m_AllTickMarkDataList[rID];

				if (objTickData == null)
				{
					return;
				}

				this.ExecuteMethod(objTickData, rControl);

				if (this.OnTickMarkEventHandler != null)
				{
					this.OnTickMarkEventHandler(objTickData, rControl, this);
				}
				/******************************
				Recent Tick Update
				*******************************/

				this.UpdateTickMark(objTickData.GetIndex());
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// This fucions helps all event comining from recent tick mark element
		/// Recentl tick mark represent currect favourate tick mark element which chanaged continiuosly.
		/// layout /xml structure becomes diffren for this element, watch following xml depiciton
		/// <Gallery id="Rbn_ctr_alltick"
		///	label="Tick Container"
		///	sizeI="R"
		///	itemWidth="16"
		///	itemHeight="16"
		///	mask="L3"
		/// th="Alpha Sorting"
		///	columns="2"
		///	rows="2"
		///	maxDropDownHeight="210"
		///	maxDropDownWidth="150"
		///	keyTip="TM"
		///	onAction="HandleGalleryEvent"
		///	getItemCount="GetTickMarkItemCount"
		///	getItemID="GetTickMarkItemID"
		///	getItemImage="GetTickMarkItemImage"
		///	getItemLabel="GetTickMarkItemLabel"
		///	getItemSupertip="GetTickMarkItemSuperTip"
		///	getItemScreentip="GetTickMarkItemScreenTip"
		///	getSelectedItemIndex="GetSelectedItemIndex"
		///		getVisible="GetVisible">
		/// </summary>
		/// <param name="rControl">ribbon element raising event</param>
		/// 
		public void HandleRecentTickMarkEvent(IRibbonControl rControl)
		{
			try
			{
				this.HandleTickMarkEvent(rControl, rControl.Id);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		///% This function Handles all periods type element event in ribbon.(peirods>6),
		///	so ths function is about handling different type of group items whose child is generated
		///	through being on first load, we just doing library side handling of data structure, 
		///	client nees to provide ac the childs so we can find and do change their data
		///	and do event data binding for all.
		/// </summary>
		/// <param name="rControl">ribbon element raising event</param>
		/// 
		public void HandlePeriodEvent(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				if (objRibbonData == null)
				{
					return;
				}

				//need to convert here..as also its alreday interger , but sent as object
				int iPriodSelcted = int.Parse((objRibbonData.Tag).ToString());
				this.ExecuteMethod(objRibbonData, rControl, iPriodSelcted);

				if (this.OnPeriodEventHandler != null)
				{
					this.OnPeriodEventHandler(objRibbonData, rControl, this, iPriodSelcted);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}
		#endregion Ribbon Data Handling

		#region Convince Routine

		/// <summary>
		/// helper function to generate a combobox, which are usually specfied 
		/// at combo box event. The first entry of the array is the selected value,
		/// the remaining entries are the items of the combo.
		/// </summary>
		/// <param name="arrComboData">dataArratn from any ribbon combobox items</param>
		/// <param name="parentContainerID">container/parent roibbon id </param>
		/// 
		public virtual void PopulateComboList(string[] arrComboData, string parentContainerID)
		{
			try
			{
				ComboDataList comboList = null;

				int iSelectedIndex = 0;

				comboList = new ComboDataList();

				// Entry 0 is the selected value, and items start at entry 1. For {"B","A","B"},
				// the items get IDs "1","2" with labels "A","B", and the selected index is 1
				// (zero-based). With no match it stays 0, and with repeated matches the last one
				// wins.
				for (int iItemIndex = 1; iItemIndex < arrComboData.Length; iItemIndex++)
				{
					if (arrComboData[0] == arrComboData[iItemIndex])
					{
						iSelectedIndex = iItemIndex - 1;
					}

					comboList.Add(new ComboData(iItemIndex.ToString(), (string)arrComboData[iItemIndex]));
				}

				this.SetComboList(parentContainerID, comboList, iSelectedIndex);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		protected void SetupTickmarkData()
		{
			// Get full path of image
			m_ImagePath = GetTickmarkPath();
			// Create connection name
			var sConnectionString = m_ImagePath + "\\TickMark.mdb";
			// Check if tickmark file exists
			if (File.Exists(sConnectionString))
			{
				// Create connection 
				if (System.Environment.Is64BitProcess == false)
				{
					/*** 32-bit Office process ***/
					m_TickMarkDBConnection = new OleDbConnection(
					  @"Provider=Microsoft.Jet.OLEDB.4.0;" +
					  @"Data Source=" + sConnectionString);
				}
				else
				{
					/*** 64-bit Office process ***/
					m_TickMarkDBConnection = new OleDbConnection(
					  @"Provider=Microsoft.ACE.OLEDB.12.0;" +
					  @"Data Source=" + sConnectionString);
				}
			}
		}

		protected void LoadTickmarksIfNeeded()
		{
			// Check tickmark connection
			if (m_TickMarkDBConnection == null)
			{
				SetupTickmarkData();
				// Refresh tickmark
				this.RefreshTickMark();
			}
		}

		/// <summary>
		/// Reads tick mark data from DB. 
		/// and can be overrided but limited to access text database
		/// </summary>
		public virtual void ReadTickMarkFromDB()
		{
			try
			{
				if (m_TickMarkDBConnection != null)
				{
					this.m_AllTickMarkDataList.ReadFromDB(this.m_TickMarkDBConnection, m_ImagePath
						 , "Tickmark", "UID", "Name", "Description"
						 , "FileName", this.m_AllTickMarkContainerID);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

		}

		/// <summary>
		/// upodate tick mark indexes if orgder is chanaged from add in recent 
		/// crontol
		/// </summary>
		public virtual void RefreshTickMarkInDB()
		{
			try
			{
				if (m_TickMarkDBConnection != null)
				{
					this.m_AllTickMarkDataList.UpdateShowIndexInDB(this.m_TickMarkDBConnection, "Tickmark");
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// this function reads the data using read fro db, and change their control ID
		/// based on the index data, the control ID is been changing, as the order of tick mark chnage
		/// </summary>
		public virtual void RefreshTickMark()
		{
			try
			{
				ReadTickMarkFromDB();

				// Tick IDs follow list position, so they are reassigned after every reload, and
				// the order may have changed.
				for (int iTickIndex = 0; iTickIndex < m_AllTickMarkDataList.Count; iTickIndex++)
				{
					((TickData)m_AllTickMarkDataList[iTickIndex]).SetTickID(iTickIndex); //setting tick id
					if (this.m_AllTickMarkContainerID.Trim() != string.Empty)
					{
						((TickData)m_AllTickMarkDataList[iTickIndex]).MethodName = "InsertTickMark";
					}
				}

				if (this.m_AllTickMarkContainerID.Trim() != string.Empty)
				{
					this.m_ribbonUI.InvalidateControl(this.m_AllTickMarkContainerID);
				}
				if (this.m_RecentTickMarkContainerID.Trim() != string.Empty)
				{
					this.m_ribbonUI.InvalidateControl(this.m_RecentTickMarkContainerID);
				}
				// Only the first six ticks back the recent buttons, so only those are invalidated.
				for (int iRecentTickIncrement = 0; iRecentTickIncrement <= 5; iRecentTickIncrement++)
				{
					// just to make sure that tickmark contain index exits at all
					if (this.m_AllTickMarkDataList.Count > iRecentTickIncrement)
					{
						this.m_ribbonUI.InvalidateControl(((TickData)m_AllTickMarkDataList[iRecentTickIncrement]).ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Invalidate complete ribbon.
		/// </summary>
		public virtual void Invalidate()
		{
			try
			{
				if (this.m_ribbonUI != null)
				{
					this.m_ribbonUI.Invalidate();
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Invalidate/ repaint specifed element, usually called
		/// when any of element data is modifed.
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		public virtual void InvalidateControl(string rControlID)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControlID);
				if (objRibbonData != null && this.m_ribbonUI != null)
				{
					this.m_ribbonUI.InvalidateControl(objRibbonData.ControlID);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change label property of existed element
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rLabel">new label to set</param>
		public virtual void SetLabel(string rControlID, string rLabel)
		{
			this.SetLabel(this.GetRibbonData(rControlID), rLabel);
		}

		/// <summary>
		/// Data change label property of existed element
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rLabel">new label to set</param>
		public virtual void SetLabel(RibbonData ribbonItem, string rLabel)
		{
			try
			{
				// The comparison ignores case and surrounding spaces, so a change only in case is
				// not applied. A null label throws and is logged.
				if (ribbonItem != null && rLabel.Trim().ToUpper() != ribbonItem.Label.Trim().ToUpper())
				{
					ribbonItem.Label = rLabel;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change Visible property of existed element
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rVisible">specifed visibility  to set</param>
		public virtual void SetVisible(string rControlID, bool rVisible)
		{
			try
			{
				this.SetVisible(this.GetRibbonData(rControlID), rVisible);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				GaldalinTrace.WriteLine("rControlID='" + rControlID + "'");
			}

		}

		/// <summary>
		/// Data change Visible property of existed element
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rVisible">specifed visibility  to set</param>
		public virtual void SetVisible(RibbonData ribbonItem, bool rVisible)
		{
			try
			{
				if (ribbonItem != null && rVisible != ribbonItem.Visible)
				{
					ribbonItem.Visible = rVisible;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				GaldalinTrace.WriteLine(ribbonItem != null ? ribbonItem.ControlID : string.Empty);
			}

		}

		/// <summary>
		/// change the  enable state of control that is visible and  has dymamic enable state fieldd set
		/// after clearing  all other requestment for enable state such as visiblity.
		/// </summary>
		/// <param name="rEnable">specifed enable  to set</param>
		public virtual void SetEnableStateAllVisibleTabElement(bool rEnable)
		{
			try
			{
				// Only top-level entries are checked for Visible. A hidden child of a visible tab
				// is still changed.
				foreach (RibbonData eachRibbonData in this.m_RibbonDataList)
				{
					if (eachRibbonData.Visible)
					{
						SetAllEnabled(eachRibbonData, rEnable);
					}
				}
				SetRecentTickmarkEnabled(rEnable);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// This methods chanage the enabled state at high level  element in nested tree structe( recursive function)
		/// </summary>
		/// <param name="ribbonData">all child below </param>
		/// <param name="rEnable">specifed enable  to set</param>
		public virtual void SetAllEnabled(RibbonData ribbonData, bool rEnable)
		{
			try
			{
				// Only controls declared with getEnabled are changed. Others keep their static
				// state, but their children are still visited.
				if (ribbonData.IsDynamicEnabled && ribbonData.Enable != rEnable)
				{
					this.SetEnabled(ribbonData, rEnable);
				}

				foreach (RibbonData eachRibbonData in ribbonData.ChildList)
				{
					SetAllEnabled(eachRibbonData, rEnable);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

		}

		/// <summary>
		/// set enabled state atop recent container till max. recent ribbon
		/// element eg. in our current ribbon = 6
		/// </summary>
		/// <param name="rEnable">specifed enable  to set</param>
		public virtual void SetRecentTickmarkEnabled(bool rEnable)
		{
			try
			{
				int iCounter = 0;
				foreach (TickData eachRibbonData in this.m_AllTickMarkDataList)
				{
					// This matches the six recent slots built in CreateTickMarkXMLNode.
					if (iCounter >= 6)
					{
						break;
					}
					if (eachRibbonData.Enable != rEnable)
					{
						this.SetEnabled(eachRibbonData, rEnable);
					}
					iCounter++;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change Enable property of existed elemnt
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rEnable">specifed enable  to set</param>
		public virtual void SetEnabled(string rControlID, bool rEnable)
		{
			this.SetEnabled(this.GetRibbonData(rControlID), rEnable);
		}

		/// <summary>
		/// Data change Enable property of existed elemnt
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rEnable">specifed enable  to set</param>
		public virtual void SetEnabled(RibbonData ribbonItem, bool rEnable)
		{
			try
			{
				if (ribbonItem != null && rEnable != ribbonItem.Enable)
				{
					ribbonItem.Enable = rEnable;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change ScreenTip property of existed elemnt
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rScreenTip">specifed ScreenTip  to set</param>
		public virtual void SetScreenTip(string rControlID, string rScreenTip)
		{
			this.SetScreenTip(this.GetRibbonData(rControlID), rScreenTip);
		}

		/// <summary>
		/// Data change ScreenTip property of existed elemnt
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rScreenTip">specifed ScreenTip  to set</param>
		public virtual void SetScreenTip(RibbonData ribbonItem, string rScreenTip)
		{
			try
			{
				if (ribbonItem != null && rScreenTip.Trim().ToUpper() != ribbonItem.ScreenTip.Trim().ToUpper())
				{
					ribbonItem.ScreenTip = rScreenTip;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		///  Data change SuperTip property of existed elemnt
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rSuperTip">specifed SuperTip to set</param>
		public virtual void SetSuperTip(string rControlID, string rSuperTip)
		{
			this.SetSuperTip(this.GetRibbonData(rControlID), rSuperTip);
		}

		/// <summary>
		///  Data change SuperTip property of existed elemnt
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rSuperTip">specifed SuperTip to set</param>
		public virtual void SetSuperTip(RibbonData ribbonItem, string rSuperTip)
		{
			try
			{
				if (ribbonItem != null && rSuperTip.Trim().ToUpper() != ribbonItem.SuperTip.Trim().ToUpper())
				{
					ribbonItem.SuperTip = rSuperTip;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change KeyTip property of existed elemnt
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rKeyTip">specifed SuperTip to set</param>		
		public virtual void SetKeyTip(string rControlID, string rKeyTip)
		{
			this.SetKeyTip(this.GetRibbonData(rControlID), rKeyTip);
		}

		/// <summary>
		/// Data change KeyTip property of existed elemnt
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rKeyTip">specifed SuperTip to set</param>		
		public virtual void SetKeyTip(RibbonData ribbonItem, string rKeyTip)
		{
			try
			{
				if (ribbonItem != null && rKeyTip.Trim().ToUpper() != ribbonItem.KeyTip.Trim().ToUpper())
				{
					ribbonItem.KeyTip = rKeyTip;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change Tag property of existed elemnt
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rTag">specifed Tag to set</param>		
		public virtual void SetTag(string rControlID, object rTag)
		{
			this.SetTag(this.GetRibbonData(rControlID), rTag);
		}
		/// <summary>
		/// Data change Tag property of existed elemnt
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rTag">specifed tag to set</param>
		public virtual void SetTag(RibbonData ribbonItem, object rTag)
		{
			try
			{
				if (ribbonItem != null)
				{
					ribbonItem.Tag = rTag;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change Pressed property of existed elemnt
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rPressed">specifed Pressed to set</param>				
		public virtual void SetPressed(string rControlID, bool rPressed)
		{
			this.SetPressed(this.GetRibbonData(rControlID), rPressed);
		}

		/// <summary>
		/// Data change Pressed property of existed elemnt
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rPressed">specifed Pressed to set</param>	
		public virtual void SetPressed(RibbonData ribbonItem, bool rPressed)
		{
			try
			{
				if (ribbonItem != null && rPressed != ribbonItem.Status)
				{
					ribbonItem.Status = rPressed;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change Image property of existed elemnt
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rImage">specifed Image to set</param>				
		public virtual void SetImage(string rControlID, IPictureDisp rImage)
		{
			this.SetImage(this.GetRibbonData(rControlID), rImage);
		}

		/// <summary>
		/// Data change Image property of existed elemnt
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rImage">specifed Image to set</param>	
		public virtual void SetImage(RibbonData ribbonItem, IPictureDisp rImage)
		{
			try
			{
				if (ribbonItem != null)
				{
					ribbonItem.Image = rImage;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Data change combo list property of existed elemnt
		/// </summary>
		/// <param name="rControlID">identifier for element</param>
		/// <param name="rComboList">specifed combolist to set</param>	
		public virtual void SetComboList(string rControlID, ComboDataList rComboList, int rComboSelectedIndex)
		{
			this.SetComboList(this.GetRibbonData(rControlID), rComboList, rComboSelectedIndex);
		}


		/// <summary>
		/// Data change combo list property of existed elemnt
		/// </summary>
		/// <param name="ribbonItem">identifier for element</param>
		/// <param name="rComboList">specifed combolist to set</param>	
		public virtual void SetComboList(RibbonData ribbonItem, ComboDataList rComboList, int rComboSelectedIndex)
		{
			try
			{
				if (ribbonItem != null)
				{
					ribbonItem.ComboList = rComboList;
					ribbonItem.ComboList.SelectedIndex = rComboSelectedIndex;
					if (this.m_ribbonUI != null)
					{
						this.m_ribbonUI.InvalidateControl(ribbonItem.ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Update RecentTickMark
		/// </summary>
		/// <param name="indexClicked">index raising change event</param>
		public virtual void UpdateTickMark(int indexClicked)
		{
			try
			{
				// -1 means the clicked tick has no index, and nothing is reordered.
				if (indexClicked == -1)
				{
					return;
				}
				this.m_AllTickMarkDataList.UpdateRecent(indexClicked);
				int iTickIndex;
				// Moving entry indexClicked to the front shifts entries 0 to indexClicked, so only
				// those need new IDs. Entries after it keep theirs.
				for (iTickIndex = 0; iTickIndex <= indexClicked; iTickIndex++)
				{
					((TickData)m_AllTickMarkDataList[iTickIndex]).SetTickID(iTickIndex); //setting tick id
				}
				this.m_ribbonUI.InvalidateControl(this.m_AllTickMarkContainerID);
				// At most six recent slots exist. Clicking index 2 invalidates slots 0 to 2, and
				// clicking index 9 invalidates slots 0 to 5.
				for (int iRecentTickIncrement = 0; iRecentTickIncrement <= (indexClicked > 5 ? 5 : indexClicked); iRecentTickIncrement++)
				{
					// just to make sure that tickmark contain index exits at all
					if (this.m_AllTickMarkDataList.Count > iRecentTickIncrement)
					{
						this.m_ribbonUI.InvalidateControl(((TickData)m_AllTickMarkDataList[iRecentTickIncrement]).ControlID);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Label retreval rediretion event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  lavel</returns>
		public virtual string GetLabel(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				return objRibbonData != null ? objRibbonData.Label : string.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Label retrve to help label retrieval in side event particularviwe in 
		/// recenttickMark control label it is not for retriev the label of recent tick
		/// element which does very in size and place( unpradictiably)
		/// </summary>
		/// <param name="rControl"></param>
		/// <returns>empty in case of recent tick cntrol, and label associated to other control.</returns>
		public virtual string GetRecentTickmarkLabel(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				return objRibbonData != null && objRibbonData.Image == null
					 ? objRibbonData.Label : string.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Visiblility retrieval event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  visibility</returns>
		public virtual bool GetVisible(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = GetRibbonData(rControl.Id);

				// An unknown control reports hidden, but an exception reports visible.
				return objRibbonData != null ? objRibbonData.Visible : false;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return true;
		}

		/// <summary>
		/// Rediretion even for visiblity for get it from COM library using extensiblity object
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  visibility from COM</returns>
		public virtual bool GetVisibleFromCOM(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				string documentName = this.GetDocumentName();

				if (this.ValidateRibbonObjectForCOMCommunication(documentName)
					 && this.CommunicateRibbonToOfficeList.ContainsKey(documentName))
				{
					// The communicator is keyed by document name and addressed with the original
					// ID, not the generated one.
					bool isVisible = this.CommunicateRibbonToOfficeList[documentName].GetVisible(this.GetOriginalID(rControl.Id));
					
					if (objRibbonData != null)
						objRibbonData.Visible = isVisible;

					return isVisible;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return true;
		}

		/// <summary>
		/// visibility r diretion enabile retrieval event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated enable</returns>
		public virtual bool GetEnabled(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				// An unknown control reports disabled, but an exception reports enabled.
				return objRibbonData != null ? objRibbonData.Enable : false;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				GaldalinTrace.WriteLine(rControl != null ? rControl.Id : string.Empty);
			}
			return true;
		}

		/// <summary>
		/// Enabled retriev  rediretion event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  enable stae from COM</returns>
		public virtual bool GetEnabledFromCOM(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				string documentName = this.GetDocumentName();

				if (this.ValidateRibbonObjectForCOMCommunication(documentName)
					 && this.CommunicateRibbonToOfficeList.ContainsKey(documentName))
				{
					bool isEnable = true;
					// If the communicator call fails, the control falls back to enabled, and that
					// value is still written into the cached data.
					try
					{
						isEnable = this.CommunicateRibbonToOfficeList[documentName]
							 .GetEnabled(this.GetOriginalID(rControl.Id));
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteLine(" Office communicator Not Availale!");
						GaldalinTrace.WriteException(ex);
					}
					if (objRibbonData != null)
					{
						objRibbonData.Enable = isEnable;
					}
					return isEnable;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				GaldalinTrace.WriteLine(rControl != null ? rControl.Id : string.Empty);
			}
			return true;
		}

		/// <summary>
		/// Screen trip properties retrieval event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  screen tip</returns>
		public virtual string GetScreenTip(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				return objRibbonData != null ? objRibbonData.ScreenTip : string.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// SuperTip retrieval event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  supertip</returns>
		public virtual string GetSuperTip(IRibbonControl rControl)
		{

			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);
				return objRibbonData != null ? objRibbonData.SuperTip : string.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return string.Empty;
		}


		/// <summary>
		/// KeyTip retrieval event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  key tip</returns>
		public virtual string GetKeyTip(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);
				return objRibbonData != null ? objRibbonData.KeyTip : string.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Tag  retrieval event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  tag</returns>
		public virtual object GetTag(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				return objRibbonData != null ? objRibbonData.Tag : null;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return null;
		}

		/// <summary>
		/// Pressed tag retrieval event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  svisibilit</returns>
		public virtual bool GetPressed(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				return objRibbonData != null ? objRibbonData.Status : false;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return false;
		}

		/// <summary>
		/// Pressed tag retrieval event for specifed element, from COMN instance
		/// exposed by extensiblity implemneter( client e.g. word document ribbon communicator)
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  pressed tag from Extensiblity object./word document</returns>
		public virtual bool GetPressedFromCOM(IRibbonControl rControl)
		{
			try
			{

				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				string documentName = this.GetDocumentName();

				if (this.ValidateRibbonObjectForCOMCommunication(documentName)
					 && this.CommunicateRibbonToOfficeList.ContainsKey(documentName))
				{
					return this.CommunicateRibbonToOfficeList[documentName].GetPressed(this.GetOriginalID(rControl.Id));
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return false;
		}

		/// <summary>
		/// Image tag retrieval event for specifed element
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  image resource specified in element</returns>
		public virtual IPictureDisp GetImage(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				return objRibbonData != null ? objRibbonData.Image : null;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return null;
		}

		/// <summary>
		/// Image tag retrieval event for specifed element from COM instfnce provide by word
		/// hooking implmentation
		/// </summary>
		/// <param name="rControl">raising event identifier</param>
		/// <returns>associated  image resource specified in element from Extensiblity</returns>
		public virtual IPictureDisp GetImageFromCOM(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);

				string documentName = this.GetDocumentName();

				if (this.ValidateRibbonObjectForCOMCommunication(documentName)
					 && this.CommunicateRibbonToOfficeList.ContainsKey(documentName))
				{
					IPictureDisp imagePictureDisp = this.CommunicateRibbonToOfficeList[documentName]
						 .GetImage(this.GetOriginalID(rControl.Id));
					if (objRibbonData != null)
					{
						objRibbonData.Image = imagePictureDisp;
					}
					return imagePictureDisp;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return null;
		}

		/// <summary>
		/// Combo list total count event, for specified comobox in current internet explorer version it 
		/// is get remjulted to client and allows data provider to provide settable data. thus usually combobox
		/// does not have this type of event.
		/// </summary>
		/// <param name="rControl">state record for combo item</param>
		/// <returns> total count of items</returns>
		public virtual int GetComboItemCount(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);
				if (objRibbonData != null && objRibbonData.ComboList != null)
				{
					return objRibbonData.ComboList.Count;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return 0;
		}

		/// <summary>
		/// Combo list total item label  retrieval, for specified comobox in current internet explorer version it 
		/// is get remjulted to client and allows data provider to provide settable data. thus usually combobox
		/// does not have this type of event. As it know which item index to send, it has altenavit with GetComboItemCount. 
		/// </summary>
		/// <param name="rControl">state record for combo item</param>
		/// <returns> label as string</returns>
		public virtual string GetComboItemLabel(IRibbonControl rControl, int index)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);
				if (objRibbonData != null && objRibbonData.ComboList != null && objRibbonData.ComboList.Count > index)
				{
					return objRibbonData.ComboList[index].Value;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Combo list total item id  retrieval, for specified comobox in current internet explorer version it 
		/// is get remjulted to client and allows data provider to provide settable data. thus usually combobox
		/// does not have this type of event. As it know which item index to send, it has altenavit with GetComboItemCount. 
		/// </summary>
		/// <param name="rControl">state record for combo item</param>
		/// <returns> id as string</returns>
		public virtual string GetComboItemID(IRibbonControl rControl, int index)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);
				if (objRibbonData != null && objRibbonData.ComboList != null && objRibbonData.ComboList.Count > index)
				{
					return objRibbonData.ComboList[index].ID;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// This fucnitio will be called by idividual combobox, usually from any of two types can be 
		/// seen while reading structure of ribbon xml element, where usually clclient dev can create
		/// different type of combo in one ribbon xml elment, only to be sorted out by library dev,
		/// who can speclify combo and dropdown on prefix of any string can be attached to a combobox, thus 
		/// client dev have to maintan proper naming convention for the combo/ and for every other element like container etc
		/// to mantain its privcay.
		/// </summary>
		/// <param name="rControl">state record to combo item</param>
		/// <returns> index of selected item as string</returns>
		public virtual string GetSelectedItemIndex(IRibbonControl rControl)
		{
			try
			{
				RibbonData objRibbonData = this.GetRibbonData(rControl.Id);
				// A control with no combo list throws here, and the catch returns an empty string.
				return objRibbonData == null ? string.Empty : objRibbonData.ComboList.SelectedIndex.ToString();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Number of items in the tick mark gallery
		/// </summary>
		/// <param name="rControl"></param>
		/// <returns></returns>
		public virtual int GetTickMarkItemCount(IRibbonControl rControl)
		{
			return this.m_AllTickMarkDataList.Count;
		}

		public virtual string GetTickMarkItemLabel(IRibbonControl rControl, int index)
		{
			try
			{
				// Items with an image show no label. Unlike the other item getters, the list is
				// indexed before the count check, so an out-of-range index throws.
				if (((TickData)m_AllTickMarkDataList[index]).Image == null)
				{
					return this.m_AllTickMarkDataList.Count > index ? ((TickData)m_AllTickMarkDataList[index]).Label : string.Empty;
				}
				else
				{
					return string.Empty;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				// Unlike the other callbacks, item getters rethrow after logging, so the error
				// reaches the host.
				throw;
			}

		}

		public virtual string GetTickMarkItemScreenTip(IRibbonControl rControl, int index)
		{
			try
			{
				return this.m_AllTickMarkDataList.Count > index ? ((TickData)m_AllTickMarkDataList[index]).ScreenTip : string.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public virtual string GetTickMarkItemSuperTip(IRibbonControl rControl, int index)
		{
			try
			{
				return this.m_AllTickMarkDataList.Count > index ? ((TickData)m_AllTickMarkDataList[index]).SuperTip : string.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public virtual string GetTickMarkItemID(IRibbonControl rControl, int index)
		{
			try
			{
				return this.m_AllTickMarkDataList.Count > index ? ((TickData)m_AllTickMarkDataList[index]).ControlID : string.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public virtual IPictureDisp GetTickMarkItemImage(IRibbonControl rControl, int index)
		{
			try
			{
				return this.m_AllTickMarkDataList.Count > index ? ((TickData)m_AllTickMarkDataList[index]).Image : null;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		#endregion Convince Routine

		#region Unused StaticMethod

		/// <summary>
		/// This function laods a static image from a build in resource file etc etc
		/// all image by default are embeded as resource file, and can be also omitted.
		/// </summary>
		/// <param name="ImageName"> Resourcename</param>
		/// <returns>IPictureDisp image associated</returns>
		public virtual IPictureDisp GetImageFromResource(string ImageName)
		{
			try
			{
				return null;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		#endregion Unused StaticMethod

		#region Logic for COM Dynamic Support

		/// <summary>
		/// Use execute command rediretion event
		/// </summary>
		/// <param name="ribbonControl">control on which event is fired</param>
		/// <param name="bCancel">for internal operation of confirming or cancelling the command.</param>
		public void ExecuteCommand(IRibbonControl ribbonControl, ref bool bCancel)
		{
			using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(ribbonControl != null ? ribbonControl.Id : "(null)"))
			{
				try
				{
					if (this.CommunicateRibbonToOfficeList != null)
					{
						bool isCancel = false;
						string documentName = GetDocumentName();
						if (this.CommunicateRibbonToOfficeList.ContainsKey(documentName))
						{
							// The communicator may cancel the built-in command. With no
							// communicator for this document the command is not cancelled, and
							// with no list at all bCancel is left as passed.
							this.CommunicateRibbonToOfficeList[documentName].ExecuteCommand(ribbonControl.Id, out isCancel);
							bCancel = isCancel;
						}
						else
							bCancel = false;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}

			}
		}

		/// <summary>
		/// Checks that a communicator is registered for the document, shows a message once otherwise
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public virtual bool ValidateRibbonObjectForCOMCommunication(string id)
		{
			try
			{
				if (!this.CommunicateRibbonToOfficeList.ContainsKey(id))
				{
					// Each document is recorded once, whether or not a message was shown. The
					// message appears only for a KC document. RemoveMessageCollection lets it show
					// again.
					if (!m_MessageForNoCOM.Contains(id))
					{
						if (m_IsKCDocument)
						{
							MessageBoxWithMoreInfo.Show(
						 this.GetResourceText("Msg_CustomizationNotAvailable1"),
						 this.GetResourceText("Msg_CustomizationNotAvailable2"));
						}
						m_MessageForNoCOM.Add(id);
					}
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				return false;
			}
		}

		/// <summary>
		/// Checks that a communicator is registered for the document at startup, shows a message once otherwise
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public virtual bool ValidateRibbonObjectForCOMCommunicationFromStartup(string id)
		{
			try
			{
				if (!this.CommunicateRibbonToOfficeList.ContainsKey(id))
				{
					// The startup check shows its message regardless of document type, and its
					// record is kept apart from the one above.
					if (!m_MessageForNoCOMOnStartUp.Contains(id))
					{
						MessageBoxWithMoreInfo.Show(
							 this.GetResourceText("Msg_CustomizationNotAvailable1"),
							 this.GetResourceText("Msg_CustomizationNotAvailable2"));
						m_MessageForNoCOMOnStartUp.Add(id);
					}
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				return false;
			}
		}

		/// <summary>
		/// Forgets that a message was already shown for the document
		/// </summary>
		/// <param name="id"></param>
		public virtual void RemoveMessageCollection(string id)
		{
			try
			{
				if (m_MessageForNoCOMOnStartUp.Contains(id))
				{
					m_MessageForNoCOMOnStartUp.Remove(id);
				}

				if (m_MessageForNoCOM.Contains(id))
				{
					m_MessageForNoCOM.Remove(id);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Resource text lookup
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public virtual string GetResourceText(string id)
		{
			return string.Empty;
		}

		#endregion Logic for COM Dynamic Support
		
		#region Logic for Engagement Support

		/// <summary>
		/// Engagement registry key
		/// </summary>
		public virtual RegistryKey EngagementKey
		{
			get
			{
				// The key is opened once and cached. If it is missing, every access tries the
				// registry again. The Wow6432Node path covers a 32-bit installation seen from a
				// 64-bit process.
				if (this.m_EngagementKey == null)
				{
					RegistryKey objRegistryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE");
					if (objRegistryKey != null)
					{
						this.m_EngagementKey = objRegistryKey.OpenSubKey("SelvaRenENGAGEMENT30");
						if (this.m_EngagementKey == null)
						{
							this.m_EngagementKey = objRegistryKey.OpenSubKey(@"Wow6432Node\SelvaRenENGAGEMENT30");
						}
					}
				}
				return m_EngagementKey;
			}
		}

		/// <summary>
		/// Locale value of the engagement key's WM subkey. Empty when there is no engagement key,
		/// no WM subkey or no Locale value.
		/// </summary>
		/// <returns></returns>
		protected string GetWmLocale()
		{
			RegistryKey engagementKey = EngagementKey;
			if (engagementKey != null)
			{
				RegistryKey wmKey = engagementKey.OpenSubKey("WM");
				if (wmKey != null)
				{
					return wmKey.GetValue("Locale", string.Empty).ToString();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Checks the brand of the engagement installation
		/// </summary>
		/// <param name="pEngagementKey"></param>
		/// <returns></returns>
		public virtual bool IsCorpSystem(RegistryKey pEngagementKey)
		{
			try
			{
				// Only BrandID "1", after trimming, counts. A missing value reads as empty and
				// gives false.
				if (pEngagementKey != null && pEngagementKey.GetValue("BrandID", string.Empty).ToString().Trim()
					 .ToString() == "1")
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

		/// <summary>
		/// Runs the method, macro or communicator method configured for the ribbon element
		/// </summary>
		/// <param name="ribbonData"></param>
		/// <param name="ribbonControl"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		protected bool ExecuteMethod(RibbonData ribbonData, IRibbonControl ribbonControl, params object[] parameters)
		{
			using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(ribbonData != null ? ribbonData.MethodName : "(null)"))
			{
				try
				{
					// An empty method name runs nothing and returns false. Any other name returns
					// true, even when nothing was found to run.
					if (ribbonData.MethodName.Trim() != string.Empty)
					{
						GaldalinExecutorParameter objExecutorParameter = new GaldalinExecutorParameter(ribbonData, ribbonControl, this);
						for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
						{
							objExecutorParameter.Add(parameters[parameterIndex]);
						}
						//[Start Auto Run] Start Auto Run marcros , enclosend in { }
						if (ribbonData.MethodName.StartsWith("{") && ribbonData.MethodName.EndsWith("}"))
						{
							string strMethodName = ribbonData.MethodName.Replace("{", "");
							strMethodName = strMethodName.Replace("}", "");
							objExecutorParameter.MacroName = strMethodName;
							this.ExecuteMacro(objExecutorParameter);
						}
						else if (ribbonData.MethodName.StartsWith("[") && ribbonData.MethodName.EndsWith("]"))//to run COMMUNICATOR maro use []
						{
							string strMethodName = ribbonData.MethodName.Replace("[", string.Empty);
							strMethodName = strMethodName.Replace("]", string.Empty);
							// For the communicator, only the first two extra parameters are
							// passed, as text. Combo data, for example, is sent through ToString.
							string strID = parameters.Length != 0 ? parameters[0].ToString() : string.Empty;
							string strParameter = parameters.Length > 1 ? parameters[1].ToString() : string.Empty;
							string documentName = GetDocumentName();
							if (this.CommunicateRibbonToOfficeList != null && this.CommunicateRibbonToOfficeList.ContainsKey(documentName))
							{
								this.CommunicateRibbonToOfficeList[documentName].ExecuteMethod(strMethodName, GetOriginalID(ribbonControl.Id), strID, strParameter);
							}
							else
							{
								GaldalinTrace.WriteLine(1, "**** Document is not registered with Galdalin.Ribbon.Common.RibbonManager: " + documentName);
								GaldalinTrace.WriteLine(1, "**** NOTE:  Probably the document-level VSTO assembly did not load successfully.");
							}
						}
						else if (this.GetType().GetMethod(ribbonData.MethodName) != null)
						{
							object[] arguments = { objExecutorParameter };
							//execute method
							GetType().InvokeMember(ribbonData.MethodName, BindingFlags.InvokeMethod, null, this, arguments);
						}
						else
						{
							GaldalinTrace.WriteLine(1, "**** Method not found through reflection: " + ribbonData.MethodName);
						}
						return true;
					}
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}

				return false;
			}
		}

		/// <summary>
		/// this function safly clean,all xml nodes without acessing or chn=anging realted element in 
		/// ribbon xml hierarchy.
		/// </summary>
		/// <param name="nodeData">xml node whose all child to be removed safly</param>
		protected void ClearChildNode(XmlNode nodeData)
		{
			try
			{
				// ChildNodes is live, so removing from the end keeps the remaining indexes valid.
				for (int iCounterOfChild = nodeData.ChildNodes.Count - 1; iCounterOfChild >= 0; iCounterOfChild--)
				{
					nodeData.RemoveChild(nodeData.ChildNodes[iCounterOfChild]);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Gets RibbonData by searching /searching ribbon element recursively in 
		/// complete ribbon data tree structure 
		/// </summary>
		/// <param name="id">id to search in tree structure.</param>
		/// <returns> wish found will return</returns>
		protected RibbonData GetRibbonData(string id)
		{
			try
			{
				// Recent tick slots are looked up in the tickmark list, so the cache and the tree
				// walk never see them.
				if (id.Trim().ToUpper().StartsWith("TICK_"))
				{
					return this.m_AllTickMarkDataList[id];
				}
				if (this.m_CachedData != null && this.m_CachedData.ControlID.Trim().ToUpper() == id.Trim().ToUpper())
				{
					return this.m_CachedData;
				}
				// A plain original ID such as "Grp1" is turned into its generated form through the
				// map. An ID that starts or ends with "AX" is taken as already generated. A
				// "TICK_" ID never reaches this point.
				if (!id.StartsWith(sIDIDENTIFIER) && !id.EndsWith(sIDIDENTIFIER) && m_MapIDs.ContainsKey(id.ToUpper().Trim()))
				{
					id = m_MapIDs[id.Trim().ToUpper()];
				}
				// This walks the tree one level per underscore token, and each level matches the
				// joined prefix. For "AXMainAX_AXGrpAX" it looks for "AXMainAX" in the top list,
				// then for "AXMainAX_AXGrpAX" among that node's children. An original ID with an
				// underscore splits into more tokens than there are levels, so it is not found.
				string[] IDtokens = id.Split(sCONCATENATECHAR.ToCharArray());
				RibbonDataList rListLast = this.m_RibbonDataList;
				string concatenedIDofGroup = string.Empty;
				for (int iIDTokenIncrement = 0; iIDTokenIncrement < IDtokens.Length; iIDTokenIncrement++)
				{
					if (concatenedIDofGroup.Trim() == string.Empty)
					{
						concatenedIDofGroup = IDtokens[iIDTokenIncrement];
					}
					else
					{
						concatenedIDofGroup = concatenedIDofGroup + sCONCATENATECHAR + IDtokens[iIDTokenIncrement];
					}
					foreach (RibbonData eachRibbonData in rListLast)
					{
						if (eachRibbonData.ControlID.Trim().ToUpper() == concatenedIDofGroup.Trim().ToUpper())
						{
							// The cache is also set on the intermediate matches. It is only reused
							// when a later lookup asks for exactly the same control ID.
							this.m_CachedData = eachRibbonData;
							if (iIDTokenIncrement == IDtokens.Length - 1)
							{
								return eachRibbonData;
							}
							else
							{
								rListLast = eachRibbonData.ChildList;
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				GaldalinTrace.WriteLine("id='" + id + "'");
			}
			return null;
		}

		#region Handling of Auto Run
		//These functions are used for auto runs
		
		public override void ShowTickMarkWindow(GaldalinExecutorParameter parameter)
		{
			try
			{		
				parameter.MacroName = this.m_MacroForShowTickmarkWindow;
				base.ShowTickMarkWindow(parameter);
				// The macro may change the tick list or order, so it is re-read and redrawn
				// afterwards.
				this.RefreshTickMark();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}
		public override void InsertTickMark(GaldalinExecutorParameter parameterData)
		{
			try
			{
				parameterData.MacroName = this.m_MacroForInsertTickMark;
				base.InsertTickMark(parameterData);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		#endregion

		#endregion Logic for Engagement Support
	}
}
