/*
 * Builds a read-only description of a cell type from the attributes of an XML node, and pairs such
 * a description with per-choice settings. TaxonomyCellType reads every setting once in its XML
 * constructor and exposes them only through getters. TaxonomyCellChoice is a mutable holder that
 * callers fill through setters: a cell type, a default flag and a word style string.
 */
using System;
using System.Xml;
using System.Xml.XPath;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

namespace Galdalin.TorreZa.DataAccess
{
    #region Taxonomy Classes

	public class TaxonomyCellType
	{
		CellContainList m_ContainList;
		bool m_bEnabled;
		bool m_bBuilderToggleEnabled;
		bool m_bTab;
		bool m_bBuilderOverrideResetBehavior;
		ValueRetention m_retainValue;
		bool m_bBuilderOverrideRetainValue;
		bool m_bUserRetainValueOnPaste;
		bool m_bRetainWPRefWhenTagged;
		bool m_bAllowInsertWPRef;
		bool m_bAllowInsertTickmarks;

		public CellType Type
		{
			get { return m_typeCell; }
		}

		public string DefaultWordStyle
		{
			get { return m_strDefaultWordStyle; }
		}

		public CellContainList ContainList
		{
			get { return m_ContainList; }
		}

		public bool Enabled
		{
			get { return m_bEnabled; }
		}

		public bool BuilderToggleEnabled
		{
			get { return m_bBuilderToggleEnabled; }
		}

		public bool CanTab
		{
			get { return m_bTab; }
		}

		public ResetBehavior BehaviorOnReset
		{
			get { return m_resetBehavior; }
		}

		public bool IsBuilderOverrideBehaviorOnReset
		{
			get { return m_bBuilderOverrideResetBehavior; }
		}

		public ValueRetention RetainValue
		{
			get { return m_retainValue; }
		}

		public bool IsBuilderOverrideRetainValue
		{
			get { return m_bBuilderOverrideRetainValue; }
		}

		public bool IsUserRetainValueOnPaste
		{
			get { return m_bUserRetainValueOnPaste; }
		}

		public bool IsRetainWPRefWhenTagged
		{
			get { return m_bRetainWPRefWhenTagged; }
		}

		public bool IsAllowInsertWPRef
		{
			get { return m_bAllowInsertWPRef; }
		}

		public bool IsAllowInsertTickmarks
		{
			get { return m_bAllowInsertTickmarks; }
		}

		/// <summary>
		/// These initializers run before either constructor body. With the parameterless
		/// constructor they stay as given, while the other fields keep their type defaults (false
		/// for the flags, the zero value for the enums).
		/// </summary>
		CellType m_typeCell = CellType.Undefined;
		string m_strDefaultWordStyle = string.Empty;
		ResetBehavior m_resetBehavior = ResetBehavior.unanswered;

		public TaxonomyCellType() { }

		/// <summary>
		/// Every attribute read here is required: GetNamedItem returns null for a missing
		/// attribute, so reading .Value then throws. A null node or a node without attributes fails
		/// the same way.
		/// </summary>
		public TaxonomyCellType(XmlNode xmlNodeObject)
		{
			try
			{
				string strValue = xmlNodeObject.Attributes.GetNamedItem("cellType").Value;
				// cellType and list are parsed ignoring case, but resetBehavior and retainValue
				// below are parsed case-sensitively. So a lowercase spelling of a member name is
				// accepted here but rejected there.
				m_typeCell = (CellType) Enum.Parse(typeof(CellType), strValue, true);
				m_strDefaultWordStyle = xmlNodeObject.Attributes.GetNamedItem("defaultWordStyle").Value;

				strValue = xmlNodeObject.Attributes.GetNamedItem("list").Value;
				m_ContainList = (CellContainList) Enum.Parse(typeof(CellContainList), strValue, true);
				// Boolean.Parse accepts only "true" or "false" in any case, ignoring surrounding
				// whitespace; values such as "1" or "yes" throw FormatException.
				m_bEnabled = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("enabled").Value);
				m_bBuilderToggleEnabled = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("builderToggleEnabled").Value);
				m_bTab = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("tab").Value);
				strValue = xmlNodeObject.Attributes.GetNamedItem("resetBehavior").Value;
				m_resetBehavior = (ResetBehavior)Enum.Parse(typeof(ResetBehavior), strValue);
				m_bBuilderOverrideResetBehavior = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("builderOverrideResetBehavior").Value);
				strValue = xmlNodeObject.Attributes.GetNamedItem("retainValue").Value;
                m_retainValue = (ValueRetention)Enum.Parse(typeof(ValueRetention), strValue);
				m_bBuilderOverrideRetainValue = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("builderOverrideRetainValue").Value);
				// The attribute name carries a "Binder" suffix that the IsUserRetainValueOnPaste
				// property name lacks.
				m_bUserRetainValueOnPaste = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("userRetainValueOnPasteBinder").Value);
				m_bRetainWPRefWhenTagged = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("retainWPRefWhenTagged").Value);
				m_bAllowInsertWPRef = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("allowInsertWPRef").Value);
				m_bAllowInsertTickmarks = System.Boolean.Parse(xmlNodeObject.Attributes.GetNamedItem("allowInsertTickmarks").Value);
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
				// The bare rethrow keeps the original stack trace after logging, so the caller
				// never receives a partly filled object.
				throw;
			}
		}
	}

	public class TaxonomyCellChoice
	{
		TaxonomyCellType m_CellType;
		bool m_bDefault;

		/// <summary>
		/// Stays null until assigned; nothing in this class checks it.
		/// </summary>
		public TaxonomyCellType TypeCell
		{
			get { return m_CellType; }
			set { m_CellType = value; }
		}

		public bool IsDefault
		{
			get { return m_bDefault; }
			set { m_bDefault = value; }
		}

		public string OverrideWordStyle
		{
			get { return m_strOverrideWordStyle; }
			set { m_strOverrideWordStyle = value; }
		}

		string m_strOverrideWordStyle = string.Empty;

		public TaxonomyCellChoice() { }
	}

    #endregion
}
