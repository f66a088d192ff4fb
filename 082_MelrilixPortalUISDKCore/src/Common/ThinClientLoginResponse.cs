/*
 * Carries the result of a thin-client login as a data contract: a token, its refresh time and
 * timeout as strings, an admin flag, user area, firm type, and user and firm identifiers. Nothing
 * here parses or checks these values.
 */
namespace Melrilix.Portal.UI.SDKCore.Common
{
    #region Using Directives

    using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Only members marked DataMember are serialized, each under its property name, so renaming a
    /// property changes the contract.
    /// </summary>
    [DataContract]
    public class ThinClientLoginResponse
    {
        #region Properties

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public bool AdminFlg { get; set; }

        [DataMember]
        public UserArea UserArea { get; set; }

        /// <summary>
        /// TokenRefreshTime
        /// </summary>
        [DataMember]
        public string TokenRefreshTime { get; set; }

        /// <summary>
        /// TokenTimeout
        /// </summary>
        [DataMember]
        public string TokenTimeout { get; set; }

        /// <summary>
        /// FirmType
        /// </summary>
        [DataMember]
        public string FirmType { get; set; }

        [DataMember]
        public Guid UserGuid { get; set; }

        [DataMember]
        public Guid FirmGuid { get; set; }

        [DataMember]
        public String UserID { get; set; }

        #endregion
    }
}
