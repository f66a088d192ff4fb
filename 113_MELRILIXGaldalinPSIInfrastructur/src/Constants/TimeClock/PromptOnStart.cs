using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock
{
    /// <summary>
    /// Prompt on start enum to identify user option
    /// </summary>
    public enum PromptOnStart
    {
        /// <summary>
        /// Silent mode is chosen.
        /// </summary>
        Silent,
        /// <summary>
        /// Noisy mode is selected.
        /// </summary>
        Noisy,
        /// <summary>
        /// Prompt user for option everytime.
        /// </summary>
        UserOption
    }
}
