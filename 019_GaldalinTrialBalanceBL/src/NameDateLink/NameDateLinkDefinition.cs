/*
 * Holds one recognised name-date-link field: its value parsed into the enum type T, the category
 * it belongs to, the field name as given, and a period that is -1 when the caller supplies none.
 * TryToCreate returns null instead of throwing when the name does not parse into T, so a caller
 * can try several enum types in turn and keep the first that fits.
 */
using System;

namespace Galdalin.TrialBalance.BL.NameDateLink
{
    public class NameDateLinkDefinition<T> : INameDateLinkDefinition where T : struct, IConvertible
    {
        private readonly T _enumValue;
        private readonly string _fieldName;
        private readonly NameDateLinkFieldType _fieldType;
        private readonly int _period;

        public NameDateLinkDefinition(T enumValue, NameDateLinkFieldType fieldType, string fieldName)
            : this(enumValue, fieldType, fieldName, -1)
        {
        }

        public NameDateLinkDefinition(T enumValue, NameDateLinkFieldType fieldType, string fieldName, int period)
        {
            _fieldName = fieldName;
            _period = period;
            _fieldType = fieldType;
            _enumValue = enumValue;
        }

        #region INameDateLinkDefinition Members

        public T EnumValue
        {
            get { return _enumValue; }
        }

        public string FieldName
        {
            get { return _fieldName; }
        }

        public int Period
        {
            get { return _period; }
        }

        public NameDateLinkFieldType FieldType
        {
            get { return _fieldType; }
        }

        #endregion

        public static NameDateLinkDefinition<T> TryToCreate(NameDateLinkFieldType fieldType, string fieldName, int period)
        {
            T outEnumVal;
            // The parse ignores case, and FieldName keeps the caller's spelling rather than the
            // enum member's; Enum.TryParse also accepts numeric text such as "3".
            return Enum.TryParse(fieldName, true, out outEnumVal)? new NameDateLinkDefinition<T>(outEnumVal, fieldType, fieldName, period) : null;
        }
    }
}
