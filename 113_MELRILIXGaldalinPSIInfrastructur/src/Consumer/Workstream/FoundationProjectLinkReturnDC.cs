using System.Collections.Generic;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    /// <summary>
    /// ReturnList is expected to be null when AuthenticationError is set.
    /// </summary>
    public class FoundationProjectLinkReturnDC : BaseProjectLinkReturnDC
    {
        ///<summary>
        ///This list is used to hold the MELRILIXProject which returns are being open.        
        ///</summary>
        public List<FoundationReturnDC> ReturnList { get; set; }

        /// <summary>
        /// This property will store any Foundation Authentication Errors
        /// If an error is encountered, the ReturnList should be null
        /// </summary>
        public string AuthenticationError { get; set; }

        #region Methods

        /// <summary>
        /// One of ReturnList and AuthenticationError is normally null, and a null value is
        /// shown as empty.
        /// </summary>
        public override string ToString()
        {
            return " ReturnList: " + this.ReturnList +
                "\n AuthenticationError: " + this.AuthenticationError;
        }

        #endregion
    }
}
