using System;

namespace Galdalin.TrialBalance.Reports.Interfaces
{
    /// <summary>
    /// Type of Cell
    /// </summary>
    public enum CellRenderType {
        /// <summary>
        /// Function
        /// </summary>
        Function, 
        /// <summary>
        /// String value
        /// </summary>
        StringValue, 
        /// <summary>
        /// Number value
        /// </summary>
        NumberValue,
        /// <summary>
        /// Blank cell
        /// </summary>
        None,
        // The names 092's Open XML renderer uses for the same kinds.
        InlineCellFormula = Function,
        InlineString = StringValue,
        Number = NumberValue,
        IgnoreRender = None
    };


    /// <summary>
    /// Constants for excel mapping
    /// </summary>
    public static class ExcelConstants
    {
        /// <summary>
        /// Protect the structure
        /// </summary>
        public const string ProtectStructure = "NoSystem";
    }
}
