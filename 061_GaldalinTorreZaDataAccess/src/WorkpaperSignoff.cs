/*
 * Records three actions on a workpaper item: signed off, marked not applicable, and cleared. Each
 * action is a person string plus a timestamp held in the attributes of a "signoff" XML element.
 * Each property setter updates its field and its attribute together, writing dates with the
 * sortable "s" pattern (yyyy-MM-ddTHH:mm:ss, no offset). The creating constructors build a new
 * element. The loading constructor reads attributes back through ReadFromXML, and any attribute
 * that is absent leaves its field at the default.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
    public class WorkpaperSignoff : WorkpaperBaseObject
    {

        private string m_strSignoff = String.Empty;
        /// <summary>
        /// A date field keeps DateTime.Today, midnight of the current day, when it is never set or
        /// its attribute is absent.
        /// </summary>
        private DateTime m_dtSignoff = DateTime.Today;

        private string m_strMarkedNA = String.Empty;
        private DateTime m_dtMarkedNA = DateTime.Today;

        private string m_strClearBy = String.Empty;
        private DateTime m_dtClearBy = DateTime.Today;




        public string SignoffBy
        {
            get { return m_strSignoff; }
            set
            {
                m_strSignoff = value;
                // Every setter casts XmlNodeData to XmlElement, so it needs an element node
                // already assigned. Unlike the full constructor, setters write the attribute even
                // for an empty name.
                XmlElement xmlElement = (XmlElement)this.XmlNodeData;
                xmlElement.SetAttribute("signedBy", value);
            }
        }

        public DateTime SignoffDT
        {
            get { return m_dtSignoff; }
            set
            {
                m_dtSignoff = value;
                XmlElement xmlElement = (XmlElement)this.XmlNodeData;
                // The "s" pattern has no time zone, so the stored value is read back as an
                // unspecified local time.
                xmlElement.SetAttribute("timeSigned", value.ToString("s")/*Convenient general timestamp*/);
            }
        }

        public string MarkedNABy
        {
            get { return m_strMarkedNA; }
            set
            {
                m_strMarkedNA = value;
                XmlElement xmlElement = (XmlElement)this.XmlNodeData;
                xmlElement.SetAttribute("markedNABy", value);
            }
        }

        public DateTime MarkedNADT
        {
            get { return m_dtMarkedNA; }
            set
            {
                m_dtMarkedNA = value;
                XmlElement xmlElement = (XmlElement)this.XmlNodeData;
                xmlElement.SetAttribute("timeMarkedNA", value.ToString("s")/*Convenient general timestamp*/);
            }
        }

        public string ClearBy
        {
            get { return m_strClearBy; }
            set
            {
                m_strClearBy = value;
                XmlElement xmlElement = (XmlElement)this.XmlNodeData;
                xmlElement.SetAttribute("clearedBy", value);
            }
        }

        public DateTime ClearByDT
        {
            get { return m_dtClearBy; }
            set
            {
                m_dtClearBy = value;
                XmlElement xmlElement = (XmlElement)this.XmlNodeData;
                xmlElement.SetAttribute("timeCleared", value.ToString("s")/*Convenient general timestamp*/);
            }
        }


        /// <summary>
        /// The parent object associated with this signoff.
        /// </summary>
        public WorkpaperCell Cell
        {
            // Gives null when the parent is missing or is not a WorkpaperCell.
            get { return this.Parent as WorkpaperCell; }
            set { this.Parent = value; }
        }





        /// <summary>
        /// Create a default signoff record.
        /// </summary>
        public WorkpaperSignoff(ref XmlDocument xmlDoc)
        {
            // The element starts with no attributes and no parent.
            this.XmlNodeData = xmlDoc.CreateElement("signoff");
        }

        /// <summary>
        /// All six values go into the fields, but each name and time attribute pair is written only
        /// when that name is non-empty. If the name is empty, its date stays in memory only, and a
        /// later reload gives today instead.
        /// </summary>
        public WorkpaperSignoff(ref XmlDocument xmlDoc, string strSignoff, DateTime dtSignoff, string strMarkedNA, DateTime dtMarkedNA, string strClearBy, DateTime dtClearBy)
        {// Create

            // Set class variables
            m_strSignoff = strSignoff;
            m_dtSignoff = dtSignoff;

            m_strMarkedNA = strMarkedNA;
            m_dtMarkedNA = dtMarkedNA;

            m_strClearBy = strClearBy;
            m_dtClearBy = dtClearBy;


            // Create an XML node, and initialize its properties
            XmlElement newNode = xmlDoc.CreateElement(@"signoff");
            if (!String.IsNullOrEmpty(strSignoff))
            {
                newNode.SetAttribute("signedBy", strSignoff);
                newNode.SetAttribute("timeSigned", m_dtSignoff.ToString("s" /*Convenient general timestamp*/));
            }
            if (!String.IsNullOrEmpty(strMarkedNA))
            {
                newNode.SetAttribute("markedNABy", strMarkedNA);
                newNode.SetAttribute("timeMarkedNA", m_dtMarkedNA.ToString("s" /*Convenient general timestamp*/));
            }
            if (!String.IsNullOrEmpty(strClearBy))
            {
                newNode.SetAttribute("clearedBy", strClearBy);
                newNode.SetAttribute("timeCleared", m_dtClearBy.ToString("s" /*Convenient general timestamp*/));
            }

            // Assign the node to the base objects data node.
            this.XmlNodeData = newNode;
        }

        /// <summary>
        /// Load an existing element from XML file.
        /// </summary>
        public WorkpaperSignoff(ref XmlNode nodeSignoff, WorkpaperBaseObject objParent)
            : base(ref nodeSignoff, objParent)
        {
            // Load the data
            ReadFromXML();
        }



        /// <summary>
        /// Attributes are matched by exact name and unknown ones are ignored, so order in the
        /// element does not matter. Convert.ToDateTime parses with the current culture. A value it
        /// cannot parse throws, is traced and rethrown, and fails the loading constructor.
        /// </summary>
        protected override void ReadFromXML()
        {
            try
            {
                // Load the signoff.
                for (int j = 0; j < this.XmlNodeData.Attributes.Count; j++)
                {
                    switch (XmlNodeData.Attributes[j].Name)
                    {
                        // Sign off
                        case "signedBy":
                            m_strSignoff = XmlNodeData.Attributes[j].Value;
                            break;
                        case "markedNABy":
                            m_strMarkedNA = XmlNodeData.Attributes[j].Value;
                            break;
                        case "clearedBy":
                            m_strClearBy = XmlNodeData.Attributes[j].Value;
                            break;
                        case "timeSigned":
                            m_dtSignoff = Convert.ToDateTime(XmlNodeData.Attributes[j].Value);
                            break;
                        case "timeMarkedNA":
                            m_dtMarkedNA = Convert.ToDateTime(XmlNodeData.Attributes[j].Value);
                            break;
                        case "timeCleared":
                            m_dtClearBy = Convert.ToDateTime(XmlNodeData.Attributes[j].Value);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
