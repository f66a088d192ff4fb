/*
 * Holds one tab record as a serializable data contract: its identifier, a parent tab identifier, a
 * name, a text index, a version, and audit fields for creation, change and deletion.
 */
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Runtime.Serialization;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    [DataContract]
    [Log(AttributeTargetTypeAttributes = MulticastAttributes.AnySuitable, AttributeTargetElements = MulticastTargets.Method, AttributeTargetMembers = "*")]
    public class TabDataModel
    {
        [DataMember]
        public Guid BID { get; set; }

        [DataMember]
        public Guid LfrGuid { get; set; }

        [DataMember]
        public Guid _Tab { get; set; }

        [DataMember]
        public Guid ParentTab { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Stored as text, so any ordering by it compares strings, placing "10" before "9".
        /// </summary>
        [DataMember]
        public string TabIndex { get; set; }

        [DataMember]
        public double Version { get; set; }

        [DataMember]
        public short DBFlag { get; set; }

        /// <summary>
        /// A null deleted flag stays distinct from false, and the nullable audit fields may be left
        /// unset.
        /// </summary>
        [DataMember]
        public bool? deleted { get; set; }

        [DataMember]
        public Guid? createdby { get; set; }

        [DataMember]
        public DateTime? createddt { get; set; }

        [DataMember]
        public Guid? changedby { get; set; }

        [DataMember]
        public DateTime? lastchangeddate { get; set; }
    }
}
