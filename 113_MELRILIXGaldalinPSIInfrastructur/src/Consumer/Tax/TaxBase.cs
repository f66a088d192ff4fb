using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tax
{
    ///<summary>
    ///This class is the base class(generic fields) for the tax returns
    ///Additional tax return specific fields has to be added in its corresponding derived class
    ///</summary>   
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/")]
    public class TaxBase : MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tax.ITaxBase
    {
        /// <summary>
        /// Gets or sets the source processor system id.
        /// </summary>
        /// <value>The source processor system id.</value>
        [DataMember, XmlElement]
        public int SourceProcessorSystemId { get; set; }

        /// <summary>
        /// Gets or sets the target processor system id.
        /// </summary>
        /// <value>The target processor system id.</value>
        [DataMember, XmlElement]
        public int TargetProcessorSystemId { get; set; }

        #region Methods

        /// <summary>
        /// Formats with the invariant culture so the log text does not depend on the machine
        /// locale. Derived classes override this method without calling base.
        /// </summary>
        public override string ToString()
        {
            return " SourceProcessorSystemId: " + this.SourceProcessorSystemId.ToString(CultureInfo.InvariantCulture) +
                "\n TargetProcessorSystemId: " + this.TargetProcessorSystemId.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
