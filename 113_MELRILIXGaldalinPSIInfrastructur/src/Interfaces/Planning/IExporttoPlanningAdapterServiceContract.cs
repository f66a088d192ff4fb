using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Foundation.Consumer.Security;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Planning;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Planning
{
    /// <summary>
    /// The adapter is given the return information explicitly. The service contract holds it as a
    /// property instead.
    /// </summary>
    public interface IExporttoPlanningAdapterServiceContract
    {
        /// <summary>
        /// Methods to check if Planning is installed
        /// </summary>
        List<ProductInfo> IsPlanningInstalled();
        /// <summary>
        /// Methods to export the information to Planning
        /// </summary>
        void ExporttoPlanning(IExportReturnDataContract returnDataContract, ExportDataContract ReturnInformation);
    }
}
