using System;

namespace Galdalin.TrialBalance.BL.Annotations
{
  /// <summary>
  /// ASP.NET MVC attribute. When applied to parameter of attribute indicates, that parameter is an HTML attribute name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, Inherited = true)]
  public sealed class HtmlElementAttributesAttribute : Attribute
  {
    /// <summary>
    /// The parameterless constructor leaves Name unassigned, so it stays null despite the NotNull
    /// annotation on the property.
    /// </summary>
    public HtmlElementAttributesAttribute() { }

    public HtmlElementAttributesAttribute([NotNull] string name)
    {
      Name = name;
    }

    /// <summary>
    /// Set only through a constructor; the private setter keeps the name fixed once the attribute
    /// is created.
    /// </summary>
    [NotNull]
    public string Name { get; private set; }
  }

  /// <summary>
  /// ASP.NET MVC attribute. When applied to parameter of attribute indicates, that parameter is an HTML attribute value.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, Inherited = true)]
  public sealed class HtmlAttributeValueAttribute : Attribute
  {
    public HtmlAttributeValueAttribute([NotNull] string name)
    {
      Name = name;
    }

    [NotNull]
    public string Name { get; private set; }
  }

  /// <summary>
  /// Carries no data; applying it to a method or parameter is the whole signal.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
  public sealed class RazorSectionAttribute : Attribute { }
}
