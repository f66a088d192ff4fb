using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Collections;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
    /// <summary>
    /// A named list of items kept as a "list" element in the workpaper document. The Items
    /// collection and the child "listItem" nodes must stay in step, so add and remove through this
    /// class rather than editing either side alone.
    /// </summary>
    public class WorkpaperList : WorkpaperBaseObject
    {
        private string m_strName = string.Empty;
        private ArrayList m_arrItems;

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public ArrayList Items
        {
            get { return m_arrItems; }
            set { m_arrItems = value; }
        }

        /// <summary>
        /// Builds a new list element with listID and name attributes. The element is created in the
        /// document but not attached to any parent here, so the caller must insert it.
        /// </summary>
        public WorkpaperList(XmlDocument xmlDoc, string strID, string strName)
            : base(strID, null)
        {// Create


            m_strName = strName;
            m_arrItems = new ArrayList();


            // Create the XML node for the list.
            XmlElement xmlNodeList = xmlDoc.CreateElement("list");

            // Set the attributes
            xmlNodeList.SetAttribute("listID", strID);
            xmlNodeList.SetAttribute("name", strName);

            // Assign the node to the base objects data node.
            this.XmlNodeData = xmlNodeList;
        }

        /// <summary>
        /// Load an existing workpaper list from file.
        /// </summary>
        public WorkpaperList(ref XmlNode nodeList)
            : base(ref nodeList, null)
        {// Reload
            // Load the data
            ReadFromXML();
        }




        /// <summary>
        /// Rebuilds Items from the "listItem" children, replacing whatever was there. A list node
        /// without a listID or name attribute throws a NullReferenceException, which is traced and
        /// rethrown.
        /// </summary>
        protected override void ReadFromXML()
        {// Manual data load
            try
            {// Manual data load

                // Set ID
                this.ID = XmlNodeData.Attributes.GetNamedItem("listID").Value;
                // Set name
                m_strName = XmlNodeData.Attributes.GetNamedItem("name").Value;


                // Select child list items.
                XmlNodeList childItems = XmlNodeData.SelectNodes(@"./listItem");

                // Clear List items
                if (m_arrItems == null)
                {
                    // This runs from the base constructor path before any field is set, so the
                    // collection may not exist yet. It is sized to the number of child nodes.
                    m_arrItems = new ArrayList(childItems.Count);
                }
                else
                {
                    // On a reload the old items are dropped so they are not added twice.
                    m_arrItems.Clear();
                }

                for (int i = 0; i < childItems.Count; i++)
                {
                    // Get child node.
                    XmlNode childList = childItems.Item(i);

                    // Create new list item, and load its data.
                    WorkpaperListItem childTag = new WorkpaperListItem(ref childList, this);

                    // Add to collection
                    m_arrItems.Add(childTag);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// Appends a new item both to the XML node and to Items, in the same order. Any failure is
        /// traced and returns null instead of throwing, so callers must check the result.
        /// </summary>
        public WorkpaperListItem InsertListItem(string strValue, string strValueWithMnemonic, bool bDefault)
        {
            try
            {
                foreach (WorkpaperListItem itemWpListItem in m_arrItems)
                {
                }

                // Get owner document
                XmlDocument docXml = this.XmlNodeData.OwnerDocument;

                // Create list item
                WorkpaperListItem workpaperListItem = new WorkpaperListItem(docXml, strValue, strValueWithMnemonic, bDefault, this);

                // Insert list item
                this.XmlNodeData.AppendChild(workpaperListItem.XmlNodeData);

                m_arrItems.Add(workpaperListItem);


                return workpaperListItem;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }


        /// <summary>
        /// A child object of this has had its node removed... Need to remove the 
        /// reference from the local collection.
        /// </summary>
        internal override void RemoveChild(WorkpaperBaseObject objChild)
        {
            try
            {
                // The exact type is compared, so a subclass of WorkpaperListItem would not be
                // removed from Items.
                if (objChild.GetType() == typeof(WorkpaperListItem))
                {// List item
                    // Remove the list item
                    m_arrItems.Remove(objChild);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }



        /// <summary>
        /// Children are removed one at a time from the front, and each is removed from Items only
        /// after its own node has gone. If a child throws, the items already removed stay removed
        /// and the rest stay in place.
        /// </summary>
        internal override void InternalRemove()
        {// Remove this item, without updating any child collections.
            try
            {
                // Items is not enumerated here because the collection changes on each pass.
                while (m_arrItems.Count > 0)
                {
                    WorkpaperListItem workpaperListItem = (WorkpaperListItem)m_arrItems[0];

                    // Delete the child object first.
                    workpaperListItem.InternalRemove();

                    // remove the item from the local collection (after its been removed from the node)
                    m_arrItems.RemoveAt(0);
                }


                // Remove the list from the collection.
                WorkpaperDataAccess.WorkpaperDAInstance.RemoveList(this.ID);
                // Then remove the node from its parent collection
                base.InternalRemove();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

    }
}
