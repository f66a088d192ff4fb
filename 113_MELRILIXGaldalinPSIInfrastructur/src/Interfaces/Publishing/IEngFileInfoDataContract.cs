using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    /// <summary>
    /// File/Document Info Data Contract that holds data of the files that need to be published to engagement
    /// </summary>
    public interface IEngFileInfoDataContract : IBaseFileInfoDataContract
    {
        /// <summary>
        /// A document name separate from FileName.
        /// </summary>
        string DocumentName { get; set; }

        /// <summary>
        /// Work paper and binder are each named by guid, index and name. Keep the three in
        /// agreement.
        /// </summary>
        Guid WorkPaperGuid { get; set; }

        string WorkPaperIndex { get; set; }

        string WorkPaperName { get; set; }

        /// <summary>
        /// Binder identity, a level above the work paper.
        /// </summary>
        Guid BinderGuid { get; set; }

        string BinderIndex { get; set; }

        string BinderName { get; set; }
    }
}
