/*
 * Wraps the base ServiceValidator for the MSSQL$PROFXENGAGEMENT service. On a Citrix server it
 * reports the service as valid and performs no repair. Otherwise it defers entirely to the base
 * implementation.
 */
using Galdalin.Engagement.Common;

namespace Galdalin.Engagement.BL.Features.AppChecker.ServiceValidators
{
    public class MsSqlSelvaRenEngagementServiceValidator : ServiceValidator
    {
        private const string ServiceName = "MSSQL$PROFXENGAGEMENT";

        public MsSqlSelvaRenEngagementServiceValidator() : base("MSSQL$PROFXENGAGEMENT")
        {
        }

        public override bool ValidateAndRepair()
        {
            if (WmRegistryLocalMachine.IsCitrixServer)
                return true;

            return base.ValidateAndRepair();
        }

        public override void Repair()
        {
            if (WmRegistryLocalMachine.IsCitrixServer)
                return;

            base.Repair();
        }
    }
}
