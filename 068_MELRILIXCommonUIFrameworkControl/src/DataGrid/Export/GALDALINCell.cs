using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    /// <summary>
    /// To store cell information
    /// </summary>
    public class GALDALINCell
    {
        /// <summary>
        /// Value
        /// </summary>
        private string _value;

        /// <summary>
        /// content style
        /// </summary>
        private GALDALINStyle _style;

        /// <summary>
        /// Row
        /// </summary>
        private GALDALINRecord _row;

        /// <summary>
        /// Gets or sets the text value.
        /// </summary>
        /// <value>
        /// The text value.
        /// </value>
        public string Value
        {
            // Value may be null, as header cells are given their Tag cast to string.
            get { return this._value; }
            set { this._value = value; }
        }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>
        /// The style.
        /// </value>
        public GALDALINStyle Style
        {
            get { return this._style; }
            set { this._style = value; }
        }

        /// <summary>
        /// Gets or sets the row.
        /// </summary>
        /// <value>
        /// The cell row.
        /// </value>
        public GALDALINRecord Row
        {
            // Row is not set on group rows or indent cells, so it can be null.
            get { return this._row; }
            set { this._row = value; }
        }
    }
}
