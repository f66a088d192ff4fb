/*
 * Holds the inputs for one batch client link run: the source application the data comes from and
 * the input format it uses; the properties carry no logic.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi.BatchClientLink;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi.BatchClientLink
{
    /// <summary>
    /// Batch client data adpater
    /// </summary>
    public class BatchClientData : IBatchClientData
    {
        public ISourceApplication SourceApplication
        {
            get; set;
        }

        public InputType InputType
        {
            get; set;
        }
    }
}
