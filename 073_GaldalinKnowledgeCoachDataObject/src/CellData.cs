/*
 * Holds the state of one workpaper table cell on top of GenericData and converts it to and from
 * XML. That state covers its template, parent row, default texts, cached values and flags. Several
 * getters (RecommendedAnswer, HasRule, HasDiagnostic, IsDataEntry, DataEntryText, IsFloatieCell)
 * prefer live values from the bound Data object or the cell template. They fall back to private
 * backing fields only when those sources are absent, so the setters matter mainly for unbound
 * cells. Serialize(XmlDocument) adds attributes to the base node, and Desrialize reads the same
 * attributes back from a "gendata" node after the base has read its own. Most members write errors
 * to GaldalinTrace and swallow them, leaving a partly filled object or a null or empty result.
 */
using System;
using System.Xml;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class CellData : GenericData, ICellData
    {
        /// <summary>
        /// The parameterless form leaves CellTemplate null, so after Desrialize the IsDataEntry and
        /// DataEntryText getters return the values read from XML instead of template values.
        /// </summary>
        public CellData()
        {
            CellType = TemplateCellType.None;
            CellTemplate = null;
            Order = 0;
            CachedRecommendedAnswer = string.Empty;
            CachedFloatieData = string.Empty;
            CellTemplateID = string.Empty;
            TipSource = string.Empty;
            m_HasRule = false;
            m_HasDiagnostic = false;
            m_RecommendedAnswer = string.Empty;
            ParentRow = null;
            CachedDiagnosticCount = 0;
            CustomDataList = new OptionDataList();
        }

        /// <summary>
        /// The base call reads cellTemplate.CellData before the try block starts, so a null
        /// cellTemplate throws out of the constructor instead of being traced. A failure inside the
        /// body is only traced, and every property after the failing line keeps its default.
        /// </summary>
        public CellData(string id, TemplateCellType wpCellType, IDREData data, string dataReferenceBindingExpr, string cellTemplateID, BaseTableTemplateCell cellTemplate, BinderDataStore binderDataStore, BinderWorkpaperDataStore wpDataStore, WorkpaperTable wpTable, RowData rowData, int columnIndex)
            : base(id, data, dataReferenceBindingExpr, cellTemplate.CellData, binderDataStore, wpDataStore, wpTable, columnIndex)
        {
            try
            {
                CellType = wpCellType;
                CellTemplate = cellTemplate;
                Order = 0;
                CachedRecommendedAnswer = string.Empty;
                CachedFloatieData = string.Empty;
                CellTemplateID = cellTemplateID;
                TipSource = string.Empty;
                m_HasRule = false;
                m_HasDiagnostic = false;
                m_RecommendedAnswer = string.Empty;
                ParentRow = rowData;
                CachedKeepRFSettings = false;
                CachedDiagnosticCount = 0;
                KTInfoXML = string.Empty;
                IsFloatieCell = false;
                CustomDataList = new OptionDataList();

                // The default texts, content format and table type come from the bound property
                // only when data implements IObjectProperty; otherwise the texts are empty and
                // TableType is NotAvailable.
                if (data != null && data is IObjectProperty)
                {
                    // data data's defaultcontent type.
                    ContentFormatType = (data as IObjectProperty).ContentFormatType;
                    DefaultText = (data as IObjectProperty).DefaultValue;
                    DefaultText2 = (data as IObjectProperty).DefaultValue2;
                    DefaultTextForReset = (data as IObjectProperty).GetDefaultValueForReset();
                    // TableType falls back to NotAvailable when the main object collection has no
                    // user data object model.
                    TableType = (data as IObjectProperty).MainObjectCollection.UserDataObjectModel != null ?
                                    (data as IObjectProperty).MainObjectCollection.UserDataObjectModel.ObjectCollectionType : ObjectCollectionType.NotAvailable;
                }
                else
                {
                    DefaultText = string.Empty;
                    DefaultText2 = string.Empty;
                    DefaultTextForReset = string.Empty;
                    TableType = ObjectCollectionType.NotAvailable;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public string DataEntryExpression { get; set; }

        public ObjectCollectionType TableType { get; set; }

        public string DefaultText { get; set; }
        public string DefaultText2 { get; set; }
        public string DefaultTextForReset { get; set; }

        public TemplateCellType CellType { get; set; }

        public BaseTableTemplateCell CellTemplate { get; set; }

        public RowData ParentRow { get; set; }

        public int Order { get; set; }

        public int CachedDiagnosticCount { get; set; }

        public string CachedRecommendedAnswer { get; set; }

        public string CachedFloatieData { get; set; }

        public bool CachedKeepRFSettings { get; set; }

        public bool CachedResetRFSettings { get; set; }

        public string CellTemplateID { get; set; }

        public string KTInfoXML { get; set; }

        public OptionDataList CustomDataList { get; set; }

        #region "Private Member Variables"

        /// <summary>
        /// These private properties back the public ones below and are returned only when no
        /// BaseDREData or template supplies the value.
        /// </summary>
        private string m_RecommendedAnswer { get; set; }

        private bool m_HasRule { get; set; }

        private bool m_HasDiagnostic { get; set; }

        private bool m_IsDataEntry { get; set; }

        private string m_DataEntryText { get; set; }

        #endregion

        public ContentFormatTypes ContentFormatType { get; set; }

        public string RecommendedAnswer
        {
            get
            {
                // When Data is a BaseDREData with a non-null RecommendedAnswer, that object's
                // Value wins and whatever the setter stored is hidden; the stored field is
                // returned only otherwise.
                if (Data != null && Data is BaseDREData && (Data as BaseDREData).RecommendedAnswer != null)
                {
                    return (Data as BaseDREData).RecommendedAnswer.Value;
                }
                return m_RecommendedAnswer;
            }
            set
            {
                m_RecommendedAnswer = value;
            }
        }

        public bool HasRule
        {
            get
            {
                try
                {
                    // For any BaseDREData the result is computed from RulesList having at least
                    // one entry, so setting HasRule, as Desrialize does, has no visible effect on
                    // such a cell.
                    if (Data is BaseDREData)
                    {
                        if ((Data as BaseDREData).RulesList != null && (Data as BaseDREData).RulesList.Count > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return m_HasRule;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            set
            {
                m_HasRule = value;
            }
        }

        public bool HasDiagnostic
        {
            get
            {
                try
                {
                    // Same pattern as HasRule, with DiagnosticList.DiagnosticCount greater than
                    // zero deciding the result for a BaseDREData.
                    if (Data is BaseDREData)
                    {
                        if ((Data as BaseDREData).DiagnosticList != null && (Data as BaseDREData).DiagnosticList.DiagnosticCount > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return m_HasDiagnostic;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            set
            {
                m_HasDiagnostic = value;
            }
        }

        public bool IsDataEntry
        {
            get
            {
                try
                {
                    // The template's IsDataEntryCell overrides the stored flag whenever a template
                    // is attached.
                    if (CellTemplate != null)
                    {
                        return CellTemplate.IsDataEntryCell;
                    }
                    else
                    {
                        return m_IsDataEntry;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            set
            {
                m_IsDataEntry = value;
            }
        }

        public string DataEntryText
        {
            get
            {
                try
                {
                    // Returns the template's CellData text, which is the same value the
                    // constructor hands to the base class; the backing field is read only when
                    // there is no template.
                    if (CellTemplate != null)
                    {
                        return CellTemplate.CellData;
                    }
                    else
                    {
                        return m_DataEntryText;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            set
            {
                m_DataEntryText = value;
            }
        }

        private bool m_isFloatieCell;
        /// <summary>
        /// The getter writes its backing field. If the template has a list binding expression or
        /// Data has a non-empty ListExpression, the flag becomes true and stays true after those
        /// sources go away, until the setter assigns false. For example, after setting it to false
        /// while Data.ListExpression is non-empty, the next read returns true again.
        /// </summary>
        public bool IsFloatieCell
        {
            get
            {
                //Logic Below, ListExpression business rule, Floatie logic binded from templaterow data,
                //If canned data has floatiedata, automatically set to floatie cell.
                if (CellTemplate != null && (!string.IsNullOrEmpty(CellTemplate.ListDataReferenceBindingExpression)))
                {
                    m_isFloatieCell = true;
                }
                if (Data != null && !string.IsNullOrEmpty(Data.ListExpression))
                {
                    m_isFloatieCell = true;
                }
                return m_isFloatieCell;
            }
            set
            {
                m_isFloatieCell = value;
            }
        }

        #region "Public Methods"

        /// <summary>
        /// Adds the parent row id and this cell's id to the base diagnostic info. With no ParentRow
        /// the resulting exception is traced and null is returned.
        /// </summary>
        public override DiagnosticInfo GetDiagnosticInfo(DiagnosticData diagData)
        {
            try
            {
                DiagnosticInfo dInfo = base.GetDiagnosticInfo(diagData);
                dInfo.RowID = ParentRow.Id;
                dInfo.CellID = Id;
                return dInfo;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds the node in a throwaway document and returns its markup; the node is never
        /// appended to that document. If the node overload returns null, reading OuterXml throws,
        /// the exception is traced, and an empty string is returned.
        /// </summary>
        public override string Serialize()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode xNode = Serialize(doc);
                return xNode.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Parses the string and passes the document's first child to Desrialize; parse errors are
        /// traced and leave the object unchanged.
        /// </summary>
        public override void Deserialize(string nodeXML)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(nodeXML);
                Desrialize(doc.FirstChild);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Attribute values are taken through the getters. A bound cell therefore writes its live
        /// RecommendedAnswer, HasRule, HasDiagnostic, IsDataEntry and DataEntryText rather than the
        /// backing fields. Desrialize reads these same attribute names back.
        /// </summary>
        public override XmlNode Serialize(XmlDocument xDocument)
        {
            try
            {
                XmlNode xNode = base.Serialize(xDocument);

                XmlAttribute xAttribute = xDocument.CreateAttribute("ctp");
                xAttribute.Value = CellType.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("ttp");
                xAttribute.Value = TableType.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("ranswer");
                xAttribute.Value = RecommendedAnswer;
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("hrule");
                xAttribute.Value = HasRule.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("hdiagnostics");
                xAttribute.Value = HasDiagnostic.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("tipsource");
                xAttribute.Value = TipSource;
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("ckprfsngs");
                xAttribute.Value = CachedKeepRFSettings.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("crstrfsngs");
                xAttribute.Value = CachedResetRFSettings.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("ktinfo");
                // Assigning here also empties KTInfoXML in memory, so any value set earlier is
                // gone after each serialization call.
                KTInfoXML = string.Empty;
                xAttribute.Value = KTInfoXML;//Remove this field from Contacting options - saved in WP notes only.
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("cnfrmtt");
                xAttribute.Value = ContentFormatType.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("deftext");
                xAttribute.Value = DefaultText;
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("deftext2");
                xAttribute.Value = DefaultText2;
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("deftxtreset");
                xAttribute.Value = DefaultTextForReset;
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("dtentry");
                xAttribute.Value = IsDataEntry.ToString();
                xNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("dtentrytxt");
                xAttribute.Value = DataEntryText;
                xNode.Attributes.Append(xAttribute);

                //Write the serialized floatie cell.
                xAttribute = xDocument.CreateAttribute("isfltcl");
                // Reading IsFloatieCell here can switch its backing field to true as a side
                // effect, as described on the property.
                xAttribute.Value = IsFloatieCell.ToString();
                xNode.Attributes.Append(xAttribute);

                return xNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Base resources are released first, then the row and template references are dropped.
        /// From then on IsDataEntry and DataEntryText fall back to their backing fields.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                ParentRow = null;
                CellTemplate = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// xNode may be the "gendata" element itself or its parent. The base deserializer runs
        /// first on the node exactly as given.
        /// </summary>
        public void Desrialize(XmlNode xNode)
        {
            try
            {
                base.Deserialize(xNode);

                XmlNode node = null;
                if (xNode.Name == "gendata")
                {
                    node = xNode;
                }
                else
                {
                    node = xNode.SelectSingleNode("gendata");
                }

                // When no "gendata" node is found, only the values read by the base are loaded.
                if (node == null)
                {
                    return;
                }

                // Every attribute except deftext2, deftxtreset and dtentrytxt is required. A
                // missing one throws, the exception is traced, properties assigned before it keep
                // their new values and the rest stay unchanged. Enum names are parsed ignoring
                // case.
                CellType = (TemplateCellType)Enum.Parse(typeof(TemplateCellType), node.Attributes["ctp"].Value, true);
                TableType = (ObjectCollectionType)Enum.Parse(typeof(ObjectCollectionType), node.Attributes["ttp"].Value, true);
                RecommendedAnswer = node.Attributes["ranswer"].Value;
                // These setters only reach the backing fields, so the values read here show
                // through only when Data is not a BaseDREData.
                HasRule = Convert.ToBoolean(node.Attributes["hrule"].Value);
                HasDiagnostic = Convert.ToBoolean(node.Attributes["hdiagnostics"].Value);
                ContentFormatType = (ContentFormatTypes)Enum.Parse(typeof(ContentFormatTypes), node.Attributes["cnfrmtt"].Value, true);
                CachedKeepRFSettings = Convert.ToBoolean(node.Attributes["ckprfsngs"].Value);
                CachedResetRFSettings = Convert.ToBoolean(node.Attributes["crstrfsngs"].Value);
                KTInfoXML = node.Attributes["ktinfo"].Value;
                DefaultText = node.Attributes["deftext"].Value;
                // When deftext2 or deftxtreset is absent, the text becomes empty instead of
                // throwing.
                DefaultText2 = (node.Attributes["deftext2"] != null) ? node.Attributes["deftext2"].Value : string.Empty;
                DefaultTextForReset = (node.Attributes["deftxtreset"] != null) ? node.Attributes["deftxtreset"].Value : string.Empty;
                IsDataEntry = Convert.ToBoolean(node.Attributes["dtentry"].Value);
                // The setter stores the flag, but a later read can still turn it true from the
                // template or the Data list expression.
                IsFloatieCell = Convert.ToBoolean(node.Attributes["isfltcl"].Value);

                //For Contacting, the node post formated data (e.g. space) for overall text.
                if (node.Attributes["dtentrytxt"] != null && !string.IsNullOrEmpty(node.Attributes["dtentrytxt"].Value))
                {
                    // An absent or empty dtentrytxt leaves DataEntryText as it was, so an empty
                    // value is never restored from XML.
                    DataEntryText = node.Attributes["dtentrytxt"].Value;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
