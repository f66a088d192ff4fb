/*
 * Holds one option record as plain auto-properties with no behaviour. Every property carries the
 * TraceException attribute, and only optionid is non-nullable.
 */
using System;
using Galdalin.TrialBalance.Infrastructure.Common.Exception;
using Galdalin.TrialBalance.Infrastructure.Common.Security;
using Galdalin.TrialBalance.Infrastructure.Aspect;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class GlobalOption
    {
        [TraceException()]
        public int optionid { get; set; }
        [TraceException()]
        public bool? enableflag { get; set; }
        [TraceException()]
        public DateTime? lastchangeddate { get; set; }
        [TraceException()]
        public short? dbflag { get; set; }
        /// <summary>
        /// OptionValue is held as a string that defaults to null, and nothing here converts it to
        /// another type.
        /// </summary>
        [TraceException()]
        public string OptionValue { get; set; }
    }
}
