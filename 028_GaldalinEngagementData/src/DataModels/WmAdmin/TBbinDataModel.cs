/*
 * Carries four values for a bin: its name, its database name, a binder limit and a full flag. Each
 * is a plain property that stores and returns its private field unchanged.
 */
using System;
using System.Data.Common;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    using PostSharp;

    public class TBbinDataModel
    {
        private string _BinName;
        private string _BinDbName;
        /// <summary>
        /// MaxBinders accepts any Int32, including zero or negative values.
        /// </summary>
        private Int32 _MaxBinders;
        /// <summary>
        /// IsFullFlag is a string rather than a bool, so any text, empty or null, is accepted and
        /// its meaning is left to callers.
        /// </summary>
        private string _IsFullFlag;

        public string BinName
        {
            get
            {
                return this._BinName;
            }
            set
            {
                this._BinName = value;
            }
        }
        public string BinDbName
        {
            get
            {
                return this._BinDbName;
            }
            set
            {
                this._BinDbName = value;
            }
        }
        public Int32 MaxBinders
        {
            get
            {
                return this._MaxBinders;
            }
            set
            {
                this._MaxBinders = value;
            }
        }
        public string IsFullFlag
        {
            get
            {
                return this._IsFullFlag;
            }
            set
            {
                this._IsFullFlag = value;
            }
        }
    }
}
