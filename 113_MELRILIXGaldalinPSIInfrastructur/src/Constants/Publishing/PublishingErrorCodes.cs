using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing
{
    /// <summary>
    /// PublishingErrorCodes
    /// </summary>
    public enum PublishingErrorCodes
    {
        /// <summary>
        /// Successful publishing.
        /// </summary>
        Successful = 0,

        /// <summary>
        /// Login failed.
        /// </summary>
        InvalidLogin = -1,

        /// <summary>
        /// No rights to create work paper.
        /// </summary>
        NoRightsToCreateWorkPaper = -2,

        /// <summary>
        /// Not team member of binder.
        /// </summary>
        NotATeamMemberOfBinder = -3,

        /// <summary>
        /// User Cancelled Operation
        /// </summary>
        UserCancelledOperation = -4,

        /// <summary>
        /// unknown error.
        /// </summary>
        UnknownError = -5,

        /// <summary>
        /// Source file missing
        /// </summary>
        SourceFileMissing = -6,

        /// <summary>
        /// Binder in use or open
        /// </summary>
        BinderInUseOrOpen = -7,

        /// <summary>
        /// Unauthorized Use Of DLL
        /// </summary>
        UnauthorizedUseOfDll = -8
    }
}
