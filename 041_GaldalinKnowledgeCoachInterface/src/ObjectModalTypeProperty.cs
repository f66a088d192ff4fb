using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// handling extra properties for cell helper object
    /// </summary>
    public class ObjectModalTypeProperty : IDisposable
    {
        #region Constructor

        /// <summary>
        /// Default Constructor for ObjectModalTypeProperty.
        /// </summary>
        public ObjectModalTypeProperty()
        {
            Name = string.Empty;
            this.Attributes = new Dictionary<string, string>();
        }

        /// <summary>
        /// Constructor for ObjectModalTypeProperty.
        /// </summary>
        /// <param name="typePropertyNode">typePropertyNode</param>
        public ObjectModalTypeProperty(XmlNode typePropertyNode)
        {
            Name = string.Empty;
            this.Attributes = new Dictionary<string, string>();
            Load(typePropertyNode);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Holds information about the Name
        /// </summary>
        public string Name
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
        #endregion
        #region Methods

        /// <summary>
        /// Gets the attribute value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public string GetAttributeValue(string key)
        {
            try
            {
                if (Attributes.ContainsKey(key.Trim().ToUpper()))
                {
                    return Attributes[key.Trim().ToUpper()];
                }
                return string.Empty;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns true if the property has the given attribute
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public bool HasAttribute(string key)
        {
            return Attributes.ContainsKey(key.Trim().ToUpper());
        }

        /// <summary>
        /// Load all the information about the ObjectModalTypeProperty
        /// </summary>
        /// <param name="propertyNode">Xml property node</param>
        private void Load(XmlNode propertyNode)
        {
            try
            {
                if (this.Attributes == null)
                {
                    this.Attributes = new Dictionary<string, string>();
                }
                if (propertyNode != null)
                {
                    //Load all the attributes of the type
                    foreach (XmlAttribute attribute in propertyNode.Attributes)
                    {
                        if (!this.Attributes.ContainsKey(attribute.Name.Trim().ToUpper()))
                        {
                            this.Attributes.Add(attribute.Name.Trim().ToUpper(), attribute.Value);
                        }
                    }
                }
                //Load the name of the type
                if (propertyNode != null && propertyNode.Attributes != null && propertyNode.Attributes["name"] != null)
                {
                    Name = propertyNode.Attributes["name"].Value;
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }


        /// <summary>
        ///This function will clone the current ObjectModalTypeProperty object
        /// </summary>
        /// <returns>ObjectModalTypeProperty</returns>
        public ObjectModalTypeProperty Clone()
        {
            try
            {
                ObjectModalTypeProperty objModalProp = new ObjectModalTypeProperty();
                objModalProp.Name = this.Name;
                objModalProp.Attributes = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> keyValue in this.Attributes)
                {
                    objModalProp.Attributes.Add(keyValue.Key, keyValue.Value);
                }
                return objModalProp;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return null;
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Attributes.Clear();
                this.Attributes = null;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, GetType().FullName);
        }
    }
}
