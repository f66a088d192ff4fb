/*
 * XmlSerializer model for the dropdown nested inside PreFilter. It has no XmlRoot, so it describes
 * an element's shape and not a document root. It matches AddDropdownActions: a Name attribute plus
 * repeated Item elements.
 */
using System;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Reports.XmlModels
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class PreFilterDropdown
    {

        private string[] _itemField;

        private string _nameField;

        /// <summary>
        /// Item values appear as sibling Item elements in document order, with no enclosing list
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Item")]
        public string[] Item
        {
            get
            {
                return this._itemField;
            }
            set
            {
                this._itemField = value;
            }
        }

        /// <summary>
        /// Name maps to an attribute of the Dropdown element itself.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this._nameField;
            }
            set
            {
                this._nameField = value;
            }
        }
    }
}
