/*
 * Reads transfer rules from the rollforward map XML that IBinderCommands returns for a title. The
 * map is loaded on the first GetClarityTransferMap call that has binder commands and is then
 * cached for the life of the helper. GetClarityTransferMap builds a ClarityTransferMap for one
 * named transfer, including its source-to-target property map. GetTargetObjectKey maps an object
 * key through the map's "objectmap" section, so it needs the map to have been loaded by an earlier
 * GetClarityTransferMap call.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Base;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public class ClarityMapHelper
    {
        /// <summary>
        /// Cached once it is loaded; later calls reuse it even when they pass a different titleID.
        /// </summary>
        private XDocument mapXDocument = null;
        public ClarityTransferMap GetClarityTransferMap(string transferName, IBinderCommands binderCommands, string titleID)
        {
            ClarityTransferMap clarityTransferMap = null;
            try
            {
                if (mapXDocument == null && binderCommands != null)
                {
                     mapXDocument =  binderCommands.GetRollforwardMapData(titleID);
                }

                // The first "transfer" whose name matches is used. If none matches, or an element
                // the code reads is missing, an exception is thrown, traced, and the method
                // returns null.
                XElement transferNode = mapXDocument.Element("claritymap").Elements("transfer").Where(p => p.Attribute("name").Value.IsStringEqual(transferName)).First();

                clarityTransferMap = new ClarityTransferMap()
                {
                    SourceContainer = transferNode.Element("source").Attribute("databindingkey").Value,
                    SourceCollection = transferNode.Element("source").Attribute("collection").Value,
                    TargetContainer = transferNode.Element("target").Attribute("databindingkey").Value,
                    TargetCollection = transferNode.Element("target").Attribute("collection").Value,
                    IncludeCustom = (transferNode.Attribute("includecustom") != null) ? bool.Parse(transferNode.Attribute("includecustom").Value) : false,
                    IncludeAllRows = (transferNode.Attribute("includeallrows") != null) ? bool.Parse(transferNode.Attribute("includeallrows").Value) : false,
                    AssignNewIDForCustom = (transferNode.Attribute("assignnewidforcustom") != null) ? bool.Parse(transferNode.Attribute("assignnewidforcustom").Value) : false,
                    TransferAll = (transferNode.Attribute("transferall") != null) ? bool.Parse(transferNode.Attribute("transferall").Value) : false,
                };


                XElement propertyMapNode = null;

                if (transferNode.Element("propertymap") != null)
                {
                    if (transferNode.Element("propertymap").Attribute("behavior") != null)
                    {
                        // A "behavior" attribute points to a shared "behavior" element with that
                        // id, which supplies the map entries instead of the inline ones.
                        propertyMapNode = mapXDocument.Element("claritymap").Element("behaviors").Elements("behavior").Where(p => p.Attribute("id").Value.IsStringEqual(transferNode.Element("propertymap").Attribute("behavior").Value)).First();
                    }
                    else
                    {
                        propertyMapNode = transferNode.Element("propertymap");
                    }

                    foreach (var item in propertyMapNode.Elements("map"))
                    {
                        // Keys and values are trimmed and upper-cased, so " text1 " is stored as
                        // "TEXT1". A repeated source makes Dictionary.Add throw, and the whole map
                        // becomes null.
                        clarityTransferMap.PropertyMapList.Add(item.Attribute("source").Value.Trim().ToUpper(), item.Attribute("target").Value.Trim().ToUpper());
                    }
                }

                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                clarityTransferMap = null;
            }
            return clarityTransferMap;
        }

        public string GetTargetObjectKey(string sourceObjectKey, string targetContainerKey)
        {   
            try
            {
                // Without a loaded map, or with a map entry that has no "source" attribute, this
                // throws, and the method traces the error and returns an empty string.
                IEnumerable<XElement> elements = mapXDocument.Element("claritymap").Element("objectmap").Elements().Where(p => p.Attribute("source").Value.IsStringEqual(sourceObjectKey));
                if (elements.Count() > 0)
                {
                    if (!string.IsNullOrEmpty(targetContainerKey))
                    {
                        // When a target container is given, only entries that carry a matching
                        // "container" attribute count. Entries without that attribute are not used
                        // as a fallback.
                        IEnumerable<XElement> containerSpecific = elements.Where(p => p.Attribute("container") != null && p.Attribute("container").Value.IsStringEqual(targetContainerKey));
                        if (containerSpecific.Count() > 0)
                        {
                            return containerSpecific.FirstOrDefault().Attribute("target").Value;
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("Container attribute is not set in the object map for : " + targetContainerKey + " " + sourceObjectKey);
                            return string.Empty;
                        }
                    }
                    else
                    {
                        // With no container given, the first matching entry wins even if several
                        // entries share the same source.
                        return elements.FirstOrDefault().Attribute("target").Value;
                    }
                }
               
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }        
            return string.Empty;
        }
    }
}
