/*
 * Describes ribbon controls as RibbonData objects: ID, type, label, image, method name, enabled
 * and visible flags, tips, a tag, an XML node and a parent ID, plus combo and child lists that
 * every constructor creates empty. Clone copies through the virtual CreateNewObject factory, so
 * TickData, a tickmark entry whose ControlID encodes its parent ID and position, clones to its own
 * type. RibbonDataList is a List of these with a protected, case-insensitive ID lookup that caches
 * its last hit for subclasses such as TickMarkList.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using Microsoft.Office.Core;
using stdole;

using System.Drawing;
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Ribbon.Common
{
    #region RibbonData, TickData classes
    public class RibbonData
	{
		/// <summary>
		/// Leaves strings empty, Enable and Visible false, and Image, Tag and Node null;
		/// CreateNewObject uses this form for Clone.
		/// </summary>
		public RibbonData()
		{
			m_ComboList = new ComboDataList();
			m_ChildList = new RibbonDataList();
		}

		/// <summary>
		/// This overload and the next two keep Enable and Visible false; only the ten-argument
		/// overload sets them from arguments.
		/// </summary>
		public RibbonData(string controlID, string type)
		{
			try
			{
				m_ControlID = controlID;
				m_Type = type;

				m_ComboList = new ComboDataList();
				m_ChildList = new RibbonDataList();
			}
			catch (Exception exp)
			{
				GaldalinTrace.WriteException(exp);
			}
		}

		public RibbonData(string controlID, string type, string label)
		{
			try
			{
				m_ControlID = controlID;
				m_Type = type;
				m_Label = label;


				m_ComboList = new ComboDataList();
				m_ChildList = new RibbonDataList();
			}
			catch (Exception exp)
			{
				GaldalinTrace.WriteException(exp);
			}
		}

		public RibbonData(string controlID, string type, string label, string methodName)
		{
			try
			{
				m_ControlID = controlID;
				m_Type = type;
				m_Label = label;
				m_MethodName = methodName;

				m_ComboList = new ComboDataList();
				m_ChildList = new RibbonDataList();
			}
			catch (Exception exp)
			{
				GaldalinTrace.WriteException(exp);
			}
		}

		/// <summary>
		/// Sets the descriptive fields in one call; SuperTip, Node, Status, ParentControlID and
		/// IsDynamicEnabled keep their defaults.
		/// </summary>
		public RibbonData(string controlID, bool enable, bool visible, string label, 
						  IPictureDisp image, string screenTip, string keyTip, object tag, string type, string methodName)
		{
			try
			{
				m_ControlID = controlID;
				m_Enable = enable;
				m_Visible = visible;
				m_Label = label;
				m_Image = image;
				m_ScreenTip = screenTip;
				m_KeyTip = keyTip;
				m_Tag = tag;
				m_Type = type;
				m_MethodName = methodName;

				m_ComboList = new ComboDataList();
				m_ChildList = new RibbonDataList();
			}
			catch (Exception exp)
			{
				GaldalinTrace.WriteException(exp);
			}
		}

		/// <summary>
		/// Control ID
		/// </summary>
		protected string m_ControlID = string.Empty;
		/// <summary>
		/// Label 
		/// </summary>
		protected string m_Label = string.Empty;
		/// <summary>
		/// Image
		/// </summary>
		protected IPictureDisp m_Image;
		/// <summary>
		/// MethodName
		/// </summary>
		protected string m_MethodName = string.Empty;
		/// <summary>
		/// Enable
		/// </summary>
		protected bool m_Enable;
		/// <summary>
		/// Visible
		/// </summary>
		protected bool m_Visible;

		protected bool m_IsDynamicEnabled;
		
		/// <summary>
		/// ScreenTip
		/// </summary>
		protected string m_ScreenTip = string.Empty;
		/// <summary>
		/// KeyTip
		/// </summary>
		protected string m_KeyTip = string.Empty;
		/// <summary>
		/// SuperTip
		/// </summary>
		protected string m_SuperTip = string.Empty;
		/// <summary>
		/// Tag
		/// </summary>
		protected object m_Tag;
		/// <summary>
		/// Type
		/// </summary>
		protected string m_Type = string.Empty;
		/// <summary>
		/// Node
		/// </summary>
		protected XmlElement m_Node;
		/// <summary>
		/// Status
		/// </summary>
		protected bool m_Status;
		/// <summary>
		/// Parent Control ID
		/// </summary>
        protected string m_ParentControlID = string.Empty;
        /// <summary>
        /// Total Combo List
        /// </summary>
        protected ComboDataList m_ComboList;
        /// <summary>
        /// Total Child List
        /// </summary>
        protected RibbonDataList m_ChildList;

        #region Public Properties
        /// <summary>
        /// IsDynamicEnabled
        /// </summary>
        public bool IsDynamicEnabled
        {
            get { return m_IsDynamicEnabled; }
            set { m_IsDynamicEnabled = value; }
        }

        /// <summary>
        /// ControlID
        /// </summary>
        public string ControlID
        {
            get { return m_ControlID; }
            set { m_ControlID = value; }
        }

        /// <summary>
        /// Label
        /// </summary>
        public string Label
        {
            get { return m_Label; }
            set { m_Label = value; }
        }

        /// <summary>
        /// Image
        /// </summary>
        public IPictureDisp Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        /// <summary>
        /// MethodName
        /// </summary>
        public string MethodName
        {
            get { return m_MethodName; }
            set { m_MethodName = value; }
        }

        /// <summary>
        /// Enable
        /// </summary>
        public bool Enable
        {
            get { return m_Enable; }
            set { m_Enable = value; }
        }

        /// <summary>
        /// Visible
        /// </summary>
        public bool Visible
        {
            get { return m_Visible;}
            set {m_Visible = value;}
        }

        /// <summary>
        /// ScreenTip
        /// </summary>
        public string ScreenTip
        {
            get { return m_ScreenTip; }
            set { m_ScreenTip = value; }
        }

        /// <summary>
        /// KeyTip
        /// </summary>
        public string KeyTip
        {
            get { return m_KeyTip; }
            set { m_KeyTip = value; }
        }

        /// <summary>
        /// SuperTip
        /// </summary>
        public string SuperTip
        {
            get { return m_SuperTip; }
            set { m_SuperTip = value; }
        }

        /// <summary>
        /// Tag
        /// </summary>
        public object Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        /// <summary>
        /// Type
        /// </summary>
        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Node
        /// </summary>
        public XmlElement Node
        {
            get { return m_Node; }
            set { m_Node = value; }
        }

        /// <summary>
        /// Parent Control ID
        /// </summary>
        public string ParentControlID
        {
            get { return m_ParentControlID; }
            set { m_ParentControlID = value; }
        }

        /// <summary>
        /// Status
        /// </summary>
        public bool Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// ComboList
        /// </summary>
        public ComboDataList ComboList
        {
            get { return m_ComboList; }
            set { m_ComboList = value; }
        }

        /// <summary>
        /// ChildList
        /// </summary>
        public RibbonDataList ChildList
        {
            get { return m_ChildList; }
            set { m_ChildList = value; }
        }
        #endregion


		/// <summary>
		/// Copies fields into an instance from CreateNewObject, so a subclass gets its own type
		/// back. ControlID is not copied, and ComboList and ChildList start empty. Image and Tag
		/// are shared references. Node is deep-cloned when set; a null Node stays null in the
		/// copy.
		/// </summary>
		public virtual RibbonData Clone()
		{
			try
			{
                // A TickData clone gets the base fields copied here, but its CheckFlag and
                // ShowIndex start at false and 0.
                RibbonData objRibbon = this.CreateNewObject();
				objRibbon.Enable = m_Enable;
				objRibbon.Visible = m_Visible;
				objRibbon.Label = m_Label;
				objRibbon.Image = m_Image;
				objRibbon.ScreenTip = m_ScreenTip;
				objRibbon.KeyTip = m_KeyTip;
				objRibbon.SuperTip = m_SuperTip;
				objRibbon.Tag = m_Tag;
				objRibbon.Type = m_Type;
				objRibbon.Node = (m_Node == null ? null : (m_Node.Clone() as XmlElement));
				objRibbon.ParentControlID = m_ParentControlID;
				objRibbon.MethodName = m_MethodName;

				return objRibbon;
			}
			catch (Exception exp)
			{
				// A failure anywhere in the copy is logged, and the caller gets null rather than a
				// partly copied object.
				GaldalinTrace.WriteException(exp);
				return null;
			}
		}

        /// <summary>
        /// Subclasses override this to return their own type; Clone calls it first, then fills in
        /// the fields.
        /// </summary>
        public virtual RibbonData CreateNewObject()
        {
            return new RibbonData();
        }
	}

    /// <summary>
    /// A tickmark entry: Label is the name, ScreenTip the description, and ControlID has the form
    /// Tick_&lt;parent&gt;_&lt;position&gt;, set by SetTickID and read back by GetIndex.
    /// </summary>
    public class TickData : RibbonData
	{
        public TickData()
		{ }
		
		/// <summary>
		/// Passing an empty ID and type leaves ControlID empty until SetTickID runs; GetIndex
		/// returns 0 in that state.
		/// </summary>
		public TickData(string tickMarkName, string tickMarkDescription, string imageFileName, string parentID) : base(string.Empty, string.Empty)
		{
            try
            {
                this.Label = tickMarkName;
                this.ScreenTip = tickMarkDescription;
                this.Image = RibbonImageConvertor.ConvertImage(imageFileName);
                this.ParentControlID = parentID;
                // Unlike the base constructors, a tickmark starts enabled and visible.
                this.Enable = true;
                this.Visible = true;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

		}

        /// <summary>
        /// Set by TickMarkList.ReadFromDB when a database row matches this entry; entries still
        /// false after the read are removed.
        /// </summary>
        private bool m_CheckFlag = false;
        public bool CheckFlag
        {
            get { return m_CheckFlag; }
            set { m_CheckFlag = value; }
        }

        /// <summary>
        /// Sort key used when the table has a ShowIndex column: an existing entry gets its list
        /// position, a new one gets the stored value or 1000.
        /// </summary>
        private int m_ShowIndex = 0;
        public int ShowIndex
        {
            get { return m_ShowIndex; }
            set { m_ShowIndex = value; }
        }

        public void SetTickID(int index)
        {
            try
            {
                // Example: ParentControlID "Box" and index 3 give "Tick_Box_3"; a parent ID
                // containing underscores still works because GetIndex reads only the last segment.
                this.ControlID = "Tick_" + this.ParentControlID + "_" + index.ToString();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        public int GetIndex()
        {
            try
            {
                string[] controlIDs = this.ControlID.Split('_');
                
                // Parses the last underscore-separated segment, so "Tick_A_B_7" gives 7; a
                // non-numeric or empty last segment throws, is logged, and gives 0.
                return int.Parse(controlIDs[controlIDs.Length - 1]);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return 0;
            
        }

        public override RibbonData CreateNewObject()
        {
            return new TickData();
        }
    }
    #endregion


    /// <summary>
    /// Base list for ribbon entries; the string indexer is protected, so only subclasses such as
    /// TickMarkList expose lookup by ID.
    /// </summary>
    public class RibbonDataList : List<RibbonData>
    {
        /// <summary>
        /// Last entry found by the string indexer; it is reused only while it is still in the list
        /// and its ID matches.
        /// </summary>
        private RibbonData m_CachRibbonData = null;

        public RibbonDataList()
        { }

        protected RibbonData this[string rControlID]
        {
            get
            {
                try
                {
                    // Clearing on an empty list releases the cached reference; the Contains check
                    // below covers entries removed from a non-empty list.
                    if (this.Count == 0)
                    {
                        this.m_CachRibbonData = null;
                    }

                    // Contains is itself a linear scan, so a cache hit saves only the string
                    // comparisons of the loop.
                    if (this.m_CachRibbonData != null && this.Contains(this.m_CachRibbonData))
                    {
                        if (this.m_CachRibbonData.ControlID.Trim().ToUpper() == rControlID.Trim().ToUpper())
                        {
                            return this.m_CachRibbonData;
                        }
                    }

                    foreach (RibbonData objRibbon in this)
                    {
                        // IDs are compared trimmed and upper-cased, so " tick_a_1" finds
                        // "TICK_A_1"; the first match is cached and returned, and no match gives
                        // null without touching the cache.
                        if (objRibbon.ControlID.Trim().ToUpper() == rControlID.ToUpper().Trim())
                        {
                            this.m_CachRibbonData = objRibbon;
                            return objRibbon;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A null key or an entry with a null ControlID throws inside the try; the
                    // exception is logged and null is returned.
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }
        
    }
}
