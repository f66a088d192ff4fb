using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// A user defined collection to organize tips based on category.
    /// </summary>
    [Serializable()]
    public class TipCollection : List<Tip>
    {
        /// <summary>
        /// indexer
        /// </summary>
        public Tip this[TipCategory requestedCategory]
        {
            get
            {
                // Returns the first tip of that category, or null when there is none.
                return this.Find(pred => pred.TipCategory == requestedCategory);
            }
        }
    }
}
