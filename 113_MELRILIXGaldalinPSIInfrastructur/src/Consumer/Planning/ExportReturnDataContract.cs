/*
 * Holds the outcome of a planning export: the written file path, a log message, a success flag,
 * and the source and target processor system ids. Its ToString renders these as labelled lines for
 * logging.
 */
using System.Xml.Serialization;
using System.Globalization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Planning
{
    public class ExportReturnDataContract : MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Planning.IExportReturnDataContract
    {
        
        #region IExportReturnDataContract Members

        public string ExportFilePath { get; set; }

        public string LogMessage { get; set; }

        public bool IsSuccessful { get; set; }

        public int SourceProcessorSystemId { get; set; }

        public int TargetProcessorSystemId { get; set; }

        #endregion
       

        #region Methods

        /// <summary>
        /// ExportFilePath and LogMessage may be null, e.g. when IsSuccessful is
        /// false and no file was written.
        /// </summary>
        public override string ToString()
        {
            // Both ids are formatted with the invariant culture, so the text does not change with
            // the machine's locale, and the bool prints as True or False.
            return " ExportFilePath: " + this.ExportFilePath +
                "\n LogMessage: " + this.LogMessage +
                "\n IsSuccessful: " + this.IsSuccessful.ToString() +
                "\n SourceProcessorSystemId: " + this.SourceProcessorSystemId.ToString(CultureInfo.InvariantCulture) +
                "\n TargetProcessorSystemId: " + this.TargetProcessorSystemId.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
    
}
