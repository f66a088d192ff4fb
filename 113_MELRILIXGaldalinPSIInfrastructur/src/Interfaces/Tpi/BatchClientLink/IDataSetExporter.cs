/*
 * Holds a DataSet together with the name of its primary table and the name of the worksheet it
 * targets.
 */
using System.Data;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    public interface IDataSetExporter
    {
        DataSet dataset { get; set; }

        string PrimaryTableName { get; set; }

        string WorkSheetName { get; set; }
    }
}
