using System;
using System.Reflection;
using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Import.Helpers
{
    // This helper class will give we the option of associating another
    // value with our enumerated types.
    internal class EnumValueAttribute : Attribute
    {
        private readonly string _value;

        public EnumValueAttribute(string value) {
            _value = value;
        }

        public string Value {
            get { return _value; }
        }
    }

    // This class reads the value associated with an enum member.
    internal static class EnumString
    {
        /// <summary>
        /// Returns null when the member has no EnumValueAttribute; only the first attribute found
        /// is used, and inherited attributes are not searched.
        /// </summary>
        public static string GetStringValue(this Enum value) {
            // Will return the string value for the enum value, if associated, else null.
            string output = null;
            Type type = value.GetType();

            //Look for our 'EnumValueAttribute' 

            //in the attribute list for the field.
            FieldInfo fi = type.GetField(value.ToString());
            EnumValueAttribute[] attrs =
                fi.GetCustomAttributes(typeof(EnumValueAttribute),
                    false) as EnumValueAttribute[];
            if (attrs != null && attrs.Length > 0) {
                output = (attrs[0]).Value;
            }

            return output;
        }
    }
}
