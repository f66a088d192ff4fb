/*
 * Defines two XmlSerializer models for report XML, each usable as a root element with no
 * namespace. AddDropdownActions maps a Name attribute and any number of Item child elements.
 * PreFilter maps a Header attribute and a single Dropdown child element, whose shape is given by
 * PreFilterDropdown. Both types are plain get/set wrappers over private fields and contain no
 * logic.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Reports.XmlModels
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class AddDropdownActions
    {

        private string[] itemField;

        private string nameField;

        /// <summary>
        /// Each array entry becomes its own Item element directly under the parent, with no
        /// wrapping array element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Item")]
        public string[] Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <summary>
        /// Name is read from and written to an attribute on the root element and not a child
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class PreFilter
    {

        private PreFilterDropdown _dropdownField;

        private string _headerField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Header
        {
            get
            {
                return this._headerField;
            }
            set
            {
                this._headerField = value;
            }
        }

        /// <summary>
        /// Without an XML attribute, this property maps to a child element named Dropdown, holding
        /// the PreFilterDropdown's Name attribute and Item elements.
        /// </summary>
        public PreFilterDropdown Dropdown
        {
            get
            {
                return this._dropdownField;
            }
            set
            {
                this._dropdownField = value;
            }
        }
    }
}
