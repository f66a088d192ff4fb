/*
 * Points the shared data context at this machine, as central or local, then sends one settings
 * request through its request sink. The two public methods differ only in which request they send.
 */
using System;
using Galdalin.Engagement.Data;
using WindowsCommand = System.Environment;
using DataCommand = Galdalin.Engagement.Data.Commands;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings
{
    public class DatabaseSettingsService : IDatabaseSettingsService
    {

        #region IDisposable

        /// <summary>
        /// Automatic handling of IDisposable interface
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Holds nothing to release, so the flag is unused; derived classes can override this to
        /// free their own resources.
        /// </summary>
        protected virtual void Dispose(bool ignored)
        { }
        #endregion IDisposable

        public void ConfigureAuthorization(bool local)
        {
            // The shared singleton values are set before the instance is fetched below; passing
            // local as true makes the context non-central.
            DataContext.SingletonIsCentral = !local;
            DataContext.SingletonSqlComputerName = WindowsCommand.MachineName;
            using (var dataContext = DataContext.Instance)
                dataContext.RequestSink.Handle(new DataCommand.DatabaseSettings.ConfigureAuthorizationRequest());
        }

        public void ConfigureClrSecurity(bool local)
        {
            DataContext.SingletonIsCentral = !local;
            DataContext.SingletonSqlComputerName = WindowsCommand.MachineName;
            using (var dataContext = DataContext.Instance)
                dataContext.RequestSink.Handle(new DataCommand.DatabaseSettings.ConfigureClrSecurityRequest());
        }
    }
}
