/*
 * Holds a cell's drilldown tokens and round-trips them through XML. A celltokens element carries
 * the Dirty and RefreshToken flags, and each token sits in a celltoken wrapper holding the token's
 * own ctkn XML. The string forms add a tkninfo root; the XmlNode forms leave placement to the
 * caller. Tokens are found by Id, or by Id or Text when drilldown info is merged. AppendToken
 * marks the list Dirty, while plain Add does not.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// List of cell data tokens.
    /// </summary>
    public class CellDataTokenList : List<CellDataToken>, IDisposable
    {
        /// <summary>
        /// Property to denote whether the worksheet is the model is dirty.
        /// </summary>
        public bool Dirty { get; set; }
        /// <summary>
        /// Property to denote whether this cell token has to recalcualted or not.
        /// </summary>
        public bool RefreshToken { get; set; }

        public bool CanLoadFromSourceData { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CellDataTokenList()
        {
            this.Dirty = false;
            this.RefreshToken = false;

            this.CanLoadFromSourceData = false;
        }

        /// <summary>
        /// Serialize to Xml
        /// </summary>
        /// <param name="xDocument"></param>
        /// <returns></returns>
        public System.Xml.XmlNode Serialize(XmlDocument xDocument)
        {
            XmlNode xNode = null;

            try
            {
                // The node is created but not attached to xDocument, so the caller must append it.
                // If a later step throws, the partly built node is still returned.
                xNode = xDocument.CreateNode(XmlNodeType.Element, "celltokens", string.Empty);
                XmlAttribute xAttribute = xDocument.CreateAttribute("dirty");
                xAttribute.Value = this.Dirty.ToString();
                xNode.Attributes.Append(xAttribute);
                xAttribute = xDocument.CreateAttribute("reftoken");
                xAttribute.Value = this.RefreshToken.ToString();
                xNode.Attributes.Append(xAttribute);

                foreach (CellDataToken data in this)
                {
                    // The celltoken wrapper is needed because CellDataToken.Deserialize looks for
                    // ctkn as a child of the document element. On load, node.OuterXml makes
                    // celltoken that element.
                    XmlNode xCellDataTokenNode = xDocument.CreateElement("celltoken");
                    xCellDataTokenNode.InnerXml = data.Serialize();
                    xNode.AppendChild(xCellDataTokenNode);
                }
            } catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return xNode;
        }
        /// <summary>
        /// Serialize to Xml String.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            XmlDocument xDocument = new XmlDocument();
            try
            {
                // The result is a tkninfo root holding celltokens, with dirty and reftoken written
                // as True or False, and one celltoken per token. Deserialize(string) reads it back
                // because tkninfo becomes its document element.
                XmlNode rootNode = xDocument.CreateNode(XmlNodeType.Element, "tkninfo", string.Empty);
                XmlNode xNode = xDocument.CreateNode(XmlNodeType.Element, "celltokens", string.Empty);
                rootNode.AppendChild(xNode);
                xDocument.AppendChild(rootNode);
                XmlAttribute xAttribute = xDocument.CreateAttribute("dirty");
                xAttribute.Value = this.Dirty.ToString();
                xNode.Attributes.Append(xAttribute);
                xAttribute = xDocument.CreateAttribute("reftoken");
                xAttribute.Value = this.RefreshToken.ToString();
                xNode.Attributes.Append(xAttribute);

                foreach (CellDataToken data in this)
                {
                    XmlNode xCellDataTokenNode = xDocument.CreateElement("celltoken");
                    xCellDataTokenNode.InnerXml = data.Serialize();
                    xNode.AppendChild(xCellDataTokenNode);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // On failure this returns whatever part of the document was built, which may be an
            // empty string.
            return xDocument.InnerXml;
        }
        /// <summary>
        /// De serialize.
        /// </summary>
        /// <param name="xmlNode"></param>
        public void Deserialize(XmlNode xmlNode)
        {
            XmlNodeList celldataTokenNodeList = null;
            XmlElement xmlElement = null;
            try
            {
                if (xmlNode != null)
                {
                    // xmlNode must be the parent of celltokens, not celltokens itself. Loaded
                    // tokens are appended to any tokens already in the list.
                    celldataTokenNodeList = xmlNode.SelectNodes("celltokens/celltoken");
                    xmlElement = xmlNode.SelectSingleNode("celltokens") as XmlElement;

                    // Without a celltokens element, both flags keep their current values.
                    if (xmlElement != null)
                    {
                        this.Dirty = CommonFunctions.GetBoolSafely(xmlElement.GetAttribute("dirty"), false);
                        this.RefreshToken = CommonFunctions.GetBoolSafely(xmlElement.GetAttribute("reftoken"), false);

                    }

                    if (celldataTokenNodeList != null)
                    {
                        foreach (XmlNode node in celldataTokenNodeList)
                        {
                            CellDataToken celldata = new CellDataToken();
                            celldata.Deserialize(node.OuterXml);
                            // A token whose ctkn could not be read keeps the empty Id from its
                            // constructor and is dropped.
                            if (celldata.Id != null && celldata.Id != string.Empty)
                            {
                                this.Add(celldata);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// De serialize the node to XML.
        /// </summary>
        /// <param name="strXml"></param>
        public void Deserialize(string strXml)
        {
            XmlNode xmlNode = null;
            XmlElement xmlElement = null;
            try
            {
                // A null or empty string leaves the list and flags unchanged. Otherwise the
                // document element is handled exactly as Deserialize(XmlNode) handles its node.
                if (!String.IsNullOrEmpty(strXml))
                {
                    XmlDocument tempxml = new XmlDocument();
                    tempxml.LoadXml(strXml);
                    xmlNode = tempxml.DocumentElement;
                }
                if (xmlNode != null)
                {
                    XmlNodeList celldataTokenNodeList = xmlNode.SelectNodes("celltokens/celltoken");
                    xmlElement = xmlNode.SelectSingleNode("celltokens") as XmlElement;

                    if (xmlElement != null)
                    {
                        this.Dirty = CommonFunctions.GetBoolSafely(xmlElement.GetAttribute("dirty"), false);
                        this.RefreshToken = CommonFunctions.GetBoolSafely(xmlElement.GetAttribute("reftoken"), false);

                    }

                    if (celldataTokenNodeList != null)
                    {
                        foreach (XmlNode node in celldataTokenNodeList)
                        {
                            CellDataToken celldata = new CellDataToken();
                            celldata.Deserialize(node.OuterXml);
                            if (celldata.Id != null && celldata.Id != string.Empty)
                            {
                                this.Add(celldata);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get cell data token for the given id.
        /// </summary>
        public CellDataToken this[string strCellTokenID]
        {
            get
            {
                // Returns the first token whose Id matches, or null when none does.
                return Find(delegate (CellDataToken pred)
                {
                    return pred.Id.IsStringEqual(strCellTokenID);
                });
            }
        }

        /// <summary>
        /// Update the given celldata token in this list.
        /// </summary>
        /// <param name="changedCellDataToken"></param>
        public void UpdateCellDataToken(CellDataToken changedCellDataToken)
        {
            try
            {
                foreach (CellDataToken cellData in this)
                {
                    // Every token that matches by Id or by Text is updated, so one change can
                    // reach several tokens.
                    if (cellData.Id.IsStringEqual(changedCellDataToken.Id) ||
                        cellData.Text.IsStringEqual(changedCellDataToken.Text))
                    {
                        // Both tokens must carry DrillDownActionData. Otherwise a cast gives null,
                        // the loop throws, and the catch ends the update for any tokens not yet
                        // visited.
                        DrillDownActionData originalDrillDownActionData = cellData.CellRegionAction.ActionData as DrillDownActionData;
                        DrillDownActionData drillDownActionData = changedCellDataToken.CellRegionAction.ActionData as DrillDownActionData;
                        foreach (DrillDownInfo drillDownInfo in drillDownActionData.DrillDownInfoList)
                        {
                            originalDrillDownActionData.UpdateDrillDownInfo(drillDownInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Disposes each token, which drops its region action, then empties the list.
        /// </summary>
        public new void Dispose()
        {
            try
            {
                foreach (CellDataToken cellDataToken in this)
                {
                    cellDataToken.Dispose();
                }
                Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Append token to this list
        /// </summary>
        /// <param name="cellDataToken"></param>
        public void AppendToken(CellDataToken cellDataToken)
        {
            try
            {
                if (cellDataToken != null)
                {
                    this.Add(cellDataToken);
                    // Tokens added through Add, including those loaded by Deserialize, leave Dirty
                    // as it was.
                    this.Dirty = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
    }
}
