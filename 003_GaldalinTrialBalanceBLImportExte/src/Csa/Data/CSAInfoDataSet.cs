/*
 * Declares the typed dataset for CSA info, reusing its generated base and reporting the client
 * database type through the ITypedDataSet contract.
 */
using Galdalin.TrialBalance.BL.ImportExternal.Common.Data;
using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.TypedDataSetsBase;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data
{
    internal class CSAInfoDataSet : CSAInfoDataSet_Base, ITypedDataSet
    {
        #region ITypedDataSet Members

        public DBTypes DBType { get { return DBTypes.Client; } }

        #endregion
    }
}
