using System.Collections.Generic;
using System.Windows;
using Infragistics.Windows.DataPresenter;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    /// <summary>
    /// To store Record
    /// </summary>
    public class GALDALINRecord
    {
        /// <summary>
        /// Style
        /// </summary>
        private GALDALINStyle _style;

        /// <summary>
        /// Fields
        /// </summary>
        private List<GALDALINCell> _fields;

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINRecord"/> class.
        /// </summary>
        public GALDALINRecord()
        {
            // Every record starts with an empty, non-null cell list.
            this.Fields = new List<GALDALINCell>();
        }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>
        /// The record style.
        /// </value>
        public GALDALINStyle Style
        {
            // Style stays null for header and group rows, and for label records; only data records
            // receive one.
            get { return this._style; }
            set { this._style = value; }
        }

        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        /// <value>
        /// The cells.
        /// </value>
        public List<GALDALINCell> Fields
        {
            get { return this._fields; }
            set { this._fields = value; }
        }
    }
}
