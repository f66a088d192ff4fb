// Stands in for more of Infragistics.Windows.Reporting (InfragisticsWPF4.Reporting.v11.2), as the grid print and
// export of the common WPF controls (068) call it: a report of embedded visual sections, its settings, its preview,
// printing and export. There is no print engine here: Print and GeneratePreview do nothing, Export writes nothing.
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Windows.Reporting
{
    public enum HorizontalPaginationMode { Mosaic, Scale }

    public enum OutputFormat { XPS }

    public partial class ReportSettings
    {
        public Thickness Margin { get; set; }

        public HorizontalPaginationMode HorizontalPaginationMode { get; set; }
    }

    public abstract partial class ReportSection
    {
    }

    public partial class EmbeddedVisualReportSection : ReportSection
    {
        public EmbeddedVisualReportSection(Visual visual)
        {
            Visual = visual;
        }

        public Visual Visual { get; private set; }
    }

    public partial class ReportSectionCollection : Collection<ReportSection>
    {
    }

    public partial class Report
    {
        private readonly ReportSettings reportSettings = new ReportSettings();
        private readonly ReportSectionCollection sections = new ReportSectionCollection();

        public ReportSettings ReportSettings
        {
            get { return reportSettings; }
        }

        public ReportSectionCollection Sections
        {
            get { return sections; }
        }

        public void Print(bool showPrintDialog, bool showPrintProgress, FrameworkElement owner)
        {
        }

        public void Export(OutputFormat format, Stream stream)
        {
        }
    }

    public partial class TabularReportView
    {
        public bool ExcludeExpandedState { get; set; }
    }

    public partial class XamReportPreview : Control
    {
        public void GeneratePreview(Report report, bool showPrintProgress, bool showPageSetup)
        {
        }
    }
}
