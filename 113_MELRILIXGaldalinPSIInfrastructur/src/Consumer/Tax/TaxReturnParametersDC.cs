using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tax;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tax
{
    ///<summary>
    ///This class holds the contract info for Tax Return Parameters. This data contract is used
    ///to pass the required information to PSI for launching tax return.
    ///</summary>   
    [Serializable]
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/tax/", IsNullable = false)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/tax/", Name = "TaxReturnParametersDC")]
    public class TaxReturnParametersDC : TaxBase, ITaxReturnParametersDC
    {
        /// <summary>
        /// Gets or sets the return guid.
        /// </summary>
        /// <value>The return guid.</value>
        [DataMember, XmlElement]
        public Guid ReturnGuid { get; set; }

        /// <summary>
        /// Gets or sets the tax operation.
        /// </summary>
        /// <value>The tax operation.</value>
        [DataMember, XmlElement]
        public TaxOperation TaxOperation { get; set; }

        #region Methods

        /// <summary>
        /// Prints only this class's fields; the base SourceProcessorSystemId and
        /// TargetProcessorSystemId are left out.
        /// </summary>
        public override string ToString()
        {
            return " ReturnGuid: " + this.ReturnGuid.ToString() +
                "\n TaxOperation: " + this.TaxOperation.ToString();
        }
        #endregion
    }
}
