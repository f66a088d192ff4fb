/*
 * Stands in for "no team" through ITeamEntity by returning fixed empty values: an empty Guid,
 * empty strings, DateTime.MinValue and Builtin true, while Handle does nothing.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>
    /// 
    /// </summary>
	public class NullTeamEntity : ITeamEntity, IComparable
	{ 
		public TeamGuid TeamGuid => (TeamGuid)Guid.Empty;
		public string Name => string.Empty;
		public string Description => string.Empty;
        public bool Builtin => true;
        public bool AssignNewStaffToExistingBinder => false;
        public bool AssignToNewBinder => false;
        public DateTime LastChangedDate => DateTime.MinValue;
        public bool Deleted => false;
        /// <summary>
        /// A fresh empty list is built on each read, so items added to it are not kept.
        /// </summary>
        public List<IStaffEntity> Staff => new List<IStaffEntity>();

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            return ToString().CompareTo(obj.ToString());
        }

        public void Handle(object request)
        {
        }
    }
}
