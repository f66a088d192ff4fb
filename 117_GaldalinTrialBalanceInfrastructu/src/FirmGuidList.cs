/*
 * Builds a list of Firm identifiers by passing each string to the FirmGuid constructor.
 */
namespace Galdalin.TrialBalance.Infrastructure
{
    public class FirmGuidList : EntityGuidList<FirmGuid>
    {
        public FirmGuidList(string[] array) : base(array, guid => new FirmGuid(guid)) { }
    }
}
