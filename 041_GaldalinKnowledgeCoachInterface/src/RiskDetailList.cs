/*
 * Keeps RiskDetail objects in a list and converts the whole list to and from one XML string with a
 * riskList root holding one riskdetail element per item. Serialize shares a single XmlDocument
 * with every item so their elements can be appended under that root. Deserialize hands each
 * riskdetail element to a new RiskDetail. Dispose disposes each item before emptying the list.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Defines the collection of Risk objects
    /// </summary>
    [Serializable]
    public class RiskDetailList : List<RiskDetail>, IDisposable
    {
        #region Public Members
        /// <summary>
        /// Serializes the RiskDetails into string
        /// </summary>
        /// <returns>XML String</returns>
        public string Serialize()
        {
            XmlDocument xmlDoc = new XmlDocument();

        

            try
            {
                XmlNode doc = null;
                XmlNode riskDetail = xmlDoc.CreateElement("riskList");

                foreach (RiskDetail element in this)
                {
                    doc = element.Serialize(ref xmlDoc);
                    riskDetail.AppendChild(doc);

                }

                // The root is attached only after every item has serialized. If any item throws,
                // the document stays empty and the method returns an empty string.
                xmlDoc.AppendChild(riskDetail);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // The document's InnerXml is the riskList element markup; no XML declaration is added.
            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Deserializes the XML to the risk list
        /// </summary>
        /// <param name="strXML"></param>
        public void Deserialize(string strXML)
        {
            XmlDocument doc = new XmlDocument();

            XmlNodeList nodeList = null;
            RiskDetail riskDetail = null;

            
            // Null or empty input leaves the list unchanged. Malformed XML is not caught here, so
            // LoadXml's exception reaches the caller. Parsed risks are appended after any existing
            // entries.
            if (strXML != null && strXML != string.Empty)
            {
                
                doc.LoadXml(strXML);

                nodeList = doc.SelectNodes("riskList/riskdetail");

                if ((nodeList != null) && (nodeList.Count > 0))
                {
                    foreach (XmlElement node in nodeList)
                    {
                        if (node != null)
                        {
                            riskDetail = new RiskDetail();
                            // RiskDetail.Deserialize traces its own errors instead of throwing, so
                            // a risk with missing elements is still added with whatever fields
                            // were read before the failure.
                            riskDetail.Deserialize(node);

                            if (riskDetail != null)
                            {
                                this.Add(riskDetail);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to Check the existance of Risk
        /// </summary>
        /// <param name="strRiskName">Risk Name</param>
        /// <returns>Boolean</returns>
        public bool ContainsRisk(string strRiskName)
        {
            try
            {
                // Returns at the first risk whose Name matches according to IsStringEqual; an
                // empty list gives false.
                foreach (RiskDetail element in this)
                {
                    if (element.Name.IsStringEqual(strRiskName) == true)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return false;
        }

       

        /// <summary>
        /// Dispose Resources
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                // Each risk is disposed before the list is emptied, so any RiskDetail still
                // referenced elsewhere is left with its lists and nested objects set to null.
                foreach (RiskDetail riskDetail in this)
                {
                    riskDetail.Dispose();
                }
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
