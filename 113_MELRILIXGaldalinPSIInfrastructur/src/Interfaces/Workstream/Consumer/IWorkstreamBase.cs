using MELRILIX.Galdalin.PSI.Infrastructure.Constants;

// Disabling Documentation warnings
#pragma warning disable 1591


namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Source and target processor system ids shared by all workstream requests; they say which
    /// system sends the request and which one handles it.
    /// </summary>
    public interface IWorkstreamBase
    {
        /// <summary>
        /// Gets or sets the SourceProcessorSystemId.
        /// </summary>
        int SourceProcessorSystemId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the TargetProcessorSystemId.
        /// </summary>
        int TargetProcessorSystemId
        {
            get;
            set;
        }
    }

#pragma warning restore 
}
