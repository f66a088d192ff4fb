namespace Galdalin.CommonLibrary.Office.Excel
{
    /// <summary>
    /// This class is a description of Excel index-color constants that are primarily used among the applications.
    /// For additional information/source:
    /// https://i.stack.imgur.com/hqJmr.png
    /// https://stackoverflow.com/questions/11383892/excel-2010-colorindex-as-defined-by-ooxml-is-zero-based-index-excluding-the-firs
    /// https://www.techrepublic.com/blog/microsoft-office/quickly-format-excel-cell-colors-by-number-with-a-macro/
    /// </summary>
    public class ExcelConstants
    {
        /// <summary>
        /// Color index values used with the application's ColorIndex properties; 0 is listed here
        /// as the default.
        /// </summary>
        public const int Default0 = 0;
        public const int Black1 = 1;
        public const int White2 = 2;
        public const int Blue5 = 5;
        public const int DarkBlue11 = 11;
        public const int Gray15 = 15;
        /// <summary>
        /// Index 34 is named for use when marking cells in edit mode.
        /// </summary>
        public const int EditModeBlue34 = 34;
        public const int PrettyBlue37 = 37;
        public const int DarkGray56 = 56;
    }
}
