/*
 * Describes one table by name, along with a grouping number and an optional row count, hierarchy
 * level and copy setting. Each property reads and writes its own private field directly.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    using PostSharp;

    public class yDBTableDataModel
    {
        private string _TableName;
        private int _grouping;
        /// <summary>
        /// Rows, hierarchy and copybinder are nullable, so null marks a value never supplied,
        /// distinct from 0 or false.
        /// </summary>
        private Nullable<int> _rows;
        /// <summary>
        /// A byte level spans 0 to 255, and null means no level was given.
        /// </summary>
        private Nullable<byte> _hierarchy;
        /// <summary>
        /// CopyBinder therefore has three states: true, false and null.
        /// </summary>
        private Nullable<bool> _copybinder;

        public string TableName
        {
            get
            {
                return this._TableName;
            }
            set
            {
                this._TableName = value;
            }
        }
        /// <summary>
        /// Grouping is declared Int32, the same type as the int field, so no conversion takes
        /// place.
        /// </summary>
        public Int32 Grouping
        {
            get
            {
                return this._grouping;
            }
            set
            {
                this._grouping = value;
            }
        }
        public Nullable<int> Rows
        {
            get
            {
                return this._rows;
            }
            set
            {
                this._rows = value;
            }
        }
        public Nullable<byte> Hierarchy
        {
            get
            {
                return this._hierarchy;
            }
            set
            {
                this._hierarchy = value;
            }
        }
        public Nullable<bool> CopyBinder
        {
            get
            {
                return this._copybinder;
            }
            set
            {
                this._copybinder = value;
            }
        }
    }
}
