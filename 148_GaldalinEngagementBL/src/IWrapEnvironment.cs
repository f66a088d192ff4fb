/*
 * Exposes the machine name through an interface rather than a static call.
 */
namespace Galdalin.Engagement.BL
{
    public interface IWrapEnvironment
    {
        string MachineName { get; }
    }
}
