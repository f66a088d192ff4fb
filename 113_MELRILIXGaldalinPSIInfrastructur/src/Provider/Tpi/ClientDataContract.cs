using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    /// <summary>
    /// The client data contract that is the input for the import.
    /// </summary>
    public class ClientDataContract: IClientDataContract
    {

        /// <summary>
        /// The Office GUID to which the client was imported.
        /// </summary>
        public Guid OfficeGuid { get; set; }

        /// <summary>
        /// The Business UNit in which the client was imported.
        /// </summary>
        public Guid BusinessUnitGuid { get; set; }

        /// <summary>
        /// The type of client(corporation/individual/other) 
        /// </summary>
        public TPI.SDK.Client.ClientType TypeOfClient { get; set; }

        /// <summary>
        /// The Import type executed
        /// </summary>
        public TPI.SDK.Client.ClientImportType ImportType { get; set; }

        /// <summary>
        /// The Template File Path.
        /// </summary>
        public string TemplateFilePath { get; set; }

        /// <summary>
        /// Progress Reporting mode.
        /// </summary>
        public bool SilentMode { get; set; }

        /// <summary>
        /// Kept alongside TypeOfClient for a client type that is given as text.
        /// </summary>
        public string CustomClientType { get; set; }
    }

    /// <summary>
    /// Client input that is read from an Excel workbook.
    /// </summary>
    public class ClientExcelDataContract : ClientDataContract, IClientExcelDataContract
    {
        /// <summary>
        /// The Excel Sheet name of the excel that holds the data.
        /// If it is empty, then use the first sheet
        /// </summary>
        public string ExcelSheetName { get; set; }

        /// <summary>
        /// The ExcelFilePath that holds the input data.
        /// </summary>
        public string ExcelFilePath { get; set; }

        /// <summary>
        /// The sheet name starts empty rather than null, so the first sheet is used unless a name
        /// is set.
        /// </summary>
        public ClientExcelDataContract() : base()
        {
            // An empty name means the first sheet is read.
            ExcelSheetName = string.Empty;
        }
    }
}
