/*
 * Holds one named, typed password-rule parameter as three strings, serialized to XML as name, type
 * and value elements. It offers a copy constructor and a check that a type tag is one of the two
 * supported tags.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml.Serialization;
using PostSharp.Aspects;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
  [Serializable]
  public class PasswordRuleParameterData
  {
    #region Nested Types
    public class Types
    {
      public const string String = "string";
      public const string Int = "int";
    } // class
    #endregion

    #region Constructors

    public PasswordRuleParameterData()
    {
    } // constructor

    /// <summary>
    /// Copies the three strings one by one; strings are immutable, so the copy shares no changeable
    /// state with the source.
    /// </summary>
    public PasswordRuleParameterData(PasswordRuleParameterData copyFrom)
    {
      this.Name = copyFrom.Name;
      this.Type = copyFrom.Type;
      this.Value = copyFrom.Value;
    } // constructor

    #endregion

    #region Properties

    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("type")]
    public string Type { get; set; }

    [XmlElement("value")]
    public string Value { get; set; }

    #endregion


    public static void ValidateType(string type)
    {
      // The comparison is exact and case-sensitive, so "Int" or null fails. For example, "int"
      // matches Types.Int and passes, while "bool" matches neither tag and throws.
      if (new List<string> { Types.Int, Types.String }.All(t => t != type))
      {
        throw new ArgumentOutOfRangeException(nameof(type));
      }
    }

  } // class
} // namespace
