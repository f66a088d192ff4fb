// The type numbers this part names but nothing declares: the audit-program collection type (eCollectionType) and the
// two data-retention types DataRetentionSettings.Type holds (its single digit, 0 or 1).
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    internal enum eCollectionType
    {
        AuditAreaSpecificPrograms = DataBindingType.AUDIT_PROGRAMS
    }

    internal static class DataRetentionTypes
    {
        public const int None = 0;
        public const int FullRetention = 1;
    }
}
