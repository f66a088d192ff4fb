namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Contains the results of the TPI Shell Import/Export command line execution
    /// </summary>
    public interface ISdkInstanceResult
    {

        /// <summary>
        /// Gets or Sets the InstanceId
        /// </summary>
        string InstanceId { get; set; }

        /// <summary>
        /// Gets or Sets the Result
        /// </summary>
        string Result { get; set; }

        /// <summary>
        /// Gets or Sets CompletedProcessing
        /// </summary>
        bool CompletedProcessing { get; set; }
    }
}
