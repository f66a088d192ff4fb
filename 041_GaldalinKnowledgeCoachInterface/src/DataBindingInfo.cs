/*
 * Holds a workpaper's binding type, binding key and major container list, and round-trips them
 * through attributes of a wpbindinginfo XML element. The UI subclass extends each step by calling
 * the base first and then adding its own attributes or fields. Clone gets its new object from the
 * virtual CreateObject, so the base copy already has the subclass's type and the subclass only
 * fills in its extra fields.
 */
using System;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable()]
    public class DataBindingInfo : IDataBindingInfo
    {
        /// <summary>
        /// Strings start empty rather than null, so Serialize writes empty attributes for a fresh
        /// object; the type starts at 0.
        /// </summary>
        public DataBindingInfo()
        {
            this.DataBindingKey=string.Empty;
            this.MajorContainerList = string.Empty;
        }

        #region IDataBindingInfo Members

        public int DataBindingTypeID
        {
            get;
            set;
        }
        public string DataBindingKey
        {
            get;
            set;
        }
        public string MajorContainerList
        {
            get;
            set;
        }
        /// <summary>
        /// The element is built with a scratch document and never attached to it; only its OuterXml
        /// text is returned, e.g. &lt;wpbindinginfo dbndtype="0" dbndkey="" majorcontainerlist=""
        /// /&gt;.
        /// </summary>
        public string Serialize()
        {
            XmlDocument doc = new XmlDocument();
            return Serialize(doc).OuterXml;
        }
        /// <summary>
        /// Reads the attributes of the document's root element whatever its name; malformed XML
        /// throws from LoadXml, outside any catch.
        /// </summary>
        public void Deserialize(string xmlString)
        {
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xmlString);
			this.Deserialize(doc.DocumentElement);
        }

		public virtual XmlNode Serialize(XmlDocument xDoc)
		{
			try
			{
				XmlElement wpBindingInfoElement = xDoc.CreateElement("wpbindinginfo");
                wpBindingInfoElement.SetAttribute("dbndtype", this.DataBindingTypeID.ToString());
                wpBindingInfoElement.SetAttribute("dbndkey", this.DataBindingKey);
                wpBindingInfoElement.SetAttribute("majorcontainerlist", this.MajorContainerList);
				return wpBindingInfoElement;
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
			}
			return null;
		}
		public virtual void Deserialize(XmlElement xElement)
        {           
            try
            {
                // The current type is passed as the fallback value for a missing or non-numeric
                // dbndtype; missing string attributes read as empty strings.
                this.DataBindingTypeID = CommonFunctions.GetIntSafely(xElement.GetAttribute("dbndtype"), this.DataBindingTypeID);
                this.DataBindingKey = xElement.GetAttribute("dbndkey");
                this.MajorContainerList = xElement.GetAttribute("majorcontainerlist");
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

		public virtual IDataBindingInfo Clone()
		{
			try
			{
				IDataBindingInfo clonedObject = this.CreateObject();
				clonedObject.DataBindingTypeID = this.DataBindingTypeID;
				clonedObject.DataBindingKey = this.DataBindingKey;
				clonedObject.MajorContainerList=this.MajorContainerList;
				return clonedObject;
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
			}
			return null;
		}

		/// <summary>
		/// Virtual so a subclass gets a clone of its own type; here DataBindingInfoForUI overrides
		/// it to return its own class.
		/// </summary>
		protected virtual IDataBindingInfo CreateObject()
		{
			return new DataBindingInfo();
		}
		#endregion
	}

    public class DataBindingInfoForUI : DataBindingInfo
    {
        public DataBindingInfoForUI()
            : base()
        {
            this.DataBindingName = string.Empty;
            this.IsBindingUsed = false;
            this.IsCustomized = false;
            this.WorkpaperName = string.Empty;
        }

        public string DataBindingName
        {
            get;
            set;
        }
        public bool IsBindingUsed
        {
            get;
            set;
        }
        public bool IsCustomized
        {
            get;
            set;
        }
        public string WorkpaperName
        {
            get;
            set;
        }
		#region IDataBindingInfo Members

		public override XmlNode Serialize(XmlDocument xDoc)
		{
			try
			{
				XmlElement wpBindingInfoElement = base.Serialize(xDoc) as XmlElement;
				wpBindingInfoElement.SetAttribute("dbndname", this.DataBindingName);
				// Booleans are written as "True" or "False" and read back with false as the
				// fallback, so a missing or unreadable dbndused or dbndctmz becomes false.
				wpBindingInfoElement.SetAttribute("dbndused", this.IsBindingUsed.ToString());
				wpBindingInfoElement.SetAttribute("dbndctmz", this.IsCustomized.ToString());
				wpBindingInfoElement.SetAttribute("wpname", this.WorkpaperName);
				return wpBindingInfoElement;
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
			}
			return null;
		}
		public override void Deserialize(XmlElement xElement)
		{   
			try
			{
                base.Deserialize(xElement);
				this.DataBindingName = xElement.GetAttribute("dbndname");
                this.IsBindingUsed = CommonFunctions.GetBoolSafely(xElement.GetAttribute("dbndused"), false);
                this.IsCustomized = CommonFunctions.GetBoolSafely(xElement.GetAttribute("dbndctmz"), false);
				this.WorkpaperName = xElement.GetAttribute("wpname");
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
			}
		}
		public override IDataBindingInfo Clone()
		{
			try
			{
				// The cast succeeds because CreateObject is overridden below, so base.Clone builds
				// a DataBindingInfoForUI with the base fields already copied.
				DataBindingInfoForUI clonedObject = base.Clone() as DataBindingInfoForUI;
				clonedObject.DataBindingName = this.DataBindingName;
				clonedObject.IsBindingUsed = this.IsBindingUsed;
				clonedObject.IsCustomized = this.IsCustomized;
				clonedObject.WorkpaperName = this.WorkpaperName;
				return clonedObject;
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
			}
			// Reached only after a failure above; this copy carries the base fields but leaves the
			// UI fields at their constructor defaults.
			return base.Clone();
		}

		protected override IDataBindingInfo CreateObject()
		{
			return new DataBindingInfoForUI();
		}
		#endregion
    }
}
