using System;
using System.Xml;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBSummary
{
    /// <summary>
    /// Constructs a Xml Document for the TBSummary
    /// Encapsulates the ConAttributeKey and ConAttributeValue attribute naming convention specific to TBSummary. Not generic.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Log(AttributePriority = 5, AttributeExclude=true)]
    internal class TBSummaryXmlBuilder
    {
        /// <summary>
        /// Every key/value node written by AddAttributeKeyVal uses these two attribute names, so
        /// readers of the summary XML depend on them staying as they are.
        /// </summary>
        private const string ConAttributeKey = "KEY";
        private const string ConAttributeValue = "VAL";
        readonly XmlDocument _xmlDoc;
        /// <summary>
        /// Holds the most recently created element. InitRoot and AddNode overwrite it on every
        /// call, so it is not a stable reference to any node.
        /// </summary>
        private XmlNode _xmlElementNode;
        private XmlNode _xmlRoot;

        /// <summary>
        /// Constructor
        /// </summary>
        internal TBSummaryXmlBuilder()
        {
            _xmlDoc = new XmlDocument();
            _xmlRoot = null;
            _xmlElementNode = null;
        }

        /// <summary>
        /// XmlRoot
        /// </summary>
        internal XmlNode XmlRoot
        {
            get { return _xmlRoot; }
        }

        /// <summary>
        /// Initializes a root node with the desired root name
        /// </summary>
        /// <param name="sRootName">The name of the root node to be created</param>
        /// <returns>Returns the root node</returns>
        internal XmlNode InitRoot(string sRootName)
        {
            // Create the desired root
            _xmlElementNode = _xmlDoc.CreateNode(XmlNodeType.Element, sRootName, string.Empty);
            // Append this root node to the document as the root node
            _xmlRoot = _xmlDoc.AppendChild(_xmlElementNode);
            // Calling InitRoot a second time throws, because XmlDocument allows only one document
            // element.
            return _xmlRoot;
        }

        /// <summary>
        /// Insert a node under the specified parent
        /// </summary>
        /// <param name="oParentNode">The parent node</param>
        /// <param name="sNodeName">Node to be added</param>
        /// <param name="sNodeValue">(Optional) Node value</param>
        /// <returns>The Xml node</returns>
        internal XmlNode AddNode(XmlNode oParentNode,
            string sNodeName, string sNodeValue = "")
        {
            // Create new node
            _xmlElementNode = _xmlDoc.CreateNode(XmlNodeType.Element, sNodeName, string.Empty);
            // Attach the value to the node, if any
            if (!string.IsNullOrEmpty(sNodeValue))
            {
                _xmlElementNode.InnerText = sNodeValue;
            }
            // Return the newly created node
            return oParentNode.AppendChild(_xmlElementNode);
        }

        /// <summary>
        /// Adds an attribute to the desired Xml node
        /// </summary>
        /// <param name="oParentNode">The node to which the attribute will be added</param>
        /// <param name="sAttributeName">The name of the attribute</param>
        /// <param name="sAttributeValue">The value of the attribute</param>
        /// <returns>The Xml attribute</returns>
        internal XmlAttribute AddAttribute(XmlNode oParentNode,
            string sAttributeName, string sAttributeValue)
        {
            XmlAttribute xmlAttribute = _xmlDoc.CreateAttribute(sAttributeName);
            xmlAttribute.Value = sAttributeValue;

            // Attributes is null only for nodes that cannot carry attributes, such as a document
            // or text node. In that case the attribute is created and returned but never attached.
            if (oParentNode.Attributes != null)
            {
                // SetNamedItem replaces any attribute of the same name, so calling this twice with
                // one name overwrites the value rather than adding a duplicate.
                xmlAttribute = (XmlAttribute)oParentNode.Attributes.SetNamedItem(xmlAttribute);
            }
            xmlAttribute.Value = sAttributeValue;
            return xmlAttribute;
        }

        /// <summary>
        /// Creates an xml node with a Key, Val attribute
        /// </summary>
        /// <param name="oParentNode">Parent node to which the node will be attached</param>
        /// <param name="sNodeName">Name of the node</param>
        /// <param name="sKey">Key</param>
        /// <param name="sVal">Value</param>
        /// <returns>The Xml node with Key, Val attributes</returns>
        internal XmlNode AddAttributeKeyVal(XmlNode oParentNode,
            string sNodeName, 
            string sKey, string sVal)
        {
            // The node is created with no inner text, so the data lives only in the KEY and VAL
            // attributes.
            XmlNode xmlTbNode = AddNode(oParentNode, sNodeName); 
            AddAttribute(xmlTbNode, ConAttributeKey, sKey);
            AddAttribute(xmlTbNode, ConAttributeValue, sVal);
            return xmlTbNode;
        }

        /// <summary>
        /// String representation of the accumulated Xml nodes
        /// </summary>
        /// <returns>An Xml string of all the accumulated nodes</returns>
        internal string GetXmlString()
        {
            // Returns an empty string when InitRoot was never called and nothing was appended.
            return _xmlDoc.InnerXml;
        }

        /// <summary>
        /// Adds the trial balance and its subsidiary trial balances to the Xml
        /// </summary>
        /// <param name="oParentNode">Parent node to which the node will be attached</param>
        /// <param name="trialBalance">The trial balance whose info is added</param>
        internal void AddTBInfo(XmlNode oParentNode, ITrialBalanceEntity trialBalance)
        {
            // Add TB node
            var xmlTbNode = AddNode(oParentNode, "TB");
            //Add the TBs Index, Name, Type, Guid
            AddAttribute(xmlTbNode, "INDEX", trialBalance.Index);
            // Attributes are written in the order INDEX, NAME, TYPE, GUID, and that is the order
            // they appear in the output string.
            AddAttribute(xmlTbNode, "NAME", trialBalance.Name);
            // The enum is written as its integer value, not its name.
            AddAttribute(xmlTbNode, "TYPE", ((int)trialBalance.TrialBalanceType).ToString());
            AddAttribute(xmlTbNode, "GUID", (string)trialBalance.WorkpaperGuid);

            // Collect the subsidiary TBs
            var stbEntities = (
                from stb in trialBalance.Subsidiaries
                from tb in trialBalance.Binder.GetTrialBalanceWorkpapers()
                where tb.AlternateWorkpaperGuid == stb.SubsidiaryDocGuid
                select tb.GetAsTrialBalance())
                .OrderBy(i => i.Index).ThenBy(n => n.Name)
                .ToList();
            // SUBTBLIST is added only when at least one subsidiary resolves, so a trial balance
            // with no subsidiaries gets no empty list node. Each subsidiary recurses with no
            // visited set, so a subsidiary chain that loops back on itself would never end. The
            // query pairs every subsidiary with every trial balance workpaper, which costs
            // subsidiaries times workpapers comparisons.
            if (stbEntities.Any())
            {
                // Add another XmlNode to store subsidiary TBs
                var xmlSTbNode = AddNode(xmlTbNode, "SUBTBLIST");
                // Process each item in the above collection and add its info
                foreach (var entity in stbEntities)
                {
                    // Recursive call 
                    AddTBInfo(xmlSTbNode, entity);
                }
            }
        }
    }
}
