using System;

namespace Galdalin.Engagement.UI.Annotations
{
	/// <summary>
	/// Marks the method that raises PropertyChanged (the rest of the annotations stand in Annotations.cs).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
	{
		public NotifyPropertyChangedInvocatorAttribute() { }
		public NotifyPropertyChangedInvocatorAttribute(string parameterName) { ParameterName = parameterName; }
		public string ParameterName { get; private set; }
	}
}
