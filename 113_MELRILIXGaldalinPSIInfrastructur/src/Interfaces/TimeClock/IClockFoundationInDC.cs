/*
 * Foundation time clock input that adds client, project, task, work code, description and return
 * ID strings to the clock ID.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    public interface IClockFoundationInDC : IClockBaseDC
    {
        string clientId { get; set; }
        string projectId { get; set; }
        string Task { get; set; }
        string WorkCode { get; set; }
        string Desc { get; set; }
        string ReturnId { get; set; }
    }
}
