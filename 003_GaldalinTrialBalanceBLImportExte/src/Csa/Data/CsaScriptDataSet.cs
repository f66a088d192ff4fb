// The CSA script data set CsaDataAccess reads the embedded CSAScripts.xml into; declared nowhere in the tree. Its tables
// are those of the generated CSAScriptDataSet_Base, as CSAInfoDataSet's are those of CSAInfoDataSet_Base.
using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.TypedDataSetsBase;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data
{
    internal class CsaScriptDataSet : CSAScriptDataSet_Base
    {
    }
}
