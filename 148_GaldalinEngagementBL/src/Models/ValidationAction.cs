namespace Galdalin.Engagement.BL.Models
{
    /// <summary>
    /// Describes what action will be performed by the KcSync during validation
    /// </summary>
    public enum ValidationAction
    {
        /// <summary>
        /// No validation applied
        /// </summary>
        None,

        /// <summary>
        /// Discard validation and proceed with the sync
        /// </summary>
        Discard,

        /// <summary>
        /// Block sync and display error
        /// </summary>
        Block,

        /// <summary>
        /// Backup existing workpaper (save both workpapers the existing and to restore)
        /// </summary>
        RevertToOrignal
    }
}
