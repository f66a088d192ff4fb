namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Icons that can be shown in a balloon
    /// </summary>
    public enum BalloonIcons
    {
        /// <summary>
        /// None is the first member, so it is the enum's default value.
        /// </summary>
        None,
        Warning,
        Asterisk,
        Error,
        Exclamation,
        Information,
        Question
    }
}
