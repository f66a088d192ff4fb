/*
 * Holds the outcome reported for one SDK instance: its id, a result string and whether processing
 * finished.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class SdkInstanceResult : ISdkInstanceResult
    {
        #region Implementation of ISdkInstanceResult

        public string InstanceId { get; set; }
        public string Result { get; set; }
        public bool CompletedProcessing { get; set; }

        #endregion
    }
}
