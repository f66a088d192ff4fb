/*
 * Runs once at start-up: sets the culture, points the singleton database settings at the local SQL
 * machine named in the registry, then runs the application checker. If anything throws, the error
 * is swallowed and the SQL computer name is cleared to null. If the checker succeeds, the settings
 * stay in place for later calls.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Features.AppChecker;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.Commands.Extensibility
{
    public class OnWmInitExtensibilityCommand
    {
        #region OnWmInit
        public void OnWmInit()
        {
            Localization.SetCulture();

            try
            {
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = WmRegistryLocalMachine.SqlMachineName;

                AppChecker.Run();
            }
            catch (Exception)
            {
                // When an exception occurs, prevent any access to the db any further:
                DataContext.SingletonIsCentral = false;
                DataContext.SingletonSqlComputerName = null;
            }
        }
        #endregion // OnWmInit
    }
}
