/*
 * Pairs a group's Guid ID with its name, both starting empty: Guid.Empty and an empty string.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseWorkpaperGroup
    {
        public BaseWorkpaperGroup()
        {
            Name = string.Empty;
            ID = Guid.Empty;
        }

        public Guid ID { get; set; }
        public string Name { get; set; }
    }
}
