/*
 * Passes an account grouping template conversion straight to the TBServicesAPI given at
 * construction. It returns that API's TBStatus and hands back its status message through the out
 * parameter.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.TBServicesAPILib;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class TBServicesAPIWrapper : IWrapTBServicesAPIForImport
    {
        readonly TBServicesAPI _api;

        public TBServicesAPIWrapper(TBServicesAPI api)
        {
            _api = api;
        }
        /// <summary>
        /// All six arguments, including the grouping list UID, go to the API in the same order they
        /// arrive.
        /// </summary>
        public TBStatus ConvertAccountGroupingTemplateMDB(string strMDBFile, string strMDBPath, string strDBModelPath, string strSqlComputerName, 
                                                            int iGroupingListUID, out string strTBStatusMsg)
        {
            return _api.ConvertAccountGroupingTemplateMDB(strMDBFile, strMDBPath, strDBModelPath, strSqlComputerName,
                                                            iGroupingListUID, out strTBStatusMsg);
        }
    }
}
