/*
 * Holds a region action as a type string plus one action-data object, and converts it to and from
 * an XML fragment whose root is rgactinfo. Serialize writes the actionid and type attributes and
 * picks the child element name from the runtime class of ActionData. Deserialize reads that
 * element name back to decide which class to construct, so both methods must keep the same names
 * and check order. ActionId is not stored; it is computed from ActionData. Errors in either
 * conversion are traced rather than thrown.
 */
using System;

using System.Xml;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// This class defines the Region action info
    /// </summary>
    public class RegionActionInfo :IDisposable
    {
        /// <summary>
        /// Constructro to initialize the member variables
        /// </summary>
        public RegionActionInfo()
        {
            this.Type = string.Empty;
            // The ActionId setter discards its value, so this assignment has no effect; while
            // ActionData is null the getter returns an empty string.
            this.ActionId = string.Empty;          
        }

        #region public members

        /// <summary>
        /// Gets the ACtion ID
        /// </summary>
        public string ActionId
        {
            // Builds the id from the full runtime type name of ActionData, so a
            // DrillDownActionData instance yields its namespace-qualified class name. A null
            // ActionData gives an empty string.
            get
            {
                string str = string.Empty;
                if (this.ActionData != null)
                {
                    str = this.ActionData.GetType().ToString();
                }

                return str;
            }
            // Assigned values are discarded, which lets the constructor and Deserialize write here
            // without changing what the getter returns.
            set
            {
            }
        }

        /// <summary>
        /// Get or set the type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets Action data 
        /// </summary>
        public BaseActionData ActionData { get; set; }

        /// <summary>
        /// This function serializes the RegionActionInfo into XML string
        /// </summary>
        public string Serialize()
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                System.Xml.XmlElement root = doc.CreateElement("rgactinfo");
                root.SetAttribute("actionid", this.ActionId);
                root.SetAttribute("type", this.Type );

                System.Xml.XmlElement ddActionData = null;

                // DrillDownActionData is tested first and the generic branch last, and this order
                // must match Deserialize. If ActionData is null, no child element is written and
                // only the two attributes appear.
                if (this.ActionData is DrillDownActionData)
                {
                    ddActionData = doc.CreateElement("ddactiondata");

                    if (ddActionData != null)
                    {
                        root.AppendChild(ddActionData);
                        // The action data's Serialize output must be well-formed XML content, or
                        // this assignment throws; the catch below then turns that failure into an
                        // empty string result.
                        ddActionData.InnerXml = this.ActionData.Serialize();
                    }

                }
                else if (this.ActionData is TipActionData)
                {
                    ddActionData = doc.CreateElement("tipactiondata");

                    if (ddActionData != null)
                    {
                        root.AppendChild(ddActionData);
                        ddActionData.InnerXml = this.ActionData.Serialize();
                    }

                }
                else if (this.ActionData != null)
                {
                    ddActionData = doc.CreateElement("actiondata");

                    if (ddActionData != null)
                    {
                        root.AppendChild(ddActionData);
                        ddActionData.InnerXml = this.ActionData.Serialize();
                    }

                }

                // root is never added to doc, and OuterXml does not need it to be. The result is a
                // standalone rgactinfo element string with at most one child.
                return root.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Deserializes the XML string into RegionActionInfo
        /// </summary>
        public void Deserialize(string nodeXML)
        {
            try
            {
                if (string.IsNullOrEmpty(nodeXML) == true)
                {
                    return;
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(nodeXML);

                // This write goes to the discarding setter; afterwards ActionId reflects whichever
                // ActionData class is created below.
                this.ActionId = doc.DocumentElement.GetAttribute("actionid");
                this.Type = doc.DocumentElement.GetAttribute("type");

                // Checks the element names in the same order Serialize writes them and creates the
                // matching class, so a round trip keeps the action data's type. If none of the
                // three elements exists, ActionData keeps its previous value.
                if (doc.DocumentElement.SelectSingleNode("ddactiondata") != null)
                {
                    this.ActionData = new DrillDownActionData();
                    this.ActionData.Deserialize(doc.DocumentElement.SelectSingleNode("ddactiondata").InnerXml);
                }
                else if (doc.DocumentElement.SelectSingleNode("tipactiondata") != null)
                {
                    this.ActionData = new TipActionData();
                    this.ActionData.Deserialize(doc.DocumentElement.SelectSingleNode("tipactiondata").InnerXml);
                }
                else if (doc.DocumentElement.SelectSingleNode("actiondata") != null)
                {
                    this.ActionData = new BaseActionData();
                    this.ActionData.Deserialize(doc.DocumentElement.SelectSingleNode("actiondata").InnerXml);
                }
            }
            catch (Exception ex)
            {
                // Malformed XML or a failing nested Deserialize is only traced, and Type keeps any
                // value already assigned above.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Dispose the resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only drops the reference; the action data object itself is not disposed here.
                this.ActionData = null;          
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        #endregion
    }
}
