/*
 * Declares a diagnostic as a read-only pair of type and description text.
 */
using System;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
    public interface IDiagnostic
    {
        string Type { get; }
        string Description { get; }
    }
}
