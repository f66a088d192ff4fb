/*
 * Lists three database provider kinds, pinning each to a fixed integer code.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Translation.Application;
namespace Galdalin.TrialBalance.DAL.ADO
{
    public enum DataProviderType2
    {
        Oracle = 0,
        SqlServer = 1,
        OleDb = 2,
    };
}
