/*
 * Pairs a report SQL parameter name with a pre-filter name.
 */
namespace Galdalin.Engagement.BL.Features.Reports
{
    public class ReportSqlParameter
    {
        public string ParameterName { get; set; }
        public string PreFilterName { get; set; }
    }
}
