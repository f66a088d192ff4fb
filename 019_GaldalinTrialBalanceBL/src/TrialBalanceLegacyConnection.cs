/*
 * Holds one legacy AccessDataLayer and the keys it was opened with, chosen either by binder plus
 * workpaper GUID or by SQL computer name plus trial-balance GUID. Each Configure overload returns
 * early when a layer exists with the same keys. Otherwise it calls Release first, then lets AoDB
 * fill the integer id and the layer through ref parameters. Dispose runs Release once. DataSource
 * and Catalog read the layer's connection string by position.
 */
using Galdalin.Common.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL
{
    public class TrialBalanceLegacyConnection : ITrialBalanceLegacyConnection, ITrialBalanceLegacyConnection<AccessDataLayer>, IDisposable
    {
        private AccessDataLayer _accessDataLayer;
        private BinderGuid _binderGuid;
        private bool _disposed;
        private int _trialBalanceIntId;
        private TrialBalanceGuid _trialBalanceGuid;
        private string _sqlComputerName;
        private WorkpaperGuid _trialBalanceWorkpaperGuid;

        public AccessDataLayer Connection
        {
            get { return _accessDataLayer; }
        }

        public int TrialBalanceIntId
        {
            get { return _trialBalanceIntId; }
        }

        public string DataSource
        {
            get
            {
                try
                {
                    // Takes the text after '=' in the first ';' segment, so "Data
                    // Source=srv;Initial Catalog=tb" gives "srv". Any exception, including one
                    // from a null Connection, yields null.
                    return Connection.GetConnectionStringCI().Split(';')[0].Split('=')[1];
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public string Catalog
        {
            get
            {
                try
                {
                    // Same parsing on the second segment, giving "tb" for the example above. A
                    // string with fewer segments fails the index and returns null.
                    return Connection.GetConnectionStringCI().Split(';')[1].Split('=')[1];
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Configure(BinderGuid binderGuid, WorkpaperGuid trialBalanceWorkpaperGuid)
        {
            if (_accessDataLayer != null &&
               _binderGuid == binderGuid &&
               _trialBalanceWorkpaperGuid == trialBalanceWorkpaperGuid)
            {
                return;
            }

            Release();

            // The keys are stored only after AoDB returns, so a throwing call leaves them as
            // Release cleared them.
            AoDB.Configure(binderGuid, trialBalanceWorkpaperGuid, ref _trialBalanceIntId, ref _accessDataLayer);

            _binderGuid = binderGuid;
            _trialBalanceWorkpaperGuid = trialBalanceWorkpaperGuid;
        }

        public void Configure(string sqlComputerName, TrialBalanceGuid trialBalanceGuid)
        {
            if (_accessDataLayer != null &&
               _sqlComputerName == sqlComputerName &&
               _trialBalanceGuid == trialBalanceGuid)
            {
                return;
            }

            Release();

            // The binder keys become Guid.Empty, so this configuration cannot match a later
            // binder-based reuse check.
            _binderGuid = Guid.Empty;
            _trialBalanceWorkpaperGuid = Guid.Empty;
            _sqlComputerName = sqlComputerName;
            _trialBalanceGuid = trialBalanceGuid;

            // Unlike the binder overload, the keys here are recorded before the AoDB call.
            AoDB.ConfigureByTrialBalanceGuid(_sqlComputerName, _trialBalanceGuid, ref _trialBalanceIntId, ref _accessDataLayer);
        }

        public void Release()
        {
            // Nothing is reset when no layer is held.
            if (_accessDataLayer != null)
            {
                _accessDataLayer = null;
                _binderGuid = null;
                _trialBalanceWorkpaperGuid = null;
                _trialBalanceIntId = 0;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (!_disposed)
            {
                Release();
                _disposed = true;
            }
        }
    }
}
