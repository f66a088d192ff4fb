/*
 * Checks that a named Windows service is running and, if not, asks the elevated service layer to
 * start it, logging success or failure. ValidateAndRepair returns false whenever a repair was
 * needed, even after a successful restart. Both ValidateAndRepair and Repair are virtual and can
 * be overridden.
 */
using System;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using Galdalin.Engagement.BL.Features.ElevationService;
using System.ServiceProcess;

namespace Galdalin.Engagement.BL.Features.AppChecker.ServiceValidators
{
    public class ServiceValidator : IValidator
    {
        private readonly string _serviceName;

        public ServiceValidator(string serviceName)
        {
            _serviceName = serviceName;
        }

        public virtual bool ValidateAndRepair()
        {
            if (!IsServiceRunning(_serviceName))
            {
                ErrorLogging.AppendLog($"{_serviceName} is not running.", Issue.Detected);
                Repair();
                return false;
            }

            return true;
        }

        public virtual void Repair()
        {
            //try to restart the service
            var elevatedService = new ElevatedServiceStartLayer();

            try
            {
                elevatedService.ServiceStart(_serviceName);
            }
            catch (Exception ex)
            {
                ErrorLogging.AppendLog($"{_serviceName} could not be restarted ERROR: {ex.Message}", Issue.Detected);
                return;
            }

            ErrorLogging.AppendLog($"{_serviceName} has been restarted", Issue.Resolved);
        }

        protected static bool IsServiceRunning(string service)
        {
            try
            {
                var serviceController = new ServiceController(service);
                // Only Stopped and StopPending count as not running; states such as StartPending
                // or Paused are treated as running.
                if (serviceController.Status.Equals(ServiceControllerStatus.Stopped) || serviceController.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // A missing service or any failure reading its status is reported as not running,
                // which leads to a start attempt.
                return false;
            }
            return true;
        }
    }
}
