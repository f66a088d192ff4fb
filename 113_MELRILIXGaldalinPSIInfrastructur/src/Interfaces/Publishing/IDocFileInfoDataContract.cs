using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    /// <summary>
    /// File Info Data Contract that holds data of the files that need to be published to platform repository
    /// </summary>
    public interface IDocFileInfoDataContract : IBaseFileInfoDataContract
    {
        /// <summary>
        /// Guid of the file in the document repository, non-nullable.
        /// </summary>
        Guid Id { get; set; }
    }
}
