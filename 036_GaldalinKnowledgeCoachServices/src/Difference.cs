/*
 * Holds one recorded change between a source value and a target value, identified by workpaper,
 * collection, object and key, and turns it into a single XML element.
 */
using System;

namespace Galdalin.KnowledgeCoach.Services
{
  public class Difference
  {
    public string WorkpaperKey = string.Empty;
    public string CollectionName = string.Empty;
    public string ObjectName = string.Empty;
    public string Key = string.Empty;
    public string SourceValue = string.Empty;
    public string TargetValue = string.Empty;
    public ChangeType Type;

    /// <summary>
    /// Each field becomes an attribute of one diff element, and fields left at their empty defaults
    /// still appear as empty attributes.
    /// </summary>
    public System.Xml.Linq.XElement GetXML()
    {
      return new System.Xml.Linq.XElement("diff",
          new System.Xml.Linq.XAttribute("wpkey", WorkpaperKey),
          new System.Xml.Linq.XAttribute("collectionname", CollectionName),
          new System.Xml.Linq.XAttribute("objectname", ObjectName),
          new System.Xml.Linq.XAttribute("key", Key),
          new System.Xml.Linq.XAttribute("source", SourceValue),
          new System.Xml.Linq.XAttribute("target", TargetValue),
          new System.Xml.Linq.XAttribute("type", Type.ToString())
          );
    }
  }
}
