/*
 * Client column with label support plus an EmployeePlanSubEntityType string.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IMultipleLabelsColumn : IClientColumn, IColumn, IMultipleLabelsColumnCommon
    {
        string EmployeePlanSubEntityType { get; set; }
    }
}
