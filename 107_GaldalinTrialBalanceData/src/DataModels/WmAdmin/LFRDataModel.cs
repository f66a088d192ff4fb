/*
 * Carries one LFR record as auto-properties with no logic, each marked with the TraceException
 * attribute. The two Guid keys, disabled and ShareLFRFlag cannot be null and default to Guid.Empty
 * and false, while version, the flags and the dates are nullable.
 */
using System;
using Galdalin.TrialBalance.Infrastructure.Common.Exception;
using Galdalin.TrialBalance.Infrastructure.Common.Security;
using Galdalin.TrialBalance.Infrastructure.Aspect;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LFRDataModel
    {
        [TraceException()]
        public Guid lfrguid { get; set; }
        [TraceException()]
        public Guid staffguid { get; set; }
        [TraceException()]
        public string lfrname { get; set; }
        [TraceException()]
        public string title { get; set; }
        [TraceException()]
        public bool disabled { get; set; }
        [TraceException()]
        public string lfrsharepath { get; set; } 
        /// <summary>
        /// version is a nullable double, so it compares as a floating-point number, not as a dotted
        /// string.
        /// </summary>
        [TraceException()]
        public double? version { get; set; }
        [TraceException()]
        public string location { get; set; } 
        /// <summary>
        /// DefaultLFR and localflag have three states, and null is distinct from false.
        /// </summary>
        [TraceException()]
        public bool? DefaultLFR { get; set; } 
        [TraceException()]
        public bool? localflag { get; set; }
        [TraceException()]
        public short? dbflag { get; set; }
        [TraceException()]
        public DateTime? lastchangeddate { get; set; }
        [TraceException()]
        public DateTime? LastLogOnDate { get; set; }

        [TraceException()]
        public bool ShareLFRFlag { get; set; }

    }
}
