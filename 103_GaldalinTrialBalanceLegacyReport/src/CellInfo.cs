/*
 * Holds the data for one cell: its row and column, name, type code, formula, abbreviation fields,
 * a hidden flag, an ordered parameter dictionary, and period and variance threshold strings.
 * Callers set the public fields directly. The parameter dictionary is created lazily on first
 * read, and every property accessor passes exceptions to ExceptionUtility.Log without catching
 * them.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using Galdalin.Common.UpgradeHelpers.VB6.DB.Module;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.BL.Office;
namespace Galdalin.TrialBalance.LegacyReports
{
    
    
    public partial class CellInfo
    {
        
        public int Row;
        
        public int Column;
        
        public string Name;
        
        public int ColumnType;
        
        public string Formula;
        
        private OrderedDictionary _para;
        
        /// <summary>
        /// DebuggerBrowsable Never hides this backing field from debugger variable windows, so only
        /// the Period property shows there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _period;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _varienceThreshold;
        
        public string Abbrev;
        
        public bool bHidden;
        
        public string AbbrevTag;
        
        public OrderedDictionary Para
        {
            get
            {
                // The exception filter calls ExceptionUtility.Log and then evaluates to false, so
                // the catch block never runs. The exception is logged while the stack is still
                // intact and then propagates unchanged.
                try
                {
                    // A null dictionary, whether left by the constructor or assigned through the
                    // setter, is replaced here with an empty one, so this getter never returns
                    // null.
                    if ((_para == (null)))
                    {
                        _para = new OrderedDictionary();
                    }
                    return _para;
                }
                catch (Exception exception) when ((ExceptionUtility.Log(exception) && false))
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _para = value;
                }
                catch (Exception exception1) when ((ExceptionUtility.Log(exception1) && false))
                {
                    throw;
                }
            }
        }
        
        public string Period
        {
            get
            {
                try
                {
                    return this._period;
                }
                catch (Exception exception) when ((ExceptionUtility.Log(exception) && false))
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._period = value;
                }
                catch (Exception exception1) when ((ExceptionUtility.Log(exception1) && false))
                {
                    throw;
                }
            }
        }
        
        public string VarienceThreshold
        {
            get
            {
                try
                {
                    return this._varienceThreshold;
                }
                catch (Exception exception) when ((ExceptionUtility.Log(exception) && false))
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._varienceThreshold = value;
                }
                catch (Exception exception1) when ((ExceptionUtility.Log(exception1) && false))
                {
                    throw;
                }
            }
        }
        
        /// <summary>
        /// String fields start as empty strings rather than null, but Period and VarienceThreshold
        /// are not set here and stay null until assigned.
        /// </summary>
        public CellInfo()
        {
            Row = 0;
            Column = 0;
            Name = string.Empty;
            ColumnType = 0;
            Formula = string.Empty;
            // Left null so the dictionary is only allocated when Para is first read.
            this._para = null;
            Abbrev = string.Empty;
            bHidden = false;
            AbbrevTag = string.Empty;
        }
    }
}
