using System;
using System.Xml.Serialization;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Abstraction for audit area class
    /// </summary>
    public interface IAuditArea
    {
        /// <summary>
        /// Name of the audit area, which will be used in all workpapers
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Unique key to identify the audit area as each audit area is a xml node in content xml
        /// </summary>
        string Key { get; set; }

        /// <summary>
        /// Will be true if audit area is providing customized questions
        /// </summary>
        bool IsCustomized { get; set; }

        /// <summary>
        /// determines whether to use this audit area or not
        /// </summary>
        bool IsUsed { get; set; }

        /// <summary>
        /// Index of the audit area
        /// </summary>
        int Index { get; set; }
    }
}
