// The Office application whose Trusted Locations registry key CommonFunctions.AddOrModify writes
// (Software\Microsoft\Office\<version>\<Application>\Security\Trusted Locations); callers (041, 036) name it
// Galdalin.CommonLibrary.Office2007TrustedLocations.Application.Word/Excel. Declared nowhere in the tree.
namespace Galdalin.CommonLibrary.Office2007TrustedLocations
{
    public enum Application
    {
        Word,
        Excel
    }
}
