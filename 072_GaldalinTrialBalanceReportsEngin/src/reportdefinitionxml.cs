/*
 * Wraps a parsed reports XML tree and finds, by name, one reportDefinition inside it, plus the
 * shared components it refers to: headers, literals, and static, dynamic and compound column sets
 * and row sets. The constructor only stores the root. Navigation starts when a property or method
 * is first used. Several properties find an element once and cache it, building on each other:
 * ReportDefinitionPart feeds PropertiesPart and LayoutPart, and LayoutPart feeds HeaderPart and
 * RowsPart. Lookups that use First throw InvalidOperationException when no element matches.
 * GetRowSetReference and GetLiteralValue return null or an empty string instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine
{
    public class ReportDefinitionXML
    {
        /// <summary>
        /// Root element given to the constructor; every lookup starts here, under its
        /// reportDefinitions and sharedComponents children.
        /// </summary>
        private XElement reportsPart;
        /// <summary>
        /// The cached part fields below start as null and are filled on first read; a part that is
        /// absent stays null, so it is searched again on every read.
        /// </summary>
        private XElement reportDefinitionPart;
        private XElement propertiesPart;
        private XElement propertiesParametersPart;
        private XElement layoutPart;
        private XElement headerPart;
        private XElement bodyPart;

        private XElement literalPart;

        /// <summary>
        /// Filled by HeaderPart from the layout's reportHeaderReference name attribute; it stays
        /// empty when the layout has no such element.
        /// </summary>
        private string ReportHeaderReference = string.Empty;
        private string ReportDefinitionName = string.Empty;
        /// <summary>
        /// Only stores its arguments, so a badly shaped document raises no error until a part is
        /// first read.
        /// </summary>
        public ReportDefinitionXML(XElement XML, string reportDefinationName)
        {
            try
            {
                ReportDefinitionName = reportDefinationName;
                this.reportsPart = XML;

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public XElement ReportDefinitionPart
        {
            get
            {
                try
                {
                    // First throws InvalidOperationException when no reportDefinition has the
                    // requested name, and a candidate with no name attribute throws
                    // NullReferenceException at .Value; if names repeat, the first match in
                    // document order wins.
                    if (reportDefinitionPart == null)
                        reportDefinitionPart = this.reportsPart.Element("reportDefinitions").Elements("reportDefinition").First(pred => pred.Attribute("name").Value.IsStringEqual(ReportDefinitionName));
                    return reportDefinitionPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }

        }

        public XElement PropertiesPart
        {
            get
            {
                try
                {

                    // ReportDefinitionPart throws rather than returning null on a missing
                    // definition, so this result is null only when the definition has no
                    // properties child.
                    if (propertiesPart == null && ReportDefinitionPart != null)
                        propertiesPart = ReportDefinitionPart.Element("properties");


                    return propertiesPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }
        }

        public XElement PropertiesParameterPart
        {
            get
            {
                try
                {

                    // Chains through PropertiesPart and is null when either the properties or the
                    // parameters element is absent.
                    if (propertiesParametersPart == null && PropertiesPart != null)
                        propertiesParametersPart = PropertiesPart.Element("parameters");
                    return propertiesParametersPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }
        }

        public XElement LayoutPart
        {
            get
            {
                try
                {

                    if (layoutPart == null && ReportDefinitionPart != null)
                        layoutPart = ReportDefinitionPart.Element("layout");


                    return layoutPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }
        }

        public XElement HeaderPart
        {
            get
            {
                try
                {
                    // Resolving the header takes two steps: read the reference name from the
                    // layout, then find the sharedComponents/reportHeaders/reportHeader with that
                    // name, e.g. <reportHeaderReference name="Std"/> selects <reportHeader
                    // name="Std">.
                    if (headerPart == null && LayoutPart != null)
                    {
                        if (LayoutPart.Element("reportHeaderReference") != null)
                            ReportHeaderReference = LayoutPart.Element("reportHeaderReference").Attribute("name").Value;

                        // With no reference the header stays null and no shared lookup is made.
                        if (ReportHeaderReference != string.Empty)
                        {
                            var headers = reportsPart.Element("sharedComponents").Element("reportHeaders").Elements("reportHeader");

                            // Throws InvalidOperationException if the layout names a header that
                            // sharedComponents does not define.
                            headerPart = headers.First(pred => pred.Attribute("name").Value.IsStringEqual(ReportHeaderReference));
                        }

                    }
                    return headerPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }
        }

        public XElement LiteralsPart
        {
            get
            {
                try
                {
                    // Cached like the other parts, but it hangs off the document root rather than
                    // the report definition, so every definition shares one literal set.
                    if (literalPart == null)
                        literalPart = reportsPart.Element("sharedComponents").Element("literals");
                    return literalPart;

                }
                catch (Exception ex)
                {

                    throw;
                }


            }
        }

        public XElement RowsPart
        {
            get
            {
                try
                {

                    // Searches at any depth under layout and takes the first rows element. It is
                    // not cached, and throws when layout or any rows element is missing.
                    return LayoutPart.Descendants("rows").First();

                }
                catch (Exception ex)
                {

                    throw;
                }
            }
        }
        /// <summary>
        /// Returns the text of the first literal whose name matches the key. It returns an empty
        /// string when there is no literals section or no match, so callers cannot tell those two
        /// cases apart.
        /// </summary>
        public string GetLiteralValue(string literalKey)
        {
            try
            {
                if (LiteralsPart != null)
                {
                    var literal = LiteralsPart.Elements("literal").FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual(literalKey));
                    if (literal != null)
                        return literal.Value;

                }
                return string.Empty;
            }
            catch (Exception ex)
            {

                throw;
            }
        }
        /// <summary>
        /// Builds a new list on each read, collecting rowSetReference elements at any depth below
        /// the first rows element, in document order.
        /// </summary>
        public List<XElement> RowSetReferences
        {
            get
            {
                try
                {
                    try
                    {
                        return this.RowsPart.Descendants("rowSetReference").ToList();
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                 


                }
                catch (Exception ex)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike LiteralsPart, this is read from the root on every call and not cached.
        /// </summary>
        public XElement SharedComponentsPart
        {
            get
            {
                try
                {
                    return reportsPart.Element("sharedComponents");

                }
                catch (Exception ex)
                {

                    throw;
                }


            }
        }

        public XElement SharedComponentCommminSettingsPart
        {
            get
            {
                try
                {
                    return SharedComponentsPart.Element("commonSettings");


                }
                catch (Exception ex)
                {

                    throw;
                }

            }
        }

        public XElement SharedComponentsCompoundColumnSetsPart
        {
            get
            {
                try
                {

                    return SharedComponentsPart.Element("compoundColumnSets");


                }
                catch (Exception ex)
                {

                    throw;
                }

            }
        }



        /// <summary>
        /// Reads the reference element's name, then finds the dynamicColumnSet with that name under
        /// sharedComponents/dynamicColumnSets; First throws if none matches.
        /// </summary>
        public List<XElement> GetDynamicColumns(XElement referenceElement)
        {
            try
            {
                string referenceName = referenceElement.GetNameAttributeValue();

                var dynamicColumns = SharedComponentsPart.Element("dynamicColumnSets").Elements("dynamicColumnSet").Where(pred => pred.GetNameAttributeValue().IsStringEqual(referenceName)).First();
                
                return null;
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Resolves a column-set reference by its name and returns the column children of that
        /// staticColumnSet's layout, in document order. It throws when no set matches or the set
        /// has no layout.
        /// </summary>
        public List<XElement> GetStaticColumns(XElement referenceElement)
        {
            try
            {
                string referenceName = referenceElement.GetNameAttributeValue();

                var columns = SharedComponentsPart.Element("staticColumnSets").Elements("staticColumnSet").Where(pred => pred.Attribute("name").Value.IsStringEqual(referenceName)).First()
                    .Element("layout").Elements("column").ToList();

                return columns;
            }
            catch (Exception ex)
            {

                throw;
            }
        }


        public XElement GetRowSetReference(string rowsetReference)
        {
            try
            {
                // Descendants searches at any depth under sharedComponents, and FirstOrDefault
                // makes an unknown name return null instead of throwing.
                var rowSetXElement = this.reportsPart.Element("sharedComponents").Descendants("rowSet").Where(pred => pred.GetNameAttributeValue().IsStringEqual(rowsetReference)).FirstOrDefault();


                return rowSetXElement;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when no compoundColumnSet under
        /// sharedComponents/compoundColumnSets has the given name.
        /// </summary>
        public XElement GetCompoundColumnSet(string reference)
        {
            try
            {
                var referencedColumnSet = this.SharedComponentsCompoundColumnSetsPart.Elements("compoundColumnSet").Where(p => p.Attribute("name").Value.IsStringEqual(reference)).First();
                return referencedColumnSet;

            }
            catch (Exception ex)
            {

                throw;
            }
        }
        /// <summary>
        /// Returns the named dynamicColumnSet element itself. It throws if none matches, or if
        /// sharedComponents has no dynamicColumnSets.
        /// </summary>
        public XElement GetDynamicColumnSet(string columnReferenceName)
        {
            try
            {
                var columnsetReferenced = SharedComponentsPart.Element("dynamicColumnSets").Elements("dynamicColumnSet").Where(predicate => predicate.GetNameAttributeValue().IsStringEqual(columnReferenceName)).First();
                return columnsetReferenced;
            }
            catch (Exception ex)
            {

                throw;
            }
        }
    }



}
