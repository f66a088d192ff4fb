using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tax
{
    ///<summary>
    ///This class inherits from TaxBase and holds the class instances handled in TaxBase
    ///in addition to the corresponding contract details   
    ///It is expected that the Product WorkItems inherit from this class and implements
    ///additional fields in their corresponding data contract class as required by that product
    ///</summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/tax/", IsNullable = false)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/tax/", Name = "BaseTaxReturnDC")]
    public class BaseTaxReturnDC : TaxBase
    {
        /// <summary>
        /// Gets or sets the tax return parameters.
        /// </summary>
        /// <value>The tax return parameters.</value>
        public TaxReturnParametersDC TaxReturnParameters { get; set; }

        #region Methods

        /// <summary>
        /// Shows an empty value when TaxReturnParameters is null. That property has no DataMember
        /// attribute, so the data contract serializer does not carry it.
        /// </summary>
        public override string ToString()
        {
            return " TaxReturnParameters: " + this.TaxReturnParameters;
        }

        #endregion
    }
}
