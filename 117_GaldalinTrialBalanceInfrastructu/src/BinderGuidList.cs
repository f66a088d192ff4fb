/*
 * Builds a list of Binder identifiers by passing each string to the BinderGuid constructor.
 */
namespace Galdalin.TrialBalance.Infrastructure
{
    public class BinderGuidList : EntityGuidList<BinderGuid>
    {
        public BinderGuidList(string[] array) : base(array, guid => new BinderGuid(guid)) { }
    }
}
