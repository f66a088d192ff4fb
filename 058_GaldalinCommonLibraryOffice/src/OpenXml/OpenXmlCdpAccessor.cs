/*
 * Holds the shared logic behind the custom document property accessors. Subclasses open a package
 * and pass its custom properties part to these helpers, which read, replace or remove property
 * elements by name. A write first builds a typed property element with CreateProperty, then
 * removes any same-named element, appends the new one at the end, renumbers every property id and
 * saves the root back to the part. A delete removes the named element and renumbers the same way.
 * Reads return each value as the text of its element rather than as a typed object.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.VariantTypes;
using Galdalin.CommonLibrary.Office.Common;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
    /// <summary>
    /// 基于OpenXml SDK的自定义文档属性访问器（抽象基类）
    /// </summary>
    internal abstract class OpenXmlCdpAccessor : ICdpAccessor
    {
        #region ICdpAccessor实现

        /// <summary>
        /// Each concrete accessor opens the file itself and calls the protected helpers below with
        /// the part it finds, which may be null.
        /// </summary>
        public abstract object GetCustomDocumentProperty(string fileName, string propertyName);
        public abstract Dictionary<string, object> GetCustomDocumentProperties(string fileName);
        public abstract void SetCustomDocumentProperty(string fileName, string propertyName, object propertyValue);
        public abstract void SetCustomDocumentProperties(string fileName, Dictionary<string, object> properties);
        public abstract void DeleteCustomDocumentProperty(string fileName, string propertyName);
        public abstract void DeleteCustomDocumentProperties(string fileName, string[] propertyNames);

        #endregion

        #region 保护方法

        /// <summary>
        /// 在Excel的CustomFilePropertiesPart中获取单个属性值
        /// </summary>
        /// <param name="customPropertiesPart">自定义文件属性部件</param>
        /// <param name="propertyName">属性名称</param>
        /// <returns>属性值，如果属性不存在则返回null</returns>
        protected object GetPropertyInCustomPropertiesPart(CustomFilePropertiesPart customPropertiesPart, string propertyName)
        {
            // A null part, a part with no root and an unmatched name all yield null.
            if (customPropertiesPart != null)
            {
                var properties = customPropertiesPart.Properties;
                if (properties != null)
                {
                    // 通过名称查找属性
                    var customProperty = properties.FirstOrDefault(p => ((CustomDocumentProperty)p).Name.Value == propertyName);
                    if (customProperty != null)
                    {
                        // InnerText is the text of the single typed child, so every value comes
                        // back as a string: an int 42 gives "42", true gives "true" and a date
                        // gives its stored text.
                        return customProperty.InnerText;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 在CustomFilePropertiesPart中获取所有属性
        /// </summary>
        /// <param name="customPropertiesPart">自定义文件属性部件</param>
        /// <returns>属性集合</returns>
        protected Dictionary<string, object> GetPropertiesInCustomPropertiesPart(CustomFilePropertiesPart customPropertiesPart)
        {
            // Returns an empty dictionary, never null, when there is no part or no root.
            var properties = new Dictionary<string, object>();

            if (customPropertiesPart != null)
            {
                var propertiesPart = customPropertiesPart.Properties;
                if (propertiesPart != null)
                {
                    foreach (var property in propertiesPart)
                    {
                        var propertyValue = new CustomPropertyValue();
                        propertyValue.ExtractCurrentProperty((CustomDocumentProperty)property);
                        // Keys are property names and values are element text; two elements with
                        // the same name make Dictionary.Add throw ArgumentException.
                        properties.Add(((CustomDocumentProperty)property).Name.Value, property.InnerText);
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// 在Excel的CustomFilePropertiesPart中设置属性
        /// </summary>
        /// <param name="customPropertiesPart">自定义文件属性部件</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="propertyValue">属性值</param>
        protected void SetPropertyInCustomPropertiesPart(CustomFilePropertiesPart customPropertiesPart, string propertyName, object propertyValue)
        {
            // Because the element is built first, an unsupported value type throws before the part
            // is touched.
            var newProperty = CreateProperty(propertyName, propertyValue);
            try
            {
                // 获取或创建Properties部分
                if (customPropertiesPart.Properties == null)
                {
                    // A part added without a root element gets an empty one here, so the lookup
                    // and the append below have something to work on.
                    customPropertiesPart.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
                }

                var properties = customPropertiesPart.Properties;

                // 查找现有属性
                var existingProperty = properties.FirstOrDefault(p => ((CustomDocumentProperty)p).Name.Value == propertyName);

                // 如果属性已存在，删除旧属性
                if (existingProperty != null)
                {
                    // Replacing the element instead of editing it lets the value type change under
                    // the same name, for example from an int to a string.
                    existingProperty.Remove();
                }

                // 创建新属性 - 根据propertyValue的类型设置对应的属性类型
                // 注意：AppendChild会在尾部添加，需要重新校正PropertyId
                properties.AppendChild(newProperty);

                // 重新校正属性ID（从2开始，连续递增）
                int propertyId = 2;
                // Ids follow document order after the append: with A=2, B=3 and C=4, setting A
                // again leaves B=2, C=3 and A=4. The standard requires custom property ids of 2 or
                // more.
                foreach (var property in properties)
                {
                    ((CustomDocumentProperty)property).PropertyId = propertyId++;
                }

                // Any failure here is swallowed, so the caller gets no sign the property was not
                // written; an unsupported value type is rejected before the try block.
                properties.Save();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a detached property element with the given name, the fixed format id and exactly
        /// one typed value child chosen by the runtime type of the value. Its PropertyId is left
        /// unset for the caller's renumbering pass.
        /// </summary>
        protected CustomDocumentProperty CreateProperty(string propertyName, object propertyValue)
        {
            var newProperty = new CustomDocumentProperty
            {
                Name = propertyName,
                // 此FormatId为固定GUID，参照https://learn.microsoft.com/en-us/dotnet/api/documentformat.openxml.customproperties.customdocumentproperty.formatid?view=openxml-3.0.1#documentformat-openxml-customproperties-customdocumentproperty-formatid
                FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"
            };
            // 根据propertyValue类型设置对应的属性类型
            if (propertyValue is string)
            {
                // 不能使用VTLPSTR，因为后端OpenXmlAccessor代码不好从VTLPSTR类型的CustomProperty中
                // 提取字符串值
                newProperty.VTLPWSTR = new VTLPWSTR(propertyValue.ToString());
            }
            else if (propertyValue is bool)
            {
                // Convert.ToBoolean(true).ToString() yields "True", so lowering it stores "true"
                // or "false".
                newProperty.VTBool = new VTBool(Convert.ToBoolean(propertyValue).ToString().ToLower());
            }
            else if (propertyValue is int)
            {
                // Only a boxed int matches; long, short and other integer types fall through to
                // the exception.
                newProperty.VTInt32 = new VTInt32(propertyValue.ToString());
            }
            else if (propertyValue is double)
            {
                // Uses the invariant culture, so the stored text always has a dot decimal
                // separator.
                newProperty.VTFloat = new VTFloat(Convert.ToDouble(propertyValue).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (propertyValue is DateTime)
            {
                // Written in sortable form with a Z suffix, for example 2000-01-02T03:04:05Z,
                // after converting local time to UTC.
                var dateValue = Convert.ToDateTime(propertyValue);
                // A Local value is converted to UTC first, while Utc and Unspecified values are
                // written unchanged, so an Unspecified 03:04:05 is stored as 03:04:05Z.
                newProperty.VTFileTime = new VTFileTime(string.Format(CultureInfo.InvariantCulture, "{0:s}Z", dateValue.Kind == DateTimeKind.Local ? dateValue.ToUniversalTime() : dateValue));
            }
            else
            {
                // Reached for null and for every type not tested above, such as decimal, float or
                // long.
                throw new ArgumentException("Unsupported property type", nameof(propertyValue));
            }
            return newProperty;
        }

        /// <summary>
        /// 在Excel的CustomFilePropertiesPart中删除属性
        /// </summary>
        /// <param name="customPropertiesPart">自定义文件属性部件</param>
        /// <param name="propertyName">属性名称</param>
        protected void DeletePropertyInCustomPropertiesPart(CustomFilePropertiesPart customPropertiesPart, string propertyName)
        {
            // Any exception during lookup, removal or save is caught and discarded, so the call
            // returns normally either way.
            try
            {
                if (customPropertiesPart != null)
                {
                    var properties = customPropertiesPart.Properties;
                    if (properties != null)
                    {
                        var propertyToDelete = properties.FirstOrDefault(p => ((CustomDocumentProperty)p).Name.Value == propertyName);

                        // Only a matching name leads to renumbering and saving; an unknown name
                        // leaves the part untouched.
                        if (propertyToDelete != null)
                        {
                            propertyToDelete.Remove();

                            // 重新校正属性ID
                            int propertyId = 2;
                            // Renumbers the remaining properties in order from 2, so deleting B
                            // from A=2, B=3, C=4 leaves A=2 and C=3.
                            foreach (CustomDocumentProperty property in properties)
                            {
                                property.PropertyId = propertyId++;
                            }

                            properties.Save();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
