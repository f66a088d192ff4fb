/*
 * Declares checks on column and sheet names, each returning an int result.
 */
namespace Galdalin.TrialBalance.BL
{
    public interface IInvalidCharacters
    {
        int IsInvalidColumn(string sCol);

        int IsInvalidSheetName(string sheetName);
    }
}
