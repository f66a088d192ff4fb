using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing
{
    /// <summary>
    /// Portal Login Status
    /// </summary>
    public enum PortalLoginStatus
    {
        /// <summary>
        /// Success
        /// </summary>
        [XmlEnum(Name = "success")]
        Success,

        /// <summary>
        /// Invalid user
        /// </summary>
        [XmlEnum(Name = "invaliduser")]
        InvalidUser,

        /// <summary>
        /// Locked user
        /// </summary>
        [XmlEnum(Name = "lockeduser")]
        LockedUser,

        /// <summary>
        /// No active portals
        /// </summary>
        [XmlEnum(Name = "noactiveportals")]
        NoActivePortals,

        /// <summary>
        /// Cannot login with integrated firm user credentials
        /// </summary>
        [XmlEnum(Name = "CannotloginwithIntegratedFirmUserCredentials")]
        CannotloginwithIntegratedFirmUserCredentials,

        /// <summary>
        /// No portal license
        /// </summary>
        [XmlEnum(Name = "NoPortalLicense")]
        NoPortalLicense,

        /// <summary>
        /// Account cancelled
        /// </summary>
        [XmlEnum(Name = "Accountcancelled")]
        Accountcancelled,

        /// <summary>
        /// Account suspended
        /// </summary>
        [XmlEnum(Name = "Accountsuspended")]
        Accountsuspended,

        /// <summary>
        /// Unknown
        /// </summary>
        [XmlEnum(Name = "Unknown")]
        Unknown,

        // The portal SDK's (082) login results: 9 to 13, numbers no other member has (the tree never numbers them).
        FirmAccountLoginNotAllowed = 9,
        FullFlexFeatureUnavailable = 10,
        IncorrectAccountState = 11,
        InvalidAccountCredentials = 12,
        Other = 13
    }
}
