/*
 * Numeric codes for the kinds of change that can be recorded, with None as zero, the default
 * value.
 */
using Galdalin.KnowledgeCoach.Services.Models;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Services.DiagnosticUI;

namespace Galdalin.KnowledgeCoach.Services
{
    public enum ChangeType
    {
        None = 0,
        Changed = 1,
        SourceDeleted = 2,
        TargetDeleted = 3
    }
}
