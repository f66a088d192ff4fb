/*
 * Pairs a settable source IColumn with a get-only target IColumn.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IMappedColumns
    {
        IColumn SourceColumn { get; set; }
        IColumn TargetColumn { get; }
    }
}
