/*
 * String keys for container lists, used when looking up binder collections.
 */
namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public class CommercialContainerListKey
    {
        public const string ServiceOrganization = "SERVICEORGANIZATION";
        public const string OtherAuditors = "OTHERAUDITORS";
        public const string TransactionCycle = "TRANSACTIONCYCLE";
    }
}
