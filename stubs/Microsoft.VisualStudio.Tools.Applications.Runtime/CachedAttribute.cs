// Stands in for Microsoft.VisualStudio.Tools.Applications.Runtime.CachedAttribute (VSTO runtime): marks a field of a
// document customization whose value the host keeps in the document's data cache (012, 013).
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class CachedAttribute : Attribute
    {
    }
}
