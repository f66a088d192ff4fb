/*
 * Configures authorization and CLR security on a SQL Server through a client from an injectable
 * factory. Each call opens a client for the named server and runs both settings in order with the
 * same local flag. It then disposes the client and returns true.
 */
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.DatabaseSettings;

namespace Galdalin.Engagement.Facade.Com.DatabaseSettings
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IComDatabaseSettingsService))]
    [Guid("E3E25F0A-6B07-4D9E-8426-BF476DE88A5D")]
    public class ComDatabaseSettingsService : IComDatabaseSettingsService
    {
        private readonly IDatabaseSettingsClientFactory _clientFactory;

        /// <summary>
        /// The parameterless constructor lets COM activation create the service with the default
        /// factory. The other constructor accepts a substitute factory.
        /// </summary>
        public ComDatabaseSettingsService() : this(new DatabaseSettingsClientFactory())
        {
        }

        public ComDatabaseSettingsService(IDatabaseSettingsClientFactory clientFactory)
        {
            _clientFactory = clientFactory;
        }

        [ExceptionTrace(ExceptionDisposition.Handled)]
        public bool ConfigureAuthorizationAndClrSecurity(bool local, string sqlServerName)
        {
            using (var client = _clientFactory.DatabaseSettingsClient(sqlServerName))
            {
                client.ConfigureAuthorization(local);
                client.ConfigureClrSecurity(local);
            }
            // True is reached only if both configure calls return without throwing.
            return true;
        }
    }
}
