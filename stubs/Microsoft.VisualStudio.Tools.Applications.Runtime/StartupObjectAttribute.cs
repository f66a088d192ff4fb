// Stands in for Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute (VSTO runtime): marks the
// host item class the runtime creates first (the workbook or document class of a customization).
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int order) { Order = order; }

        public int Order { get; private set; }
    }
}
