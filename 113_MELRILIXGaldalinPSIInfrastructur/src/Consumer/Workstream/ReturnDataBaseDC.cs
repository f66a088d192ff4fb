using System;
using System.Linq;
using System.Xml.Serialization;
using System.Globalization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    /// <summary>
    /// Common fields for a return; ReturnGuid and NGClientGuid may be absent.
    /// </summary>
    public class ReturnDataBaseDC : IReturnDataBaseDC
    {
        /// <summary>
        /// This property hold the MELRILIX Return Id.
        /// </summary>
        public Guid? ReturnGuid { get; set; }

        /// <summary>
        /// This property hold the Tax Return Id from NG
        /// </summary>
        public string ReturnId { get; set; }

        /// <summary>
        /// This property hold the FYE
        /// </summary>
        public string FYE { get; set; }

        /// <summary>
        /// This property hold the Return Type
        /// </summary>
        public string ReturnType { get; set; }

        /// <summary>
        /// This Property contains the Tax Year
        /// </summary>
        public int TaxYear { get; set; }
        /// <summary>
        /// This property hold the MELRILIX client Guid
        /// </summary>
        public Guid? NGClientGuid { get; set; }

        #region Methods

        /// <summary>
        /// A null ReturnGuid or NGClientGuid prints as empty text, but a null ReturnId, FYE or
        /// ReturnType throws. TaxYear defaults to 0.
        /// </summary>
        public override string ToString()
        {
            return " ReturnGuid: " + this.ReturnGuid.ToString() +
                "\n ReturnId: " + this.ReturnId.ToString(CultureInfo.InvariantCulture) +
                "\n FYE: " + this.FYE.ToString(CultureInfo.InvariantCulture) +
                "\n ReturnType: " + this.ReturnType.ToString(CultureInfo.InvariantCulture) +
                "\n TaxYear: " + this.TaxYear.ToString(CultureInfo.InvariantCulture) +
                "\n NGClientGuid: " + this.NGClientGuid.ToString();
        }
        #endregion
    }
}
