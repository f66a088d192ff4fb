/*
 * Keeps a workpaper paragraph's text bound to its data source. Refresh first looks for an updated
 * "Text" cell in the volatile container. If there is none, it resolves the template's data
 * reference through the data reference engine and expands any embedded [[expr.…]] tags with
 * ResolveExpression. The first Refresh builds the GenericData wrapper and copies the source row's
 * tip, hide condition and style onto it. Later calls only swap in newer data, re-resolve flagged
 * expressions and set IsChanged against the cached text. Serialize and Deserialize round-trip the
 * paragraph's OpenXML style as a "paraopenxml" attribute beside the data node.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Xml;
using System.Linq;
using System.Xml.Linq;


namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class WorkpaperParagraph : BaseWorkpaperElementData
    {
        public WorkpaperParagraph(BaseParagraphTemplate paragraphTemplate)
            : base(paragraphTemplate, null, null)
        {
        }

        public WorkpaperParagraph(BaseElementTemplate elementTemplate, IBinderDataStore binderDataStore, BinderWorkpaperDataStore wpDataStore)
            : base(elementTemplate, binderDataStore, wpDataStore)
        {
        }

        /// <summary>
        /// Stays null until the first Refresh or Deserialize. Refresh uses that null to choose
        /// between building the wrapper and updating it.
        /// </summary>
        public GenericData Data { get; set; }
        /// <summary>
        /// Returns null when ElementTemplate is not a BaseParagraphTemplate. The setter writes
        /// straight through to ElementTemplate.
        /// </summary>
        public BaseParagraphTemplate ParagraphTemplate
        {
            get
            {
                return ElementTemplate as BaseParagraphTemplate;
            }
            set
            {
                ElementTemplate = value;
            }
        }


        public override void Refresh()
        {
            try
            {
                IDREData data = null;
                string dataReference = null;
                IObjectCollection objectCollection = null;
                IObject iObject = null;
                IObjectProperty iProperty = null;

                // A row keyed by this element's id in the updated-paragraph collection, if it has
                // a "Text" cell, takes precedence over the template's data reference.
                if (WorkpaperDataStore.VolatileContainer != null)
                {
                    objectCollection = WorkpaperDataStore.VolatileContainer.GetContent(WorkpaperDataStore.BinderDataStore.GetUpdatedParagraphObjectCollectionKey(WorkpaperDataStore.VolatileContainer.TitleID));
                    if (objectCollection != null)
                        iObject = objectCollection?.GetRowByKey(ElementId.ToString());

                    if (iObject != null)
                        iProperty = iObject?.SearchCellsBasedOnKey("Text");
                }

                if (Data == null)
                {
                    if (iProperty == null)
                    {
                        // With a blank data reference, data stays null and the wrapper below is
                        // built from the static text alone.
                        if (ElementTemplate.DataReference.Trim() != string.Empty)
                        {
                            //Workaround to get the value to be inserted as Custom instead of WorkpaperKey
                            if (ElementTemplate.DataReference.Trim().ToUpper().Contains("WORKPAPERKEY"))
                            {
                                Guid tempGuid = Guid.Empty;
                                // The rewrite happens only when the binding key parses as a Guid.
                                // It is stored back into the template trimmed and upper-cased, so
                                // it holds for every later Refresh.
                                if (Guid.TryParse(WorkpaperDataStore.DataBindingInfo.DataBindingKey,out tempGuid))
                                {
                                    ElementTemplate.DataReference = ElementTemplate.DataReference.Trim().ToUpper().Replace("WORKPAPERKEY", "CUSTOM");
                                }                                
                            }     

                            dataReference = ElementTemplate.DataReference.ReplaceKeywords(WorkpaperDataStore);
                                data = BinderDataStore.DataReferenceEngine.GetCachedDREData(dataReference, WorkpaperDataStore);

                            bool bChanged = false;
                            string strText = (data != null) ? ResolveExpression(data, out bChanged) : null;
                            // When a tag was replaced, the resolved text goes into a new sibling
                            // property rather than the original one. Its key is the original key
                            // plus the binding key, e.g. "P1" and "abc" give "P1abc". It is added
                            // to the parent list only if that key is absent, but it becomes this
                            // paragraph's data either way.
                            if (bChanged == true)
                            {
                                IObjectProperty iProp2 = null;
                                IObjectProperty iOld = data as IObjectProperty;
                                if (iOld != null)
                                {
                                    iProp2 = new ObjectProperty(iOld.MainObjectCollection, iOld.ParentPropertyList);
                                    // Flags values that still hold expression tags, so the update
                                    // branch of later Refresh calls re-resolves them.
                                    iProp2.DoRefreshParagraph = (data != null && data.Value != null && data.Value.IndexOf("[[expr") > -1) ? true : false;
                                    iProp2.Key = iOld.Key + WorkpaperDataStore.DataBindingInfo.DataBindingKey;

                                    if (iOld.ParentPropertyList.SearchBasedOnKey(iProp2.Key) == null)
                                        iOld.ParentPropertyList.Add(iProp2);
                                    iProp2.Value = strText;
                                    data = iProp2;
                                }
                            }
                        }
                    }
                    else
                        data = iProperty;

                    this.Data = new GenericData(this.ElementTemplate.ElementId.ToString(), data, this.ElementTemplate.DataReference, ((BaseParagraphTemplate)this.ElementTemplate).StaticText, this.BinderDataStore as BinderDataStore, this.WorkpaperDataStore, this, -1);

                    Data.IsChanged = true;
                    // The source row's tip wins. Further down it falls back to the template's tip
                    // expression when this leaves it empty.
                    if (data != null && data is IObjectProperty)
                        this.Data.TipSource = ((IObjectProperty)data).ParentPropertyList.ParentRow.TipExpression;

                    // A non-empty row hide condition that differs from the template's replaces it.
                    // BuildHideRule runs after these copies so it sees the updated condition and
                    // style.
                    if (data is IObjectProperty && (data as IObjectProperty).ParentPropertyList.ParentRow.HideCondition.Trim() != string.Empty && !this.ElementTemplate.HideConditionalExpression.IsStringEqual((data as IObjectProperty).ParentPropertyList.ParentRow.HideCondition))
                        this.ElementTemplate.HideConditionalExpression = (data as IObjectProperty).ParentPropertyList.ParentRow.HideCondition;

                    if (data is IObjectProperty && !string.IsNullOrEmpty((data as IObjectProperty).ParentPropertyList.ParentRow.StyleReference))
                    {
                        ParagraphTemplate.ParagraphTemplateOpenXML = (data as IObjectProperty).ParentPropertyList.ParentRow.StyleReference;
                    }

                    this.BuildHideRule();
                    if (string.IsNullOrEmpty(this.Data.TipSource))
                        this.Data.TipSource = this.ElementTemplate.TipExpression;

                    // Seeds the cached text so later refreshes have something to compare against.
                    this.Data.CachedText = this.Data.Text;
                }
                else
                {
                    // On later refreshes the changed flag starts false. Data is replaced only by a
                    // non-null volatile property that differs from the current one.
                    Data.IsChanged = false;
                    if (Data.Data != iProperty && iProperty != null)
                        Data.Data = iProperty;

                    if (Data.Data != null)
                    {
                        data = Data.Data;
                        // Re-resolves the template reference and overwrites the stored value, so
                        // expression results track their sources.
                        if (Data.Data.DoRefreshParagraph)
                        {
                            dataReference = ElementTemplate.DataReference.ReplaceKeywords(WorkpaperDataStore);
                            IDREData myData = BinderDataStore.DataReferenceEngine.GetCachedDREData(dataReference,WorkpaperDataStore);
                            bool bChanged = false;
                            if (myData != null)
                                Data.Data.Value = ResolveExpression(myData, out bChanged);
                        }

                        // Marks the paragraph changed when CompareContent finds the cached text
                        // differs from the current value, then updates the cache.
                        Data.IsChanged = (CommonFunctions.CompareContent(Data.CachedText, data.Value)) ? false : true;
                        Data.CachedText = Data.Text;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Failures are traced and swallowed, leaving Data as far as it got built.
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// Scans for "[[expr." (7 characters) up to the next "]]" and looks up the tag text as a
        /// data reference. Every occurrence of a resolved tag is replaced by its value. For
        /// example, "Total [[expr.A]] due" with A giving "5" returns "Total 5 due" and sets
        /// bChanged. Unresolved tags and tags with no closing "]]" are left in place, and the
        /// search moves on from the next character.
        /// </summary>
        public string ResolveExpression(IDREData data, out bool bChanged)
        {
            int nStart = -1;
            int nEnd = 0;
            string strExprTag = string.Empty;
            string strExpr = string.Empty;

            bChanged = false;
            string strText = data.Value;

            while (true)
            {
                nStart = strText.IndexOf("[[expr.", nStart + 1);
                if (nStart == -1)
                    break;

                nEnd = strText.IndexOf("]]", nStart);
                if (nEnd != -1)
                {
                    strExprTag = strText.Substring(nStart + 7, nEnd - nStart - 7);

                    IDREData myData = BinderDataStore.DataReferenceEngine.GetCachedDREData(strExprTag, WorkpaperDataStore);
                    if (myData != null)
                    {
                        bChanged = true;
                        strText = strText.Replace("[[expr." + strExprTag + "]]", myData.Value);
                    }
                }

            }

            return strText;
        }

        public override void AcceptChanges(string identifier)
        {
            base.AcceptChanges(identifier);
        }

        public override void RejectChanges(string identifier)
        {
            base.RejectChanges(identifier);
        }

        /// <summary>
        /// The base is disposed before Data. Any exception is traced rather than thrown.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                if (Data != null)
                    Data.Dispose();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public override XmlNode Serialize(XmlDocument xDocument)
        {
            try
            {
                // The base node is extended with the paragraph's OpenXML style, plus the data's
                // own node as a child when Data exists. On an exception the method returns null.
                XmlNode node = base.Serialize(xDocument);
                XmlAttribute attribute = xDocument.CreateAttribute("paraopenxml");
                attribute.InnerText = ParagraphTemplate.ParagraphTemplateOpenXML;
                node.Attributes.Append(attribute);
                if (Data != null)
                {
                    node.AppendChild(Data.Serialize(xDocument));
                }
                return node;
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
            return null;
        }

        public override void Deserialize(XmlNode node)
        {
            try
            {
                base.Deserialize(node);
                
                // An empty wrapper is created if needed and filled from the same node. The style
                // attribute then requires ParagraphTemplate to be a BaseParagraphTemplate.
                if (Data == null)
                    Data = new GenericData();

                Data.Deserialize(node);

                ParagraphTemplate.ParagraphTemplateOpenXML = (node as XmlElement).GetAttribute("paraopenxml");
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public override XElement GetElementDataForUnitTest()
        {
            XElement base_element = base.GetElementDataForUnitTest();

            try
            {
                // Refreshes first so the emitted value reflects current resolution. A "value"
                // child is added only when that value is non-empty.
                Refresh();

                if (Data != null && Data.Data != null && !string.IsNullOrEmpty(Data.Data.Value))
                {
                    XElement valueEle = new XElement("value", Data.Data.Value);
                    base_element.Add(valueEle);
                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }

            return base_element;
        }
    }
}
