/*
 * Keeps an ordered list of workpaper definitions and converts the whole list to a wpdefnlist XML
 * element and back, with one child per definition produced by that definition's own Serialize or
 * Deserialize. Lookups go by reference tag through the string indexer or by InstanceID through
 * SearchBasedOnInstanceId; each returns the first match or null. The list is also its own
 * comparer: SortByNameAndCategory stores a mode in SortType and passes the list to Sort, which
 * calls Compare. Clone copies each definition with that definition's Clone, so the copies share
 * reference detail lists with the originals.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseWorkpaperDefinitionList : List<BaseWorkpaperDefinition>, IComparer<BaseWorkpaperDefinition>
    {
        #region Public Properties

        /// <summary>
        /// Returns the first definition whose ReferenceTag matches according to IsStringEqual, or
        /// null when nothing matches or the list is empty.
        /// </summary>
        public BaseWorkpaperDefinition this[string wpRefTag]
        {
            get
            {
                return
                    ((0 == Count) ? null : Find(delegate(BaseWorkpaperDefinition workpaperDefination)
                                                    {
                                                        return
                                                           ExtentionMethods.IsStringEqual(
                                                              workpaperDefination.ReferenceTag, wpRefTag);
                                                    }));
            }
        }

        #endregion Public Properties

        #region public methods

        /// <summary>
        /// The wpdefnlist element is built in a new document but never appended to it; only its
        /// OuterXml text is returned.
        /// </summary>
        public string Serialize()
        {
            try
            {
                XmlDocument xDocument = new XmlDocument();
                return Serialize(ref xDocument).OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public XmlNode Serialize(ref XmlDocument xDocument)
        {
            try
            {
                XmlNode xNode = xDocument.CreateNode(XmlNodeType.Element, "wpdefnlist", string.Empty);
                if (xNode != null)
                {
                    foreach (BaseWorkpaperDefinition workpaperDefination in this)
                    {
                        xNode.AppendChild(workpaperDefination.Serialize(xDocument));
                    }
                }
                return xNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Adds the parsed definitions after any entries already present rather than replacing
        /// them. A null or empty string adds nothing.
        /// </summary>
        public void Deserialize(string sXML)
        {
            try
            {
                if (string.IsNullOrEmpty(sXML))
                {
                    return;
                }
                XmlDocument xDocument = new XmlDocument();
                xDocument.LoadXml(sXML);
                Deserialize(xDocument);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(sXML);
                throw;
            }
        }

        /// <summary>
        /// Looks for a wpdefnlist child of the given node, so an XmlDocument whose root element is
        /// wpdefnlist works directly. Every child node adds an entry, and a child that is not an
        /// element, such as a comment, adds a definition left at constructor defaults. If a child
        /// fails to parse, entries added before it remain in the list.
        /// </summary>
        public void Deserialize(XmlNode xmlNode)
        {
            BaseWorkpaperDefinition workpaperDefination = null;

            try
            {
                XmlNode xNode = null;
                if (xmlNode == null)
                {
                    return;
                }

                xNode = xmlNode.SelectSingleNode("wpdefnlist");
                if (xNode != null)
                {
                    foreach (XmlNode workpaperNode in xNode.ChildNodes)
                    {
                        workpaperDefination = new BaseWorkpaperDefinition();

                        if (workpaperNode is XmlElement)
                        {
                            workpaperDefination.Deserialize(workpaperNode as XmlElement);
                        }

                        Add(workpaperDefination);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xmlNode.OuterXml);
                throw;
            }
        }

        public string InfoSerialize()
        {
            try
            {
                XmlDocument xDocument = new XmlDocument();
                XmlNode xNode = InfoSerialize(ref xDocument);
                if (null != xNode)
                {
                    return xNode.OuterXml;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Uses InfoSerialize for entries that are WorkpaperDefination instances and the plain
        /// Serialize for all others, so one list can mix both element forms.
        /// </summary>
        public XmlNode InfoSerialize(ref XmlDocument xDocument)
        {
            try
            {
                XmlNode xNode = xDocument.CreateNode(XmlNodeType.Element, "wpdefnlist", string.Empty);
                if (xNode != null)
                {
                    foreach (BaseWorkpaperDefinition workpaperDefination in this)
                    {
                        if(workpaperDefination is Galdalin.KnowledgeCoach.Interface.WorkpaperDefination)
                        {
                            xNode.AppendChild(((Galdalin.KnowledgeCoach.Interface.WorkpaperDefination)workpaperDefination).InfoSerialize(xDocument));
                        }
                        else
                        {
                            xNode.AppendChild(workpaperDefination.Serialize(xDocument));
                        }
                    }
                }
                return xNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #region IComparer<BaseWorkpaperDefinition> Members

        /// <summary>
        /// With a SortType that neither case matches, including the default 0 unless that equals a
        /// SortingFormat value, every pair compares equal. An exception, such as a null item, is
        /// traced and the pair also compares equal. Example for NAMEGROUP: two entries in group A
        /// compare by WorkpaperName, while group A sorts before group B whatever the names are.
        /// </summary>
        public int Compare(BaseWorkpaperDefinition x, BaseWorkpaperDefinition y)
        {
            int val = 0;
            try
            {
                switch (SortType)
                {
                    case (int)SortingFormat.NAME:
                        val = string.Compare(x.WorkpaperName, y.WorkpaperName);
                        break;

                    case (int)SortingFormat.NAMEGROUP:
                        val = string.Compare(x.GroupID, y.GroupID);
                        if (val == 0)
                        {
                            val = string.Compare(x.WorkpaperName, y.WorkpaperName);
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return val;
        }

        #endregion IComparer<BaseWorkpaperDefinition> Members

        #region private fields

        /// <summary>
        /// SortType is set only by SortByNameAndCategory and keeps its last value for later Compare
        /// calls.
        /// </summary>
        private int SortType;

        #endregion private fields

        public BaseWorkpaperDefinition SearchBasedOnInstanceId(Guid wpInstanceId)
        {
            try
            {
                return this.Find(delegate(BaseWorkpaperDefinition workpaperDefination)
            {
                    return (workpaperDefination.InstanceID.Equals(wpInstanceId));
              });
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public void SortByNameAndCategory()
        {
            SortType = (int)SortingFormat.NAMEGROUP;
            this.Sort(this);
        }
        /// <summary>
        /// If cloning an entry throws, the error is traced and the clones made before it are
        /// returned as a shorter list.
        /// </summary>
        public BaseWorkpaperDefinitionList Clone()
        {
            var clonedObject = new BaseWorkpaperDefinitionList();

            try
            {
                foreach (BaseWorkpaperDefinition wpDefn in this)
                {
                    BaseWorkpaperDefinition wpDefnTemp = wpDefn.Clone();
                    clonedObject.Add(wpDefnTemp);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return clonedObject;
        }
        #endregion public methods
    }
}
