using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.WinForms;
using Galdalin.KnowledgeCoach.Composite.CommonLibrary.CommandLib;
using Galdalin.KnowledgeCoach.Composite.CommonLibrary.SDK;
using Galdalin.KnowledgeCoach.Composite.CommonLibrary.UIControlLib;
using Galdalin.KnowledgeCoach.Composite.CommonLibrary.WorkpaperComponent;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// handling extra properties for cell helper object
    /// </summary>
    public class ObjectModalType : IDisposable
    {
        #region Constructor

        /// <summary>
        /// Default Constructor for ObjectModalType.
        /// </summary>
        /// <param name="objectModelType">Type of object model</param>
        /// <param name="titleID">Title Id</param>
        public ObjectModalType(BaseObjectModalTypes objectModelType, string titleID, XmlNode typeNode)
        {
            //Load object from the type Name
            Load(objectModelType, titleID, typeNode, true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Holds information about the ModalTypeNode
        /// </summary>
        public XmlNode ModalTypeNode
        {
            get;
            set;
        }

        /// <summary>
        /// Holds information about the Attributes
        /// </summary>
        public Dictionary<string, string> Attributes
        {
            get;
            set;
        }

        /// <summary>
        /// Holds information about the Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Holds information about the Properties
        /// </summary>
        public List<ObjectModalTypeProperty> Properties
        {
            get;
            set;
        }

        /// <summary>
        /// Holds information about the ChildModalTypes
        /// </summary>
        public BaseObjectModalTypes ChildModalTypes
        {
            get;
            set;
        }

        #endregion

        #region Methods and Functions
        /// <summary>
        /// Load all the type form the XML configuration files
        /// </summary>
        /// <param name="objectModelType">Type of object model</param>
        /// <param name="titleID">Title Id</param>
        private void Load(BaseObjectModalTypes objectModelType, string titleID, XmlNode typeNode, Boolean bIsDerivedType)
        {
            // Any failure below, such as a missing "name" attribute on a derived type, is only
            // traced, so the object can come back half loaded rather than throwing.
            try
            {
                // A null node leaves Name, Attributes and Properties unset, so callers can see
                // nulls here.
                if (typeNode == null)
                {
                    return;
                }
                XmlNodeList propertyNodeCollection = typeNode.SelectNodes("node");
                ObjectModalTypeProperty modalTypeProp = null;

                // Only the outermost call takes the name; the recursive calls for base types pass
                // false so the derived type keeps its own name.
                if (bIsDerivedType)
                    Name = typeNode.Attributes["name"].Value;

                // Attributes and Properties are created only once so that the recursive base-type
                // loads add to the same collections.
                if (this.Attributes == null)
                {
                    this.Attributes = new Dictionary<string, string>();
                }
                //Load all the attributes of the trype
                if (this.Properties == null)
                {
                    this.Properties = new List<ObjectModalTypeProperty>();
                }

                // Attribute keys are trimmed and upper-cased, so lookups must use the same form.
                // The first value for a key wins, and because the derived type loads before its
                // base, derived attributes override base ones.
                foreach (XmlAttribute attribute in typeNode.Attributes)
                {
                    if (!this.Attributes.ContainsKey(attribute.Name.Trim().ToUpper()))
                    {
                        this.Attributes.Add(attribute.Name.Trim().ToUpper(), attribute.Value);
                    }
                }
                // Load all the properties of the type
                foreach (XmlNode node in propertyNodeCollection)
                {
                    modalTypeProp = new ObjectModalTypeProperty(node);
                    this.Properties.Add(modalTypeProp);
                }
                // if its the derived type then save the node tree
                if (bIsDerivedType)
                {
                    ModalTypeNode = typeNode;
                }
                ObjectModalType modalTypeBase = null;
                // Load the base type if its available else do not load
                if (typeNode.Attributes["basetype"] != null)
                {
                    if (objectModelType.TryGetValue(typeNode.Attributes["basetype"].Value.Trim().ToUpper(), out modalTypeBase))
                    {
                        Load(objectModelType, titleID, modalTypeBase.ModalTypeNode, false);
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Dispose all Resource
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ModalTypeNode = null;
                if (this.Attributes != null)
                {
                    this.Attributes.Clear();
                }
                this.Attributes = null;
                if (this.Properties != null)
                {
                    this.Properties.Clear();
                }
                this.Properties = null;
                if (this.ChildModalTypes != null)
                {
                    this.ChildModalTypes.Dispose();
                }
                this.ChildModalTypes = null;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion
    }
}
