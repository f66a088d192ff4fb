// Stands in for Infragistics.Windows.Reporting (InfragisticsWPF4.Reporting.v11.2): report settings.
namespace Infragistics.Windows.Reporting
{
    public partial class ReportSettings
    {
    }
}
