using System;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    /// <summary>
    /// Title Data Binding Type Enum data type 
    /// </summary>
    public enum TitleDataBindingType
    {
        SingleInstanceAuto,
        AuditArea,
        Specialist,
        ServiceOrganization,
        MutipleInstanceAuto,
        
        /// <summary>
        /// The values are fixed explicitly, so 5 to 9 are unused. The first five members take 0 to
        /// 4 implicitly, and inserting a member before them would renumber them.
        /// </summary>
        OtherAuditors = 10,
        Affiliate = 11
    }
}
