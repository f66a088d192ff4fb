/*
 * Reads one numbered parameter of a formula string as an integer.
 */
namespace Galdalin.TrialBalance.BL.TBLink
{
    public interface IFormulaHelper
    {
        int GetParameterAsInt(string formula, int parameterNumber);
    }
}
