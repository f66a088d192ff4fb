/*
 * Holds container key strings; any use of the two Obsolete members raises build warnings.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface {
    public class ContainerKey {
        public const string Common = @"COMMON";
        [Obsolete]
        public const string others = @"OTHERS";
        [Obsolete]
        public const string AuditArea = @"AUDITAREA";
    }
}
