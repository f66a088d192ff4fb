using System.Collections.Generic;
using System.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// The list keeps List's integer indexer and adds a string indexer. The string indexer scans in
    /// order and returns the first item whose ElementId equals the key exactly, or null when none
    /// matches.
    /// </summary>
    public class RolledForwardItemInfoList: List<RolledForwardItemInfo>
    {
         #region Indexer
         public RolledForwardItemInfo this[string elementId]
         {
            get
            {
               return (from p in this
                          where p.ElementId == elementId
                          select p).FirstOrDefault();
             }
          }
        #endregion

    }
}
