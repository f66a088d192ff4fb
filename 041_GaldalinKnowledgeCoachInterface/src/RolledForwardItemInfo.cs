/*
 * Rolled-forward item with an element id, comments and a table id. Instances sort by ElementId
 * using culture-aware string comparison.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class RolledForwardItemInfo : IComparable
    {
        public string ElementId { get; set; }
        public string Comments { get; set; }
        public string TableID { get; set; }

        public int CompareTo(object obj)
        {
            var item = obj as RolledForwardItemInfo;
            // A null or other-typed argument throws ArgumentException.
            if (item == null)
            {
                throw new ArgumentException("Invalid object sent for comparison");
            }

            return ElementId.CompareTo(item.ElementId);
        }


    }
}
