using System;

namespace Galdalin.TrialBalance.Infrastructure
{
	///<summary>
	/// This is the group level identity for a group, with no handle to the actual
	/// group or subgroup instances.
	/// </summary>
	
	public interface IGroupingIdentity : IEquatable<IGroupingIdentity>
	{
		#region Public Instance Properties
		
		/// <summary>
		/// Together the grouping, group and subgroup indexes and the suffix identify a group
		/// without a reference to the group object.
		/// </summary>
		string GroupingIndex { get; }

		string GroupIndex { get; }
		
		string SubgroupIndex { get; }
		
		/// <summary>
		/// Distinguishes identities whose indexes are otherwise the same.
		/// </summary>
		Int32 SuffixNumber { get; }
		
		/// <summary>
		/// When false, this identity names a group rather than a subgroup.
		/// </summary>
		Boolean IsSubgroup { get; }
		#endregion Public Instance Properties

		#region Overriden Public Instance Methods
		
		/// <summary>
		/// Implementations that override this must keep GetHashCode consistent, so equal identities
		/// hash alike in dictionaries.
		/// </summary>
		Boolean Equals(IGroupingIdentity other);
		
		#endregion
		
		int GetHashCode();
	}
}
