using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    /// <summary>
    /// The <see cref="Rectangle"/> class defines a structure 
    /// used to hold the top, left, bottom and right bounds of an area
    /// </summary>
    public class Rectangle
    {
        public Rectangle(int top, int left, int bottom, int right)
        {
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
        }

        /// <summary>
        /// Overridden <see cref="ToString"/> method displaying 
        /// the values in the rectangle
        /// </summary>
        public override string ToString()
        {
            // The bounds are listed in alphabetical order, not in constructor order.
            return string.Format("Bottom: {0}, Left: {1}, Right: {2}, Top: {3}", Bottom, Left, Right, Top);
        }

        /// <summary>
        /// This member contains the value of the bottom of the rectangle
        /// </summary>
        public int Bottom;
        /// <summary>
        /// This member contains the value of the left side of the rectangle
        /// </summary>
        public int Left;
        /// <summary>
        /// This member contains the value of the right of the rectangle
        /// </summary>
        public int Right;
        /// <summary>
        /// This member contains the value of the top of the rectangle
        /// </summary>
        public int Top;
    }

    /// <summary>
    /// The <see cref="ReportCounts"/> class is used to 
    /// hold the number of columns, rows and header rows in a report
    /// </summary>
    public class ReportCounts
    {
        #region Class Variable Declarations
        private List<string> _columnTags;
        private List<string> _rowTags;
        private int _columns;
        private int _rows;
        private int _headerRows;

        #endregion

        public ReportCounts(XElement instance)
        {
            // A null definition yields an empty report with all counts at zero and empty tag lists
            // rather than null, so callers can iterate without checks.
            if (instance == null)
            {
                HeaderRows = 0;
                ColumnTags = new List<string>();
                Columns = 0;
                RowTags = new List<string>();
                Rows = 0;
                return;
            }
            // Only the instance may be null; a definition without layout, reportHeader, reportBody
            // or their columns and rows elements throws a NullReferenceException.
            XElement layout = instance.Element("layout");
            // Header
            XElement header = layout.Element("reportHeader");
            // Body
            XElement body = layout.Element("reportBody");
            // Columns
            ColumnTags = (from c in body.Element("columns").Elements("column")
                          select c.GetAttributeValue("tag", "")).ToList();
            // Columns and Rows are fixed when the tags are read; anything later added to
            // ColumnTags or RowTags will not change these counts.
            Columns = ColumnTags.Count;
            // Rows in body and header
            List<XElement> headers = (from r in header.Element("rows").Elements("row") select r).ToList();
            HeaderRows = headers.Count();
            RowTags = (from r in headers select r.GetAttributeValue("tag", "")).ToList();
            // Body rows are appended after the header rows, so indexes 0 to HeaderRows-1 of
            // RowTags are header tags and the rest are body tags; inserting body rows first would
            // break that split. Body rows are keyed by the "fulltag" attribute, header rows by
            // "tag".
            RowTags.AddRange((from r in body.Element("rows").Elements("row") select r.GetAttributeValue("fulltag", "")).ToList());
            // Rows counts header and body rows together, e.g. 2 header rows and 10 body rows give
            // Rows = 12 with HeaderRows = 2.
            Rows = RowTags.Count;
        }

        #region Class Properties
        /// <summary>
        /// This collection holds the order of the column tags used to locate attributes
        /// of the instance report definition
        /// </summary>
        public List<string> ColumnTags
        {
            get { return _columnTags; }
            set { _columnTags = value; }
        }
        /// <summary>
        /// This collection holds the order of the row tags used to locate attributes
        /// of the instance report definition
        /// </summary>
        public List<string> RowTags
        {
            get { return _rowTags; }
            set { _rowTags = value; }
        }
        /// <summary>
        /// This integer value notes the number of columns existing in the report definition
        /// </summary>
        public int Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }
        /// <summary>
        /// This integer value notes the number of rows in the report definition.
        /// </summary>
        public int Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }
        /// <summary>
        /// an integer value that notes the number of header rows.
        /// </summary>
        public int HeaderRows
        {
            get { return _headerRows; }
            set { _headerRows = value; }
        }
        #endregion

        #region Methods Interface
        public override string ToString()
        {
            // Header rows are not shown separately because Rows already includes them.
            return string.Format("{0}: {1}, {2}: {3}", "Columns", Columns, "Rows", Rows);

        }
        #endregion

    }

}
