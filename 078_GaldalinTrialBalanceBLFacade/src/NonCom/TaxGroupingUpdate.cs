/*
 * Runs a tax-grouping conversion for a trial balance by configuring the shared context container,
 * then running request creation and command execution through ApplicationEntryPoint.Invoke.
 * Constructing the class runs the facade assembly startup first. One overload builds the request
 * from raw values, and the other takes a ready request.
 */
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.BL.Facade.Config;
using Galdalin.TrialBalance.BL.CommandQuery.TbCommands;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Facade.NonCom
{
    public class TaxGroupingUpdate
    {
        public TaxGroupingUpdate()
        {
            FacadeAssemblyStartup.Instance.Start();
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public BL.TaxGroupingUpdate.TaxGroupingUpdateResult ConvertTaxGrouping(string trialBalanceGuid, string sqlComputerName, bool isLocalFileRoom, short iBinderYear, TaxVendorType taxVendorType, BL.TaxGroupingUpdate.TaxGroupingUpdateAccountClassOption syncOption)
        {
            // The second argument is the negation of isLocalFileRoom. Configuring comes first so
            // the container is set before the Invoke calls that pass UsingContextContainer.Yes.
            SingletonContextContainerConfiguration.Configure(sqlComputerName, !isLocalFileRoom);
            BL.TaxGroupingUpdate.TaxGroupingUpdateRequest request = ApplicationEntryPoint.Invoke<BL.TaxGroupingUpdate.TaxGroupingUpdateRequest>(() => BL.TaxGroupingUpdate.TaxGroupingUpdateRequest.Create(trialBalanceGuid, sqlComputerName, isLocalFileRoom, iBinderYear, taxVendorType, syncOption), null, ConfigurableExceptionHandler.Show.Yes, ConfigurableExceptionHandler.Rethrow.Yes, ApplicationEntryPoint.UsingContextContainer.Yes, 2);
            // A null request, which includes the null fallback handed to the first Invoke, returns
            // UnspecifiedError without building a command.
            if(request == null)
            {
                return BL.TaxGroupingUpdate.TaxGroupingUpdateResult.UnspecifiedError;
            }
            var command = TaxGroupingUpdateCommand.Create(request);
            // A failure of the command is shown and rethrown, as a failure of the request
            // creation above.
            return ApplicationEntryPoint.Invoke<BL.TaxGroupingUpdate.TaxGroupingUpdateResult>(() => command.Execute(), BL.TaxGroupingUpdate.TaxGroupingUpdateResult.UnspecifiedError, ConfigurableExceptionHandler.Show.Yes, ConfigurableExceptionHandler.Rethrow.Yes, ApplicationEntryPoint.UsingContextContainer.Yes, 2);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public BL.TaxGroupingUpdate.TaxGroupingUpdateResult ConvertTaxGrouping(BL.TaxGroupingUpdate.TaxGroupingUpdateRequest request)
        {
            // The request must be non-null, because its properties are read here before any
            // Invoke; unlike the first overload, this path has no null check.
            SingletonContextContainerConfiguration.Configure(request.SqlComputerName, !request.IsLocalFileRoom);
            var command = TaxGroupingUpdateCommand.Create(request);
            return ApplicationEntryPoint.Invoke<BL.TaxGroupingUpdate.TaxGroupingUpdateResult>(() => command.Execute(), BL.TaxGroupingUpdate.TaxGroupingUpdateResult.UnspecifiedError, ConfigurableExceptionHandler.Show.Yes, ConfigurableExceptionHandler.Rethrow.Yes, ApplicationEntryPoint.UsingContextContainer.Yes, 2);
        }
    }
}
