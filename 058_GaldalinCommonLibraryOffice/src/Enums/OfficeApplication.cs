using System;

namespace Galdalin.CommonLibrary.Office.Enums
{
    /// <summary>
    /// Enum defines the office application file 
    /// </summary>
    public enum OfficeApplication
    {
        /// <summary>
        /// Excel workbook enumeration
        /// </summary>
        Excel = 1,

        /// <summary>
        /// Word document enumeartion
        /// </summary>
        Word = 2,

        /// <summary>
        /// Outlook message enumeration
        /// </summary>
        Outlook = 3
    }
}
