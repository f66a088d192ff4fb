/*
 * Adds client types, the available columns, a lookup of columns by category, and a Save that takes
 * IClientExportCriteria.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.TPI.SDK.Client;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IExportCriteriaPresenter : IExportCriteriaPresenterCommon, IPresenter
    {
        List<KeyValuePair<string, string>> ClientTypes { get; }

        void Save(IClientExportCriteria exportCriteria);

        /// <summary>
        /// This parameterless Initialize is an overload beside the base's Initialize(string
        /// mappedSchemaFilePath).
        /// </summary>
        bool Initialize();

        List<IColumn> AvailableColumnsList { get; }

        List<IColumn> GetColumnsByCategory(string category);
    }
}
