using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.TrialBalance
{
    #region CreateTrialBalanceFromTemplateRequest

    /// <summary>
    /// Request to create trial balances from template files.
    /// </summary>
    public class CreateTrialBalanceFromTemplateRequest
    {
        /// <summary>
        /// Gets or sets the file room unique identifier.
        /// </summary>
        /// <value>
        /// The file room unique identifier.
        /// </value>
        private FileRoomGuid _fileRoomGuid;
        /// <summary>
        /// Gets or sets the file room unique identifier.
        /// </summary>
        /// <value>
        /// The file room unique identifier.
        /// </value>
        public FileRoomGuid FileRoomGuid
        {
            get => _fileRoomGuid;
            set => _fileRoomGuid = value;
        }

        /// <summary>
        /// Gets or sets the binder unique identifier.
        /// </summary>
        /// <value>
        /// The binder unique identifier.
        /// </value>
        private BinderGuid _binderGuid;
        /// <summary>
        /// Gets or sets the binder unique identifier.
        /// </summary>
        /// <value>
        /// The binder unique identifier.
        /// </value>
        public BinderGuid BinderGuid
        {
            get => _binderGuid;
            set => _binderGuid = value;
        }

        /// <summary>
        /// Passed unchanged to the trial balance service when each template file is imported.
        /// </summary>
        private bool _isLocal;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is local.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is local; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocal
        {
            // Local chooses where the new trial balances are created, while FileRoomGuid still
            // selects the file room, local first and central second.
            get => _isLocal;
            set => _isLocal = value;
        }
    }
    #endregion
}
