using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common
{
    /// <summary>
    /// MetadataBaseDataContract is the base data contract referred in CatalogManager service for adding metadata for items.
    /// The members additionalInformation and entityType should always be included in any derived class.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/", IsNullable = true)]
    [XmlInclude(typeof(ClientMetadataDataContract))]
    [KnownType(typeof(ClientMetadataDataContract))]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/")]
    public class MetadataBaseDataContract
    {
        /// <summary>
        /// Gets or sets the collection additional information.
        /// </summary>
        /// <value>The collection additional information.</value>
        [XmlElement]
        [DataMember]
        public List<KeyValuePair> AdditionalInformation { get; set; }

        /// <summary>
        /// Gets or sets the type of the entity.
        /// </summary>
        /// <value>The type of the entity.</value>
        [XmlElement]
        [DataMember]
        public Int32 EntityType { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override string ToString()
        {
            string strRet;

            try
            {
                // If AdditionalInformation is null, this throws and the catch returns the
                // exception text instead. List.ToString gives the type name, not the items.
                strRet = " AdditionalInformation: " + AdditionalInformation.ToString()
                        + "\n EntityType: " + EntityType.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                strRet = e.ToString();
            }

            return strRet;
        }
    }

    /// <summary>
    /// This represents the complete set of metadata for an item of type Client.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/", IsNullable = true)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/")]
    [XmlType(AnonymousType = true, Namespace = "http://www.melrilix.com/galdalin.net/psi/")]
    public class ClientMetadataDataContract : MetadataBaseDataContract
    {
        /// <summary>
        /// Gets or sets the name line1.
        /// </summary>
        /// <value>The name line1.</value>
        [XmlElement]
        [DataMember]
        public string NameLine1 { get; set; }

        /// <summary>
        /// Gets or sets the name line2.
        /// </summary>
        /// <value>The name line2.</value>
        [XmlElement]
        [DataMember]
        public string NameLine2 { get; set; }

        /// <summary>
        /// Gets or sets the Federal Id
        /// </summary>
        /// <value>The Federal Id.</value>
        [DataMember]
        [XmlElement]
        public string FederalId { get; set; }

        /// <summary>
        /// Gets or sets A unique ID identifying a client.
        /// </summary>
        /// <value>The unique client tax ID.</value>
        [XmlElement]
        [DataMember]
        public string ClientID { get; set; }

        /// <summary>
        /// Gets or sets the sub client ID of the client.
        /// </summary>
        /// <value>The client sub ID.</value>
        [DataMember]
        [XmlElement]
        public string ClientSubID { get; set; }

        /// <summary>
        /// Gets or sets the sort name.
        /// </summary>
        /// <value>The sort name.</value>
        [DataMember]
        [XmlElement]
        public string SortName { get; set; }

        /// <summary>
        /// Gets or sets the type of the client.
        /// </summary>
        /// <value>The type of the client.</value>
        [DataMember]
        [XmlElement]
        public string ClientType { get; set; }

        /// <summary>
        /// Returns An System.String that represents the current System.Object.
        /// </summary>
        /// <returns>A string that represents the current object</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override string ToString()
        {
            try
            {
                // Null members simply concatenate as empty, so this path does not throw on nulls.
                return   " NameLine1: " + NameLine1 + "\n NameLine2: " + NameLine2
                        + "\n ClientID: " + ClientID + "\n FederalID: " + FederalId
                        + "\n ClientSubID: " + ClientSubID + "\n SortName: " + SortName
                        + "\n ClientType: " + ClientType + "\n";
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }
    }

    /// <summary>
    /// KeyValuePair is a generic class used for describing the additional information for a catalog item
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/", IsNullable = true)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MELRILIX.Galdalin.PSI.Foundation.Consumer.Workstream")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.datacontract.org/2004/07/MELRILIX.Galdalin.PSI.Foundation.Consumer.Workstream")]
    public class KeyValuePair
    {
        /// <summary>
        /// This class is serialized through the data contract names "key" and "val", and through
        /// the public properties for XmlSerializer.
        /// </summary>
        private string key;
        private string val;

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        [DataMember(Name = "key")]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [DataMember(Name = "val")]
        public string Value
        {
            get { return val; }
            set { val = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyValuePair"/> class.
        /// </summary>
        public KeyValuePair()
        {
            // This assigns the fields to themselves, so both values stay null.
            Key = key;
            Value = val;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyValuePair"/> class.
        /// </summary>
        /// <param name="NewValue">The new value.</param>
        /// <param name="NewDescription">The new description.</param>
        public KeyValuePair(string NewValue, string NewDescription)
        {
            // The first argument becomes Key and the second becomes Value, despite the parameter
            // names.
            Key = NewValue;
            Value = NewDescription;
        }
    }
}
