#region Namespaces

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    /// <summary>
    /// Additional File Info Data Contract that holds additional file information that needs to be published
    /// </summary>
    public interface IDocAdditionalFileInfoDataContract : IDocFileInfoDataContract
    {
        /// <summary>
        /// Adds a free-text description to each document file.
        /// </summary>
        string Description { get; set; }
    }
}
