/*
 * Holds a client configuration payload that can be read or written as XML or as a data contract.
 * It carries a list of configuration items and a second list of defaults. GetItem looks a key up
 * in the first list and falls back to the defaults, comparing names without regard to case.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace ELDETEC.LORDETRA.Web.API.Business.Collections.SRM
{
    [DataContract]
    [XmlRoot("ClientConfig")]
    public class ClientConfigResponseEntity
    {
        /// <summary>
        /// Both lists start empty; the JSON reader skips this constructor, so a list the payload
        /// leaves out stays null, and GetItem allows for that.
        /// </summary>
        public ClientConfigResponseEntity()
        {
            ConfigurationItems = new List<ConfigurationItemEntity>();
            DefaultConfigurationItems = new List<ConfigurationItemEntity>();
        }

        /// <summary>
        /// With EmitDefaultValue false, a null list is left out of data contract output instead of
        /// being written as null.
        /// </summary>
        [DataMember(Name = "ConfigurationItems", EmitDefaultValue = false)]
        [XmlArray("ConfigurationItems")]
        [XmlArrayItem("ConfigurationItem")]
        public List<ConfigurationItemEntity> ConfigurationItems { get; set; }

        [DataMember(Name = "DefaultConfigurationItems", EmitDefaultValue = false)]
        [XmlArray("DefaultConfigurationItems")]
        [XmlArrayItem("DefaultConfigurationItem")]
        public List<ConfigurationItemEntity> DefaultConfigurationItems { get; set; }

        public ConfigurationItemEntity GetItem(string Key)
        {
            // Name and Key are both upper-cased before comparing, so "timeout" matches "TIMEOUT".
            // A null Name on an item, or a null Key, throws from ToUpper.
            ConfigurationItemEntity Item = ConfigurationItems == null ? null : ConfigurationItems.Find(c1 => c1.Name.ToUpper() == Key.ToUpper());
            // Defaults are searched only when the first list has no match, so an item in
            // ConfigurationItems overrides a default with the same name. Null comes back when
            // neither list holds the key.
            if (Item == null && DefaultConfigurationItems != null)
                Item = DefaultConfigurationItems.Find(c1 => c1.Name.ToUpper() == Key.ToUpper());

            return Item;
        }
    }

    [DataContract]
    [XmlRoot("ConfigurationItem")]
    public class ConfigurationItemEntity
    {
        public ConfigurationItemEntity()
        {
        }

        [DataMember(Name = "ValueType")]
        [XmlElement("ValueType")]
        public string ValueType { get; set; }

        [DataMember(Name = "Name")]
        [XmlElement("Name")]
        public string Name { get; set; }

        [DataMember(Name = "Value")]
        [XmlElement("Value")]
        public string Value { get; set; }

        [DataMember(Name = "Default")]
        [XmlElement("Default")]
        public bool Default { get; set; }
    }
}
