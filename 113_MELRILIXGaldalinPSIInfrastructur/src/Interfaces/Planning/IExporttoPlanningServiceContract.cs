using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Foundation.Consumer.Security;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Planning;
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Planning
{
    public interface IExporttoPlanningServiceContract
    {
        /// <summary>
        /// Gets or sets the return planning.
        /// </summary>
        /// <value>The return planning.</value>
        ExportDataContract ReturnInformation { get; set; }

        /// <summary>
        /// Methods to check if Planning is installed
        /// </summary>
        List<ProductInfo> IsPlanningInstalled();
        /// <summary>
        /// Methods to export to Planning
        /// </summary>
        void ExporttoPlanning(IExportReturnDataContract returnDataContract);
    }
}
