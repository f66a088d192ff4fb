using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tax
{
    ///<summary>
    ///This class inherits from BaseTaxReturnDC and adds some specific
    ///fields for Foundation return related
    ///</summary>   
    [Serializable]
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/tax/", IsNullable = false)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/tax/", Name = "FoundationTaxReturnDC")]
    public class FoundationTaxReturnDC : BaseTaxReturnDC
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is successful.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is successful; otherwise, <c>false</c>.
        /// </value>
        [DataMember, XmlElement] 
        public bool IsSuccessful { get; set; }

        #region Methods

        /// <summary>
        /// Prints only the flag; the inherited TaxReturnParameters and system ids are not shown.
        /// </summary>
        public override string ToString()
        {
            return " IsSuccessful: " + this.IsSuccessful.ToString();
        }

        #endregion
    }
}
