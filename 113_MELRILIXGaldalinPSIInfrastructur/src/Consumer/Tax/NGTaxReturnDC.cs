using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tax
{
    ///<summary>
    ///This class inherits from BaseTaxReturnDC and adds some specific
    ///fields for NG return related
    ///</summary>   
    [Serializable]
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/tax/", IsNullable = false)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/tax/", Name = "NGTaxReturnDC")]
    public class NGTaxReturnDC : BaseTaxReturnDC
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
        /// Like the Foundation variant, it shows only IsSuccessful and hides the inherited fields.
        /// </summary>
        public override string ToString()
        {
            return " IsSuccessful: " + this.IsSuccessful.ToString();
        }

        #endregion
    }
}
