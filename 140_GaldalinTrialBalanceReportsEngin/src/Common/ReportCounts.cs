/*
 * Reads row and column tags and counts from a report layout XML element. Column tags come from the
 * body, while row tags list header rows first and body rows after, so a body row's position in
 * RowTags is offset by HeaderRows. A null element gives empty tag lists and zero counts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common
{
    public class ReportCounts
    {
        private List<string> _columnTags;
        private List<string> _rowTags;
        private int _columns;
        private int _rows;
        private int _headerRows;

        public ReportCounts(XElement instance)
        {
            if (instance == null)
            {
                HeaderRows = 0;
                ColumnTags = new List<string>();
                Columns = 0;
                RowTags = new List<string>();
                Rows = 0;
                return;
            }
            // Expects layout to contain reportHeader with rows, and reportBody with columns and
            // rows. Element returns null for a missing child, so any absent one ends in a
            // NullReferenceException.
            XElement layout = instance.Element("layout");
            XElement header = layout.Element("reportHeader");
            XElement body = layout.Element("reportBody");
            // An empty string is passed as the fallback for a missing tag attribute. Tags are not
            // deduplicated, so Columns counts elements rather than distinct tags.
            ColumnTags = body.Element("columns").Elements("column")
                .Select(c => c.GetAttributeValue("tag", "")).ToList();
            Columns = ColumnTags.Count;
            List<XElement> rowHeaders = header.Element("rows").Elements("row").ToList();
            HeaderRows = rowHeaders.Count();
            RowTags = rowHeaders.Select(r => r.GetAttributeValue("tag", "")).ToList();
            RowTags.AddRange(body.Element("rows").Elements("row").Select(r => r.GetAttributeValue("tag", "")).ToList());
            // Rows spans header and body: with 2 header and 5 body rows, HeaderRows is 2 and Rows
            // is 7.
            Rows = RowTags.Count;
        }

        public List<string> ColumnTags
        {
            get { return _columnTags; }
            set { _columnTags = value; }
        }

        public List<string> RowTags
        {
            get { return _rowTags; }
            set { _rowTags = value; }
        }
        public int Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        public int Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }

        public int HeaderRows
        {
            get { return _headerRows; }
            set { _headerRows = value; }
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}, {2}: {3}", "Columns", Columns, "Rows", Rows);
        }
    }
}
