// Small types the services' files name and no part declares.
using System;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Services.Models
{
    /// <summary>A template workpaper that cannot be applied; it is skipped and its message goes to the log.</summary>
    public class CannotProcessWarning : Exception
    {
        public CannotProcessWarning(string message) : base(message) { }
    }
}

namespace Galdalin.KnowledgeCoach.Services.UI
{
    /// <summary>Bundles the two values the background job needs into the single argument RunWorkerAsync takes.</summary>
    internal class BackWorkerArgumentObjects
    {
        public BinderInfo m_binderInfo;
        public LongBackProcess m_longProcess;
    }
}
