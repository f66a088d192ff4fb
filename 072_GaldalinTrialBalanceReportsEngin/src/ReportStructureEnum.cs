// ReportStructureEnum, the element names of a report's output XML that ReportInstanceXML builds and reads by member
// name (ReportStructureEnum.reportBody.ToString()), declared nowhere in the tree.
namespace Galdalin.TrialBalance.Reports.Engine
{
    public enum ReportStructureEnum
    {
        reportOutput,
        layout,
        reportHeader,
        reportBody,
        properties,
        columns,
        rows,
        data
    }
}
