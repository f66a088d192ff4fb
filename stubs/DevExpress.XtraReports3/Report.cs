// Stands in for DevExpress.XtraReports.UI (the vendor's reporting library): a report of bands holding table
// controls. ExportToXls writes the text of the table cells as tab-separated lines (no Excel file format is
// produced); there is no print engine, so ShowPreviewDialog and Print do nothing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XRControlCollection : List<XRControl>
    {
    }

    public class XRControl : Component
    {
        private readonly XRControlCollection controls = new XRControlCollection();

        public XRControlCollection Controls
        {
            get { return controls; }
        }

        public string Text { get; set; }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Color BorderColor { get; set; }

        public BorderSide Borders { get; set; }

        public int BorderWidth { get; set; }

        public Font Font { get; set; }

        public Size Size { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public bool WordWrap { get; set; }
    }

    public class XRTableCell : XRControl
    {
    }

    public class XRTableCellCollection : List<XRTableCell>
    {
    }

    public class XRTableRow : XRControl
    {
        private readonly XRTableCellCollection cells = new XRTableCellCollection();

        public XRTableCellCollection Cells
        {
            get { return cells; }
        }
    }

    public class XRTableRowCollection : List<XRTableRow>
    {
    }

    public class XRTable : XRControl
    {
        private readonly XRTableRowCollection rows = new XRTableRowCollection();

        public XRTableRowCollection Rows
        {
            get { return rows; }
        }
    }

    public class Band : XRControl
    {
    }

    public class DetailBand : Band
    {
    }

    public class BandCollection : List<Band>
    {
    }

    public class XtraReport : Component
    {
        private readonly BandCollection bands = new BandCollection();
        private readonly ExportOptions exportOptions = new ExportOptions();

        public BandCollection Bands
        {
            get { return bands; }
        }

        public ExportOptions ExportOptions
        {
            get { return exportOptions; }
        }

        /// <summary>
        /// The options argument is ignored here, whereas DevExpress applies the given
        /// XlsExportOptions to the file it writes.
        /// </summary>
        public void ExportToXls(string path, XlsExportOptions options)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                foreach (Band band in bands)
                {
                    foreach (XRControl control in band.Controls)
                    {
                        XRTable table = control as XRTable;
                        if (table == null)
                            continue;
                        foreach (XRTableRow row in table.Rows)
                            writer.WriteLine(string.Join("\t", row.Cells.ConvertAll(c => c.Text ?? string.Empty)));
                    }
                }
            }
        }

        public void ShowPreviewDialog()
        {
        }

        public void Print()
        {
        }
    }
}
