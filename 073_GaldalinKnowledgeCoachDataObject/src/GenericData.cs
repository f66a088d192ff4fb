/*
 * Holds the state of one workpaper matrix or table cell and converts it to and from a "gendata"
 * XML element. Cell text lives either in a bound IDREData item or in the local m_Text, and the
 * Text and ActualText properties decide which one is read. Serialize builds the element from the
 * properties and applies sign-off formatting to the txt attribute. Deserialize writes the
 * attributes back through the same properties, so Text and ShowNotification also update the bound
 * data item and the workpaper data store. Every public method catches and traces its own
 * exceptions instead of passing them on.
 */
using System;
using System.Xml;
using System.ComponentModel;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataModel;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    #region GenericData
    /// <summary>
    /// Class to hold additional data for matrix or table cell.
    /// </summary>
    public class GenericData : IDisposable
    {
        /// <summary>
        /// Leaves the cell unbound with null lists. ShowNotification, CanDoReset and ColumnIndex
        /// keep their defaults of false and zero, and CanBeBlank starts as true.
        /// </summary>
        public GenericData()
        {
            Id = string.Empty;
            Data = null;
            IsEditable = false;
            CanBeBlank = true;
            ListData = null;
            DataReferenceBindingExp = string.Empty;
            IsChanged = false;
            CachedText = string.Empty;
            CellDataTokens = null;
            BinderDataStore = null;
            WorkPaperDataStore = null;
            WorkpaperElement = null;
            m_ActualText = string.Empty;
        }
        /// <summary>
        /// Builds a cell bound to optional data and stores. binderDataStore and wpDataStore are
        /// narrowed with as, so a store of any other concrete type becomes null in the property.
        /// Unlike the default constructor, this one creates empty ListData and CellDataTokens
        /// lists.
        /// </summary>
        public GenericData(string id, IDREData data, string dataReferenceBindingExpr, string staticText, IBinderDataStore binderDataStore, WorkpaperDataStore wpDataStore, BaseWorkpaperElementData wpElement, int columnIndex)
        {
            try
            {
                Id = id;
                Data = data;
                DataReferenceBindingExp = dataReferenceBindingExpr;

                // The bound item's Value takes precedence over staticText. For example, data null
                // with staticText "N/A" gives m_Text "N/A", and a bound item whose Value is null
                // falls through to the empty-string step below.
                m_Text = (data != null) ? data.Value : staticText;
                BinderDataStore = binderDataStore as BinderDataStore;
                WorkPaperDataStore = wpDataStore as BinderWorkpaperDataStore;
                WorkpaperElement = wpElement;
                ColumnIndex = columnIndex;
                if (null == m_Text)
                {
                    m_Text = string.Empty;
                }

                ListData = new OptionDataList();
                CellDataTokens = new CellDataTokenList();
                m_ActualText = string.Empty;

                // Set after WorkPaperDataStore is assigned, so the setter also pushes false into
                // that store when one was given.
                ShowNotification = false;
                CanDoReset = false;
            }
            catch (Exception e)
            {
                // An exception here is traced, and the object keeps whichever fields were assigned
                // before it.
                GaldalinTrace.WriteException(e);
            }
        }

        public int ColumnIndex { get; set; }

        public string Id { get; set; }
        public IDREData Data { get; set; }
        public bool IsEditable { get; set; }
        public string TipSource { get; set; }
        public bool CanBeBlank { get; set; }
        /// <summary>
        /// Backing value for ShowNotification. It is the value read back, even when a workpaper
        /// data store also received the flag.
        /// </summary>
        bool m_ShowNotification;
        /// <summary>
        /// Setting the flag forwards it to WorkPaperDataStore first when one is attached, which
        /// keeps the store in step with the cell. Reading never consults the store.
        /// </summary>
        public bool ShowNotification 
        {
            get { return m_ShowNotification; }
            set 
            {
                if (null != WorkPaperDataStore)
                {
                    WorkPaperDataStore.ShowNotification = value;
                }
                m_ShowNotification = value; 
               
            }
        }

        public OptionDataList ListData { get; set; }

        public string DataReferenceBindingExp { get; set; }

        public bool IsChanged { get; set; }

        public bool IsDiagnosticsCountChanged { get; set; }

        public string CachedText { get; set; }

        public CellDataTokenList CellDataTokens { get; set; }
        public BinderDataStore BinderDataStore { get; set; }
        public BinderWorkpaperDataStore WorkPaperDataStore { get; set; }
        public BaseWorkpaperElementData WorkpaperElement { get; set; }

        // This comes from the static data in the workpaper template.
        public string m_Text { get; set; }
        // use it for the data item which is user input a value but do not need to alert
        //  	e.g. number atsign yes  label, number value, these needs to store data in BDS
        //  	cell value as actual value, but text may be other text(for example, html file we may display spacer or others)
        public string m_ActualText { get; set; }
        public bool CanDoReset { get; set; }

        /// <summary>
        /// While Data is set, reads and writes go to the bound item. The setter also copies the
        /// value into m_Text, so clearing Data later exposes the last value written through this
        /// property.
        /// </summary>
        public string Text
        {
            get
            {
                if (null != Data)
                {
                    return Data.Value;
                }
                return m_Text;
            }
            set
            {
                if (null != Data)
                {
                    Data.Value = value;
                }
                m_Text = value;
            }
        }

        /// <summary>
        /// For an IObjectProperty the property's DefaultValue is returned and m_ActualText is
        /// ignored. The setter only writes m_ActualText, so a value set here is visible only while
        /// Data is not an IObjectProperty.
        /// </summary>
        public string ActualText
        {
            get
            {
                if (null != Data && Data is IObjectProperty)
                {
                    return (Data as IObjectProperty).DefaultValue;
                }
                return m_ActualText;
            }
            set { m_ActualText = value; }
        }

        /// <summary>
        /// Builds a DiagnosticInfo from data, adding the element id of WorkpaperElement and, for
        /// WorkpaperTable elements, the template's item index. If WorkpaperElement is not set, the
        /// access throws, the exception is traced and null is returned.
        /// </summary>
        public virtual DiagnosticInfo GetDiagnosticInfo(DiagnosticData data)
        {
            try
            {
                DiagnosticInfo diagInfo = new DiagnosticInfo(data);
                diagInfo.ElementID = WorkpaperElement.ElementId.ToString();
                if(this.WorkpaperElement is WorkpaperTable)
                {
                    diagInfo.TableIndex = (this.WorkpaperElement as WorkpaperTable).TableTemplate.ItemIndexNumber;
                }
                return diagInfo;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        /// <summary>
        /// Null or empty input is ignored and leaves the cell unchanged. Otherwise the first child
        /// node of the parsed document goes to Deserialize(XmlNode), which accepts it only if it
        /// is, or directly contains, a gendata element. Malformed XML is traced, not thrown.
        /// </summary>
        public virtual void Deserialize(string dataXml)
        {
            try
            {
                XmlDataDocument xDocument = new XmlDataDocument();
                if (dataXml != null && dataXml != string.Empty)
                {
                    xDocument.LoadXml(dataXml);
                    Deserialize(xDocument.FirstChild);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Returns the OuterXml of a gendata element built in a scratch document, or null when
        /// building it fails.
        /// </summary>
        public virtual string Serialize()
        {
            try
            {
                XmlDocument xDocument = new XmlDocument();
                return Serialize(xDocument).OuterXml;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }
        /// <summary>
        /// Gives the text for the txt attribute. For a sign-off object property with non-empty
        /// Text, the sign-off list parsed from Text is rendered using the engagement data and the
        /// binder id. In every other case, including an exception while rendering, the plain Text
        /// is returned.
        /// </summary>
        string GetFormattedText()
        {
            try
            {
                if (null != Data && Data is IObjectProperty && (Data as IObjectProperty).Type == ObjectPropertyType.SignOff &&
                (!string.IsNullOrEmpty(Text)))
                {
                    SignOffInformationList m_signOffList = new SignOffInformationList(Text);
                    return m_signOffList.GenerateSignOff(this.BinderDataStore.EngagementData, WorkPaperDataStore.BinderDataStore.ID);
                    
                }
            }
            catch (Exception e) {

                GaldalinTrace.WriteException(e);
            }
            return Text;

        }
        /// <summary>
        /// Creates the gendata element in xDocument without appending it, so the caller decides
        /// where it goes. Flags are written with bool.ToString as True or False, which
        /// Convert.ToBoolean reads back in Deserialize.
        /// </summary>
        public virtual XmlNode Serialize(XmlDocument xDocument)
        {
            try
            {
                XmlNode xGenNode = xDocument.CreateNode(XmlNodeType.Element, "gendata", string.Empty);

                XmlAttribute xAttribute = xDocument.CreateAttribute("id");
                xAttribute.Value = Id;
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("txt");
                xAttribute.Value = GetFormattedText();
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("atxt");
                xAttribute.Value = ActualText;
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("iseditable");
                xAttribute.Value = IsEditable.ToString();
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("cbblank");
                xAttribute.Value = CanBeBlank.ToString();
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("ischanged");
                xAttribute.Value = IsChanged.ToString();
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("tipsource");
                xAttribute.Value = TipSource;
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("diagchanged");
                xAttribute.Value = IsDiagnosticsCountChanged.ToString();
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("shownotification");
                xAttribute.Value = ShowNotification.ToString();
                xGenNode.Attributes.Append(xAttribute);

                xAttribute = xDocument.CreateAttribute("candoreset");
                xAttribute.Value = CanDoReset.ToString();
                xGenNode.Attributes.Append(xAttribute);

                // The lstdata element is written even when ListData is null or empty, because
                // Deserialize iterates it without a null check. The celltokens element is written
                // only when there are tokens.
                XmlNode xNode = xDocument.CreateNode(XmlNodeType.Element, "lstdata", string.Empty);
                if (ListData != null)
                {
                    foreach (OptionData data in ListData)
                    {
                        xNode.AppendChild(data.Serialize(ref xDocument));
                    }
                }
                xGenNode.AppendChild(xNode);

                if (CellDataTokens != null && CellDataTokens.Count > 0)
                {
                    XmlNode xTokensNode = xDocument.CreateNode(XmlNodeType.Element, "celltokens", string.Empty);
                    xTokensNode.AppendChild(CellDataTokens.Serialize(xDocument));
                    xGenNode.AppendChild(xTokensNode);
                }

                return xGenNode;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        /// <summary>
        /// Accepts either the gendata element itself or a parent whose direct child is gendata;
        /// anything else returns without changes. Attributes are read in a fixed order. A missing
        /// attribute, or a non-boolean value for a flag other than candoreset, throws and is
        /// traced, and the values assigned before it stay.
        /// </summary>
        public virtual void Deserialize(XmlNode xNode)
        {
            try
            {
                if (xNode == null)
                {
                    return;
                }

                XmlNode xGenNode = null;

                if (xNode.Name == "gendata")
                {
                    xGenNode = xNode;
                }
                else
                {
                    xGenNode = xNode.SelectSingleNode("gendata");
                }

                if (xGenNode == null)
                {
                    return;
                }

                Id = xGenNode.Attributes["id"].Value;

                // Goes through the Text setter, so a bound Data item also receives the loaded
                // value.
                Text = xGenNode.Attributes["txt"].Value;
                
                ActualText = xGenNode.Attributes["atxt"].Value;

                IsEditable = Convert.ToBoolean(xGenNode.Attributes["iseditable"].Value);

                IsChanged = Convert.ToBoolean(xGenNode.Attributes["ischanged"].Value);

                IsDiagnosticsCountChanged = Convert.ToBoolean(xGenNode.Attributes["diagchanged"].Value);
                // Goes through the setter, so an attached WorkPaperDataStore is updated too.
                ShowNotification = Convert.ToBoolean(xGenNode.Attributes["shownotification"].Value);
                // Unlike the other flags, candoreset is read with GetBoolSafely and falls back to
                // false when its value cannot be read as a boolean.
                CanDoReset = CommonFunctions.GetBoolSafely(xGenNode.Attributes["candoreset"].Value, false);
                TipSource = xGenNode.Attributes["tipsource"].Value;

                CanBeBlank = Convert.ToBoolean(xGenNode.Attributes["cbblank"].Value);

                XmlNode xListNodes = xGenNode.SelectSingleNode("lstdata");

                // An existing list is reused and emptied rather than replaced, and its items are
                // not disposed here.
                if (ListData == null)
                {
                    ListData = new OptionDataList();
                }
                ListData.Clear();
                foreach (XmlNode xItemNode in xListNodes)
                {
                    OptionData item = new OptionData();
                    item.Deserialize(xItemNode);
                    ListData.Add(item);
                }

                XmlNode xTokensNodes = xGenNode.SelectSingleNode("celltokens");

                if (CellDataTokens == null)
                {
                    CellDataTokens = new CellDataTokenList();
                }
                CellDataTokens.Clear();
                CellDataTokens.Deserialize(xTokensNodes);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        
        // this is to make cached text not correct
        // it is needed for the cell binding script which remove link but still need to redisplay the static text
        public void ResetCachedText()
        {
            try
            {
                if(string.IsNullOrEmpty(this.Text))
                {
                    CachedText = "Dirty";
                }
                else
                {
                    CachedText = string.Empty;
                }
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        #region IDisposable Members

        /// <summary>
        /// Disposes the two owned lists and drops every other reference; Data and the stores are
        /// only released, not disposed. Repeated calls do nothing further because the lists are
        /// null-checked.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                Data = null;
                if (ListData != null)
                {
                    ListData.Dispose();
                }
                ListData = null;
                if (CellDataTokens != null)
                {
                    CellDataTokens.Dispose();
                }
                CellDataTokens = null;
                BinderDataStore = null;
                WorkPaperDataStore = null;
                WorkpaperElement = null;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion
    }
    #endregion
}
