using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// interface for Collection objects
    /// </summary>
    public interface IBaseObjectCollection
    {
        /// <summary>
        /// identifer
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// key to access the collection
        /// </summary>
        string Key { get; set; }

        /// <summary>
        /// contains information if all the data is read or not from content library
        /// </summary>
        bool HasDataReadFromContentLibrary { get; set; }

        /// <summary>
        /// Other Rules
        /// </summary>
        List<RuleTemplate> RuleTemplates { get; set; }
    }
}
