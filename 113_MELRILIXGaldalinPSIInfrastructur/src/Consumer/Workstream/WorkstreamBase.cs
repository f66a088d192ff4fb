using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    ///<summary>
    ///This base class handles the generic information requied by
    /// */Workstream* and *ProjLink*
    ///It is expected that product specific Workstream and ProjLink has to add the rest of the
    ///information needed for their use.  
    ///</summary>
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/")]
    public class WorkstreamBase : IWorkstreamBase
    {
        /// <summary>
        /// Both ids default to 0 unless they are set.
        /// </summary>
        [DataMember, XmlElement]
        public int SourceProcessorSystemId { get; set; }
        [DataMember, XmlElement]
        public int TargetProcessorSystemId { get; set; }

        #region Methods

        /// <summary>
        /// Derived classes override this method without calling it, so these ids are missing from
        /// their output.
        /// </summary>
        public override string ToString()
        {
            return " SourceProcessorSystemId: " + this.SourceProcessorSystemId.ToString(CultureInfo.InvariantCulture) +
                "\n TargetProcessorSystemId: " + this.TargetProcessorSystemId.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
