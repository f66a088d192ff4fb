using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Describes how a cell is bound to data.
    /// </summary>
    public interface IDataBindingInfo
    {
        int DataBindingTypeID { get; set; } // PropertyBinding, Object Collection etc.
        string DataBindingKey { get; set; } // KCPropertyKey, KCObjectKey etc. -- Unique Key 
        string MajorContainerList { get; set; }
        /// <summary>
        /// Returns a copy, so a caller can change the binding without touching the original.
        /// </summary>
        IDataBindingInfo Clone();
    }
}
