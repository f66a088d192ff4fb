// Stands in for MELRILIX.Infrastructure.Annotations.CodeAnnotationAttribute and MELRILIX.Infrastructure.GaldalinLogger
// (the product's infrastructure library, not in the tree): a change note attribute and an error logger that writes
// to the trace listeners.
using System;
using System.Diagnostics;

namespace MELRILIX.Infrastructure.Annotations
{
    /// <summary>Notes a change: what was done, when, by whom, for which work items.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CodeAnnotationAttribute : Attribute
    {
        public CodeAnnotationAttribute(string description, string date, string author, params uint[] workItems)
        {
            Description = description;
            Date = date;
            Author = author;
            WorkItems = workItems;
        }

        public string Description { get; private set; }

        public string Date { get; private set; }

        public string Author { get; private set; }

        public uint[] WorkItems { get; private set; }
    }
}

namespace MELRILIX.Infrastructure.GaldalinLogger
{
    public static class GaldalinLogger
    {
        public static void LogError(string source, string message, Exception exception)
        {
            Trace.TraceError("{0}: {1}: {2}", source, message, exception);
        }
    }
}
