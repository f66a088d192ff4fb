using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// A class that maintains information about the dropdown combobox in workpaper guiding sheet
    /// </summary>
    public class OptionData : IDisposable
    {
        #region Constructor

        /// <summary>
        /// Overloaded constructor of OptionData.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="itemType">Type of the item.</param>
        public OptionData(string text, FlotieItemType itemType)
        {
            Create(text, false, itemType);
        }

        /// <summary>
        /// Overloaded contructor of OptionData.
        /// </summary>
        /// <param name="text">The text.</param>
        public OptionData(string text)
        {
            Create(text, false, FlotieItemType.Default);
        }

        /// <summary>
        /// A overloaded constructor which would not take any parameter.
        /// </summary>
        public OptionData()
        {
            Create(string.Empty, false, FlotieItemType.Default);
        }

        /// <summary>
        /// Overloaded contructor of OptionData.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="text">Text</param>
        public OptionData(string ID, string text)
        {
            Create(ID, text, false, FlotieItemType.Default);
        }

        /// <summary>
        /// Overloaded contructor of OptionData.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="text">Text</param>
        /// <param name="itemType">Item Type</param>
        public OptionData(string ID, string text, FlotieItemType itemType)
        {
            Create(ID, text, false, itemType);
        }

        /// <summary>
        /// Create the instance of OptionData.
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="isSelected">Is Selected.</param>
        /// <param name="itemType">Item Type.</param>
        private void Create(string text, Boolean isSelected, FlotieItemType itemType)
        {
            try
            {
                this.Text = text;
                this.IsSelected = false;
                this.ItemType = itemType;
                this.TextKey = string.Empty;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        /// <summary>
        /// Create the instance of OptionData.
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="text">Text</param>
        /// <param name="isSelected">Is Selected.</param>
        /// <param name="itemType">Item Type</param>
        private void Create(string ID, string text, Boolean isSelected, FlotieItemType itemType)
        {
            try
            {
                this.Id = ID;
                this.Text = text;
                this.IsSelected = false;
                this.ItemType = itemType;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Text.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the TextKey.
        /// </summary>
        public string TextKey
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is customized.
        /// </summary>
        /// <value><c>true</c> if this instance is customized; otherwise, <c>false</c>.</value>
        public bool IsCustomized
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type of the item.</value>
        public FlotieItemType ItemType
        {
            get;
            set;
        }

        #endregion 

        #region Methods

        /// <summary>
        /// Serializes the specified XML document.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <returns></returns>
        public XmlNode Serialize(ref XmlDocument xmlDocument)
        {
            try
            {
                XmlNode node = xmlDocument.CreateNode(XmlNodeType.Element, "celldata", string.Empty);

                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("id");
                xmlAttribute.Value = this.Id;
                node.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("txt");
                xmlAttribute.Value = this.Text;
                node.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("isselected");
                // Booleans are written as "True" or "False" and enum names as their text, which is
                // what Convert.ToBoolean and Enum.Parse accept on the way back.
                xmlAttribute.Value = this.IsSelected.ToString();
                node.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("itemtype");
                xmlAttribute.Value = this.ItemType.ToString();
                node.Attributes.Append(xmlAttribute);

                // Customized properties
                xmlAttribute = xmlDocument.CreateAttribute("iscustom");
                xmlAttribute.Value = this.IsCustomized.ToString();
                node.Attributes.Append(xmlAttribute);

                return node;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return null;
        }

        /// <summary>
        /// Deserializes the specified XML node.
        /// </summary>
        /// <param name="xmlNode">The XML Node.</param>
        public void Deserialize(XmlNode xmlNode)
        {
            try
            {
                if (xmlNode != null)
                {
                    this.Id = xmlNode.Attributes["id"].Value;
                    this.Text = xmlNode.Attributes["txt"].Value;
                    this.IsSelected = Convert.ToBoolean(xmlNode.Attributes["isselected"].Value);
                    this.ItemType = (FlotieItemType)Enum.Parse(typeof(FlotieItemType), xmlNode.Attributes["itemtype"].Value, true);
                    this.IsCustomized = Convert.ToBoolean(xmlNode.Attributes["iscustom"].Value);
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        /// <summary>
        /// Serializes the custom option.
        /// </summary>
        /// <returns>XElement</returns>
        public XElement SerializeCustomOption()
        {
            try
            {
                XElement element = new XElement("celldata",
                    new XAttribute("id", string.Empty),
                    new XAttribute("txt", this.Text),
                    new XAttribute("isselected", this.IsSelected.ToString()),
                    new XAttribute("itemtype", this.ItemType.ToString()),
                    new XAttribute("iscustom", this.IsCustomized.ToString()));
                            
                return element;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return null;
        }

        /// <summary>
        /// Deserializes the custom option.
        /// </summary>
        /// <param name="element">The element.</param>
        public void DeserializeCustomOption(XElement element)
        {
            try
            {
                if (element != null)
                {                    
                    // A missing attribute makes FirstOrDefault return null; the exception is
                    // caught and traced, and the later fields are left unchanged.
                    this.Text = element.Attributes("txt").FirstOrDefault().Value;
                    // Custom lists read booleans through GetBoolSafely with a default of false, so
                    // they are more lenient than Deserialize.
                    this.IsSelected = CommonFunctions.GetBoolSafely(element.Attributes("isselected").FirstOrDefault().Value, false);
                    this.ItemType = (FlotieItemType)Enum.Parse(typeof(FlotieItemType),
                        element.Attributes("itemtype").FirstOrDefault().Value, true);

                    // Customized properties
                    this.IsCustomized = CommonFunctions.GetBoolSafely(element.Attributes("iscustom").FirstOrDefault().Value, false);
                    // TextKey records the text as loaded, so later edits to Text can be told apart
                    // from the stored key.
                    this.TextKey = Text;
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
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
