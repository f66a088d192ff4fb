/*
 * Base audit area holding name, key, sort index and used/customized flags, written to and read
 * from an aarea XML element. Derived types call the base Serialize and DeSerialize and add their
 * own attributes to the same element. Deriving from MarshalByRefObject lets instances be passed by
 * reference across application domain boundaries. Errors are traced and swallowed.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable]
    public class BaseAuditArea : MarshalByRefObject, IAuditArea
    {
        #region Constructors

        /// <summary>
        /// Index starts at -1 here, but DeSerialize falls back to 0 when the index attribute is
        /// missing or unparsable, so the two defaults differ.
        /// </summary>
        public BaseAuditArea()
        {
            Index = -1;
            Name = string.Empty;
            Key = string.Empty;
            IsCustomized = false;
            IsUsed = false;
        }

        #endregion

        #region Properties

        public string Name
        {
            get;
            set;
        }

        public string Key
        {
            get;
            set;
        }

        public bool IsCustomized
        {
            get;
            set;
        }

        public bool IsUsed
        {
            get;
            set;
        }

        //Used for Sorting.
        public int Index
        {
            get;
            set;
        }

        #endregion

        #region Overriden Methods

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Takes only the root element's key attribute; blank or whitespace input returns early. A
        /// null string throws on Trim, and the exception is traced.
        /// </summary>
        public void ReadMetaDataXML(string metaDataXML)
        {
            try
            {
                if (metaDataXML.Trim() == string.Empty)
                {
                    return;
                }
                System.Xml.XmlDocument docMetaData = new System.Xml.XmlDocument();

                docMetaData.LoadXml(metaDataXML);

                this.Key = docMetaData.DocumentElement.GetAttribute("key");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Writes name, key, issued and index, for example Index 3 as "3". IsCustomized is not
        /// written here; AuditAreaData adds it as iscust. Returns null if anything throws.
        /// </summary>
        public virtual System.Xml.XmlNode Serialize(System.Xml.XmlDocument xDoc)
        {
            try
            {
                //create the root node
                System.Xml.XmlNode nodeVal = xDoc.CreateNode(System.Xml.XmlNodeType.Element, "aarea", "");

                //now create our attributes and add them
                System.Xml.XmlAttribute attrib = xDoc.CreateAttribute("name");
                attrib.Value = this.Name;
                nodeVal.Attributes.Append(attrib);

                attrib = xDoc.CreateAttribute("key");
                attrib.Value = this.Key;
                nodeVal.Attributes.Append(attrib);

                attrib = xDoc.CreateAttribute("issued");
                attrib.Value = this.IsUsed.ToString();
                nodeVal.Attributes.Append(attrib);

                attrib = xDoc.CreateAttribute("index");
                attrib.Value = this.Index.ToString();
                nodeVal.Attributes.Append(attrib);

                //now return our node
                return nodeVal;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Missing attributes read as empty strings; issued then falls back to false and index to
        /// 0. IsCustomized is left unchanged here.
        /// </summary>
        public virtual void DeSerialize(System.Xml.XmlElement xNode)
        {
            try
            {
                //our base data fields
                this.Name = xNode.GetAttribute("name");
                this.Key = xNode.GetAttribute("key");
                this.IsUsed = CommonFunctions.GetBoolSafely(xNode.GetAttribute("issued"), false);
                this.Index = CommonFunctions.GetIntSafely(xNode.GetAttribute("index"), 0);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
