/*
 * Declares a COM-visible check that returns bool for a remote machine name.
 */
namespace Galdalin.Engagement.Facade.Com.Version {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("2CC9B27E-40A7-4714-A519-F1E293D56CBE")]
    public interface IValidateApplicationVersion {
        bool Validate(string remoteMachineName);
    }
}
