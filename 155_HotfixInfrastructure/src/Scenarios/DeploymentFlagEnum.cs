/*
 * Kinds of deployment a signature can flag; Unidentified is the default zero value.
 */
namespace Hotfix.Infrastructure.Scenarios
{
    public enum DeploymentFlagEnum
    {
        Unidentified,
        WMWorkstation,
        KC,
        TSClient,
        TSDatabase,
        AdminFull,
        AdminWorkstation
    }

}
