/*
 * Data contract types for a value map tree. Each node has a key, source data and child nodes, and
 * the source data holds a target value with a validity flag.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    [DataContract, Serializable]   
    public class ValueMapNode
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public IValueMapSourceData SourceData { get; set; }

        [DataMember]
        public List<ValueMapNode> ChildNodes { get; set; }       
    }

    [DataContract(Namespace = ""), Serializable]
    public class ValueMapSourceData : IValueMapSourceData
    {      
        [DataMember]
        public String TargetValue { get; set; }
        [DataMember]
        public Boolean IsValid { get; set; }
    }

}
