/*
 * Describes a name/date link by field name, period and field type. The generic form adds an enum
 * value and is covariant in that type.
 */
namespace Galdalin.TrialBalance.BL.NameDateLink
{
	public interface INameDateLinkDefinition
	{
		string FieldName { get; }
		int Period { get; }
		NameDateLinkFieldType FieldType { get; }
	}

	public interface INameDateLinkDefinition<out TEnumValue> : INameDateLinkDefinition
	{
		TEnumValue EnumValue { get; }
	}
}
