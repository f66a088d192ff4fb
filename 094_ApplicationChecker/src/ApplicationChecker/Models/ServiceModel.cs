/*
 * Pairs a service status value with a text message.
 */
using ApplicationChecker.Enums;

namespace ApplicationChecker.Models
{
    public class ServiceModel
    {
        public ServiceStatus Status { get; set; }
        public string Message { get; set; }
    }
}
