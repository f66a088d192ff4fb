/*
 * Disposable holder of a connection of type T, configured either from binder and workpaper GUIDs
 * or from a SQL computer name and trial balance GUID. T is covariant (out).
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public interface ITrialBalanceLegacyConnection<out T> : IDisposable
    {
        void Configure(BinderGuid binderGuid, WorkpaperGuid trialBalanceWorkpaperGuid);
        void Configure(string sqlComputerName, TrialBalanceGuid trialBalanceGuid);
        T Connection { get; }

        int TrialBalanceIntId { get; }

        string DataSource { get; }

        string Catalog { get; }

        void Release();
    }
}
