/*
 * Builds a list of Client identifiers by passing each string to the ClientGuid constructor.
 */
namespace Galdalin.TrialBalance.Infrastructure
{
    public class ClientGuidList : EntityGuidList<ClientGuid>
    {
        public ClientGuidList(string[] array) : base(array, guid => new ClientGuid(guid)) { }
    }
}
