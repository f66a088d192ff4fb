/*
 * Pairs an untyped result value with its ResulDataType.
 */
namespace Galdalin.TrialBalance.Reports.Engine
{
    internal class ResultData
    {
        public object Value { get; set; }

        public ResulDataType Type { get; set; }
    }
}
