/*
 * Turns the static AoDB.GetTBTypeByCN call into an IWrapAODB instance method, always passing along
 * the AccessDataLayer that was supplied to the constructor.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;
using Galdalin.TrialBalance.DAL.COMInterop;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class AODBWrapper : IWrapAODB
    {
        readonly AccessDataLayer _dal;
        public AODBWrapper(AccessDataLayer dal)
        {
            _dal = dal;
        }
        public int GetTBTypeByCN(int trialBalanceId)
        {
            return AoDB.GetTBTypeByCN(_dal, trialBalanceId);
        }
    }
}
