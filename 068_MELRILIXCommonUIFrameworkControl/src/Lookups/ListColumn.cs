/*
 * Describes one column of a lookup list: its name, caption, data type, optional width, visibility
 * and whether it takes part in find. The constructors cover common combinations of these settings
 * and leave the rest at their defaults. Caption falls back to the column name when no caption is
 * set.
 */
using System;


namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    public class ListColumn
    {
        /// <summary>
        /// Null unless assigned through the property; no constructor sets it.
        /// </summary>
        private Type m_DataType;
        /// <summary>
        /// Null means no width was given.
        /// </summary>
        private double? m_ColumnWidth;
        private string m_ColumnName = string.Empty;
        private string m_Caption = string.Empty;
        /// <summary>
        /// Columns start visible and included in find; only the matching constructors or setters
        /// turn these off.
        /// </summary>
        private bool m_Visible = true;
        private bool m_IsFindColumn = true;

        public ListColumn()
        {
        }

        /// <summary>
        /// Chains to the empty constructor, which does nothing; the field initializers have already
        /// applied the defaults.
        /// </summary>
        public ListColumn(string columnName)
            : this()
        {
            m_ColumnName = columnName;
        }

        public ListColumn(string columnName, string caption)
            : this()
        {
            m_ColumnName = columnName;
            m_Caption = caption;
        }

        public ListColumn(string columnName, string caption, bool isFindColumn)
            : this()
        {
            m_ColumnName = columnName;
            m_Caption = caption;
            m_IsFindColumn = isFindColumn;
        }

        public ListColumn(string columnName, string caption, double? columnWidth)
            : this()
        {
            m_ColumnName = columnName;
            m_Caption = caption;
            m_ColumnWidth = columnWidth;
        }

        public ListColumn(string columnName, bool isVisible)
            : this()
        {
            m_ColumnName = columnName;
            m_Visible = isVisible;
        }

        public string ColumnName
        {
            get { return m_ColumnName; }
            set { m_ColumnName = value; }
        }

        public string Caption
        {
            get
            {
                // A null or empty caption returns ColumnName instead, so new ListColumn("Code")
                // reports the caption Code, and setting Caption to empty restores this fallback.
                if (!string.IsNullOrEmpty(m_Caption))
                {
                    return m_Caption;
                }
                else
                {
                    return m_ColumnName;
                }
            }
            set { m_Caption = value; }
        }

        public Type DataType
        {
            get { return m_DataType; }
            set { m_DataType = value; }
        }

        public double? ColumnWidth
        {
            get { return m_ColumnWidth; }
            set { m_ColumnWidth = value; }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }

        public bool IsFindColumn
        {
            get { return m_IsFindColumn; }
            set { m_IsFindColumn = value; }
        }
    }
}
