/*
 * Declares a report builder that exposes a DataSet and builds report data, details and statistics
 * tables, and relations.
 */
using System.Data;
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.SummaryReport
{
	public interface IReportBuilder
	{
		DataSet ReportDataSet {get;}
		bool BuildReportData();
		void BuildDetailsTable(DataTable dtDetails);
		DataTable BuildStatisticsTable(DataTable dtStatistics);
		bool AddRelations();
	}
}
