/*
 * Holds one custom document property as a name, a CustomDocPropertyType and an untyped value. Both
 * constructors start the value as null and IsDirty as false, and nothing in the class changes
 * IsDirty afterward.
 */
namespace Galdalin.CommonLibrary
{
    public class CustomPropertyValue
    {
        private CustomDocPropertyType _customPropType;
        public CustomPropertyValue()
        {
            PropertyValue = null;
            IsDirty = false;
        }
        public CustomPropertyValue(string strPropertyName, CustomDocPropertyType dsoPropertyType)
        {
            PropertyValue = null;
            IsDirty = false;
            PropertyName = strPropertyName;
            Type = dsoPropertyType;

        }
        public string PropertyName { get; set; }
        public object PropertyValue { get; set; }
        /// <summary>
        /// Backed by an explicit field rather than an auto-property, but it reads and writes that
        /// field directly with no extra logic.
        /// </summary>
        public CustomDocPropertyType Type { get { return _customPropType; } set { _customPropType = value; } }
        public bool IsDirty { get; set; }
    }
}
