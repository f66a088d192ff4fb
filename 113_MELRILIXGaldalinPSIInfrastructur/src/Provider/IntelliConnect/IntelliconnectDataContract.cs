/*
 * Holds a URL, an object-keyed parameter dictionary and source and target processor system IDs,
 * and renders them as multi-line log text in ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.IntelliconnectSmartChart;
using System.Globalization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.IntelliConnect
{
    public class IntelliconnectDataContract : IIntelliconnectSmartChartDataContract
    {
        /// <summary>
        /// URL
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// SupportingParameters
        /// </summary>
        public Dictionary<Object,Object> SupportingParameters { get; set; }

        /// <summary>
        /// Source Process ID
        /// </summary>
        public int SourceProcessorSystemID { get; set; }

        /// <summary>
        /// Target Processor ID 
        /// </summary>
        public int TargetProcessorSystemID { get; set; }

        /// <summary>
        /// Override method for ToString() to log.
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            StringBuilder sbSupportingParameters = new StringBuilder();
            string sValue =string.Empty;
            // A null dictionary leaves the parameter text empty instead of throwing.
            if (SupportingParameters != null)
            {
                // Pairs are written as key:value with no separator between pairs, in the
                // dictionary's enumeration order, so {a:1, b:2} yields "a:1b:2"; a null value
                // appends nothing after the colon.
                foreach (KeyValuePair<Object, Object> kvp in SupportingParameters)
                {   sbSupportingParameters.Append(kvp.Key);
                    sbSupportingParameters.Append(":");
                    sbSupportingParameters.Append(kvp.Value);
                }
                sValue = sbSupportingParameters.ToString();
            }
            // The source ID is formatted by concatenation with the current culture and the target
            // ID with the invariant culture; a null URL appears as empty text.
            string sPracticeWorkpaperClass = " IntelliConnectURL: " + this.URL +
                    "\n SourceProcessorSystemID:" + this.SourceProcessorSystemID +
                    "\n TargetProcessorSystemID:" + this.TargetProcessorSystemID.ToString(CultureInfo.InvariantCulture) +
                    "\n SupportingParameters: " + sValue;

            return sPracticeWorkpaperClass;
        }

    }
}
