namespace Galdalin.Engagement.UI.Annotations
{
	using System;

	#region Nullable types support

	/// <summary>
	/// Indicates that the attributed method can be null
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property
	                | AttributeTargets.Field | AttributeTargets.Event| AttributeTargets.Interface
	                | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.GenericParameter)]
	public sealed class CanBeNullAttribute : Attribute { }

	/// <summary>
	/// Indicates that the attributed method can never be null
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property
	                | AttributeTargets.Field | AttributeTargets.Event| AttributeTargets.Interface
	                | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.GenericParameter)]
	public sealed class NotNullAttribute : Attribute { }

	/// <summary>
	/// Indicates that the attributed collection does not contain nulls
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field
	                | AttributeTargets.Parameter | AttributeTargets.Delegate)]
	public sealed class ItemNotNullAttribute : Attribute { }

	/// <summary>
	/// Indicates that the attributed collection may contain nulls
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field
	                | AttributeTargets.Parameter | AttributeTargets.Delegate)]
	public sealed class ItemCanBeNullAttribute : Attribute { }

	#endregion
}
