/*
 * Holds one sync-history record as a serializable data contract with no behavior of its own:
 * identifiers, the last sync time, an outcome flag and a description.
 */
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Runtime.Serialization;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    [DataContract]
    [Log(AttributeTargetTypeAttributes = MulticastAttributes.AnySuitable, AttributeTargetElements = MulticastTargets.Method, AttributeTargetMembers = "*")]
    public class SyncHistDataModel
    {
        [DataMember]
        public Guid SyncHistGuid { get; set; }

        [DataMember] 
        public Guid Bid { get; set; }

        [DataMember]
        public Guid LfrGuid { get; set; }

        [DataMember]
        public Guid FileRoomGuid { get; set; }

        /// <summary>
        /// The nullable members can carry null through serialization, distinct from any real date,
        /// flag or choice.
        /// </summary>
        [DataMember]
        public DateTime? LastSyncDate { get; set; }

        [DataMember]
        public short? SuccessFlag { get; set; }

        [DataMember]
        public bool? InitiateSource { get; set; }

        [DataMember]
        public bool? FileRoomType { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
