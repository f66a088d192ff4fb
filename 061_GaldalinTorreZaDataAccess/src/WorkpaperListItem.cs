/*
 * Keeps one list entry's value, mnemonic value and default flag in private fields and mirrors each
 * change onto the attributes of its "listItem" XML element. An entry is either built fresh, with a
 * new element made in the given document, or loaded from an existing node by ReadFromXML; after
 * that, the property setters keep fields and XML in step.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
	public class WorkpaperListItem : WorkpaperBaseObject
	{
		private string m_strValue = string.Empty;
		private string m_strValueWithMnemonic = string.Empty;
		private bool m_bDefault;
		/// <summary>
		/// The setter writes to an existing "value" attribute, so the node must already carry one;
		/// both constructors make sure it does.
		/// </summary>
		public string Value
		{
			get {return m_strValue;}
			set
			{
				m_strValue = value;
				this.XmlNodeData.Attributes.GetNamedItem("value").Value = value;
			}
		}
		public string ValueWithMnemonic
		{
			get {return m_strValueWithMnemonic;}
			set 
			{
				m_strValueWithMnemonic = value;
				this.XmlNodeData.Attributes.GetNamedItem("valueWithMnemonic").Value = value;
			}
		}
		public bool Default
		{
			get {return m_bDefault;}
			set
			{
				m_bDefault = value;
				// A missing "default" attribute is created only when the flag becomes true;
				// setting false on a node without it writes nothing, which ReadFromXML also reads
				// as false.
				if (this.XmlNodeData.Attributes.GetNamedItem("default") != null)
					this.XmlNodeData.Attributes.GetNamedItem("default").Value = value?"true":"false";
				else if (m_bDefault)
				{
					XmlAttribute attribute = this.XmlNodeData.OwnerDocument.CreateAttribute("default");
					attribute.Value = value?"true":"false";
					this.XmlNodeData.Attributes.Append(attribute);
				}
			}
		}
		//list
		public WorkpaperList List
		{
			get {return this.Parent as WorkpaperList;}
			set {Parent = value;}
		}

		//constructors
		public WorkpaperListItem(XmlDocument xmlDoc, string strValue, string strValueWithMnemonic, bool bDefault, WorkpaperBaseObject objParent) : base(objParent)
		{
			m_strValue = strValue;
			m_strValueWithMnemonic = strValueWithMnemonic;
			m_bDefault = bDefault;
			XmlElement xmlEl = xmlDoc.CreateElement("listItem");
			xmlEl.SetAttribute("value", strValue);
			xmlEl.SetAttribute("valueWithMnemonic", strValueWithMnemonic);
			// The attribute is written only for true, as bool.ToString() gives "True"; the
			// case-insensitive compare in ReadFromXML accepts that spelling.
			if (bDefault)
				xmlEl.SetAttribute("default", bDefault.ToString());
			XmlNodeData = xmlEl;
		}
		public WorkpaperListItem(ref XmlNode nodeListItem, WorkpaperBaseObject objParent) : base(ref nodeListItem, objParent)
		{
			ReadFromXML();
		}

		protected override void ReadFromXML()
		{
			try
			{
				m_strValue = XmlNodeData.Attributes.GetNamedItem("value").Value;
				m_strValueWithMnemonic = XmlNodeData.Attributes.GetNamedItem("valueWithMnemonic").Value;
				// Without a "default" attribute, m_bDefault keeps its initial false.
				if (XmlNodeData.Attributes.GetNamedItem("default") != null)
					m_bDefault = string.Compare(XmlNodeData.Attributes.GetNamedItem("default").Value, "true", true) == 0;
			}
			catch(Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
	}
}
