/*
 * Builds or loads the XML output document of a report run. The parameterless constructor builds an
 * empty skeleton: a reportOutput root holding a layout (reportHeader then reportBody, each with
 * properties, columns and rows children) and then a data element. The string constructor parses
 * existing XML and binds only layout and reportBody, so the header and data accessors stay null
 * for loaded instances. Element names are ReportStructureEnum member names passed to
 * XMLHelper.CreateXelement. The static loader reads one element from a stream and traces any
 * failure before rethrowing it.
 */
using System;
using System.IO;

using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using System.Xml;

namespace Galdalin.TrialBalance.Reports.Engine
{
    public class ReportInstanceXML
    {
        /// <summary>
        /// The root of the instance; CompleteXML serializes it, and the cached part fields point at
        /// nodes inside it.
        /// </summary>
        public XElement ReportInstanceDoc;
        private XElement propertiesPart;
        private XElement layoutPart;

        private XElement layoutHeaderPart;
        private XElement layoutBodyPart;

        private XElement dataPart;


       

        public ReportInstanceXML()
        {
            try
            {

                 CreateOutputXMLStructure();
            }
            catch (Exception ex)
            {

                throw;
            }

        }
        /// <summary>
        /// Expects a reportOutput root with a layout child. Malformed text throws XmlException from
        /// Parse, and a missing root or layout element throws NullReferenceException on the
        /// following lines.
        /// </summary>
        public ReportInstanceXML(string instanceXML)
        {
            try
            {
                var reportOutput = XDocument.Parse(instanceXML);
                ReportInstanceDoc = reportOutput.Element("reportOutput");
                this.layoutPart = ReportInstanceDoc.Element("layout");
                
                // Looked up by the same enum name the skeleton builder uses, so loaded and newly
                // built instances expose the body the same way.
                this.layoutBodyPart = layoutPart.Element(ReportStructureEnum.reportBody.ToString());
            }
            catch (Exception ex)
            {
                throw;
            }


        }


        public XElement LayoutHeaderPart
        {
            get
            {
                try
                {
                    return layoutHeaderPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }

        }

        public XElement LayoutBodyPart
        {
            get
            {
                try
                {
                    return layoutBodyPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }

        }

        public XElement LayoutBodyRowsPart
        {
            get
            {
                try
                {
                    // Throws NullReferenceException when the body element was not bound.
                    return this.LayoutBodyPart.Element("rows");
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

                    return this.propertiesPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }
        }
        public XElement DataPart
        {
            get
            {
                try
                {
                    return this.dataPart;
                }
                catch (Exception ex)
                {

                    throw;
                }

            }
        }

        public string CompleteXML
        {
            get
            {
                try
                {
                    // XElement.ToString writes indented XML without a declaration.
                    return ReportInstanceDoc.ToString();
                }
                catch (Exception ex)
                {

                    throw;
                }


            }
        }

        private void CreateOutputXMLStructure()
        {
            try
            {
                XMLHelper xMLHelper = new XMLHelper();
                // The root must exist before the next two calls, which add to it; their order puts
                // layout before data in the output.
                this.ReportInstanceDoc = xMLHelper.CreateXelement(ReportStructureEnum.reportOutput.ToString());
                
                CreateLayoutStructure();
                CreateDataStructure();
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        private void CreateLayoutStructure()
        {
            try
            {
                XMLHelper xMLHelper = new XMLHelper();
                layoutPart = xMLHelper.CreateXelement(ReportStructureEnum.layout.ToString());
                layoutHeaderPart = xMLHelper.CreateXelement(ReportStructureEnum.reportHeader.ToString());
                layoutBodyPart = xMLHelper.CreateXelement(ReportStructureEnum.reportBody.ToString());

                // Header comes before body, and each gets properties, columns and rows children in
                // that order.
                layoutPart.Add(layoutHeaderPart);
                layoutPart.Add(layoutBodyPart);

                layoutHeaderPart.Add(xMLHelper.CreateXelement(ReportStructureEnum.properties.ToString()));
                layoutHeaderPart.Add(xMLHelper.CreateXelement(ReportStructureEnum.columns.ToString()));
                layoutHeaderPart.Add(xMLHelper.CreateXelement(ReportStructureEnum.rows.ToString()));

                layoutBodyPart.Add(xMLHelper.CreateXelement(ReportStructureEnum.properties.ToString()));
                layoutBodyPart.Add(xMLHelper.CreateXelement(ReportStructureEnum.columns.ToString()));
                layoutBodyPart.Add(xMLHelper.CreateXelement(ReportStructureEnum.rows.ToString()));

                // layoutPart has no parent yet, so Add attaches it instead of copying it. The
                // cached header and body fields stay live, and anything added through them appears
                // in CompleteXML.
                ReportInstanceDoc.Add(layoutPart);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        private void CreateDataStructure()
        {
            try
            {
                XMLHelper xMLHelper = new XMLHelper();
                dataPart = xMLHelper.CreateXelement(ReportStructureEnum.data.ToString());
                ReportInstanceDoc.Add(dataPart);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

       
      
        private XElement FindRow(string tag)
        {
            try
            {

                return null;

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads exactly one element from the stream. MoveToContent skips any declaration, comments
        /// and whitespace to reach the root, and ReadFrom consumes that root with its subtree. With
        /// default reader settings, disposing the reader does not close the caller's stream.
        /// </summary>
        public static XElement LoadReportInstanceXmlIntoElement(Stream reportInstanceXml)
        {

            using (new FunctionTimer())
            {
                try
                {
                    using (var reader = XmlReader.Create(reportInstanceXml))
                    {
                        reader.MoveToContent();
                        return XNode.ReadFrom(reader) as XElement;
                    }
                }
                catch (Exception ex)
                {
                    // Logs the exception before rethrowing it, so the caller still receives it
                    // with the original stack.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }



        }

    }
}
