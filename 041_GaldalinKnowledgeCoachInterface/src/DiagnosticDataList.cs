/*
 * Holds a workpaper's diagnostics as an observable collection and converts them to and from a
 * dglist XML string. Serialize first rewrites each item's Description by expanding [content ...]
 * and [wpreftag ...] tags through ReplaceContentKeywordAndWorkpaperRefTag, then appends each
 * item's diadata element. Deserialize does the reverse, building items through the overridable
 * CreateObject so a subclass can supply its own DiagnosticData type. Items flagged IsDeleted stay
 * in the list and are still serialized; in this code only DiagnosticCount leaves them out. Most
 * methods trace and swallow exceptions, so a failure can leave the list partly changed without the
 * caller seeing an error.
 */
using System;
using System.Xml;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class DiagnosticDataList : ObservableCollection<DiagnosticData>, IDisposable
    {
        public int DiagnosticCount
        {
            get
            {
                // Counts items whose IsDeleted is false. With five items of which two are flagged,
                // it returns 3 while Count returns 5.
                return this.Count(pred => !pred.IsDeleted);
            }
        }

        /// <summary>
        /// Constructor with default parameters
        /// </summary>
        public DiagnosticDataList()
        {
        }

        /// <summary>
        /// Add dialist to the collection.
        /// </summary>
        /// <param name="diagLst">DiagnosticDataList</param>
        public void AddRange(DiagnosticDataList diagLst)
        {
            try
            {
                if (diagLst != null)
                {
                    foreach (var diagnosticData in diagLst)
                    {
                        // Each Add raises its own CollectionChanged notification. The same item
                        // objects are shared with diagLst, not copied.
                        Add(diagnosticData);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Remove dialist based on Type.
        /// </summary>
        /// <param name="typeString">bookingwoff/behind/generalnote</param>
        public void RemoveByType(string typeString)
        {
            try
            {
                // Walks backwards so that RemoveAt only shifts items that were already checked. A
                // forward loop with RemoveAt would skip the item after each removal.
                for (int i = Count - 1; i >= 0; i--)
                {
                    if (this[i].Type.IsStringEqual(typeString))
                    {
                        RemoveAt(i);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Replace the tags with its corresponding content for the diagnostics.
        /// [content _D3_ ] and [wpreftag _B01_]
        /// </summary>
        /// <param name="diagnosticData">Diagnostic data object</param>
        /// <param name="contentParagraphText"> Dictionary object containing the taglabel and
        /// the paragraph object values</param>
        /// <param name="titleWpDefns">WorkpaperDefinitionList object</param>
        public virtual void ReplaceContentKeywordAndWorkpaperRefTag(DiagnosticData diagnosticData,
            Dictionary<string, BaseData> contentParagraphText,
            BaseWorkpaperDefinitionList titleWpDefns)
        {
            try
            {
                // Starting at -1 makes the first IndexOf search begin at index 0.
                int iBegTextPos = -1;
                int iEndTextPos = 0;
                string tagString = string.Empty;
                string key = string.Empty;
                BaseWorkpaperDefinition titleWPDef = null;
                while (true)
                {
                    // Each pass searches from one past the previous tag start, in the already
                    // rewritten Description. A tag whose key is not in the dictionary is therefore
                    // stepped over rather than found again.
                    iBegTextPos = diagnosticData.Description.IndexOf("[content", iBegTextPos + 1); //[content _D3_ ]
                    if (iBegTextPos == -1)
                    {
                        break;
                    }

                    // A tag with no closing bracket after it is left as it is, and the search
                    // moves on.
                    iEndTextPos = diagnosticData.Description.IndexOf("]", iBegTextPos);
                    if (iEndTextPos != -1)
                    {
                        // Skips the 8 characters of "[content" and takes everything up to the
                        // bracket. For "[content _D3_ ]", tagString is " _D3_ " and the key
                        // becomes "_D3_" after Trim and ToUpper, so dictionary keys must be upper
                        // case to match.
                        tagString = diagnosticData.Description.Substring(iBegTextPos + 8, iEndTextPos - iBegTextPos - 8);
                        key = tagString.Trim().ToUpper();
                        if ( contentParagraphText.ContainsKey( key ) )
                        {
                            // String.Replace rewrites every occurrence of the exact tag text,
                            // spacing included, with the paragraph's DESCRIPTION value. Repeated
                            // tags are therefore handled in one pass.
                            diagnosticData.Description = diagnosticData.Description.Replace( "[content" + tagString + "]", contentParagraphText[key].GetValue( "DESCRIPTION" ) );
                        }
                    }
                }

                // Reset so that the second scan starts from the beginning of the description
                // produced by the first scan.
                iBegTextPos = -1;

                while (true)
                {
                    iBegTextPos = diagnosticData.Description.IndexOf("[wpreftag", iBegTextPos + 1);
                    if (iBegTextPos == -1)
                    {
                        break;
                    }

                    iEndTextPos = diagnosticData.Description.IndexOf("]", iBegTextPos);
                    if (iEndTextPos != -1)
                    {
                        // Same extraction with the 9-character "[wpreftag" prefix: "[wpreftag
                        // _B01_]" gives the key "_B01_".
                        tagString = diagnosticData.Description.Substring(iBegTextPos + 9, iEndTextPos - iBegTextPos - 9);
                        key = tagString.Trim().ToUpper();

                        // The first definition whose ReferenceTag matches the key supplies the
                        // workpaper name. With no match, the tag stays in the text.
                        titleWPDef = titleWpDefns.FirstOrDefault(pred => pred.ReferenceTag.IsStringEqual(key));
                        if (titleWPDef != null)
                        {
                            diagnosticData.Description = diagnosticData.Description.Replace("[wpreftag" + tagString + "]", titleWPDef.WorkpaperName); 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Remove the diagnostics by text.
        /// </summary>
        /// <param name="dataToRemove">DiagnosticData which needs to be removed.</param>
        public void RemoveByText(DiagnosticData dataToRemove)
        {
            try
            {
                // Matches by DiagnosticText rather than by reference, so any item with the same
                // text counts as a match.
                for( int i = 0; i < Count; i++ )
                {
                    if ( this[i].DiagnosticText.IsStringEqual( dataToRemove.DiagnosticText ) )
                    {
                        RemoveAt( i );
                        // Stops after the first removal, so only one matching item is removed even
                        // when several share the text.
                        break;
                    }
                }
            }
            catch ( Exception ex )
            {
                GaldalinTrace.WriteException( ex );
            }
        }

        /// <summary>
        /// Serialize the DiagnosticDataList
        /// </summary>
        /// <returns>Serialized string of the DiagnosticDataList object members</returns>
        public virtual string Serialize(bool workpaperHasBeenSignedOff, Dictionary<string, BaseData> contentParagraphText, BaseWorkpaperDefinitionList titleWpDefns)
        {
            try
            {
                using (var ct = new FunctionTimer())
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // The dglist element is never attached to xmlDoc; only its OuterXml is
                    // returned. For an empty list that is a bare dglist element.
                    XmlNode xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "dglist", string.Empty);

                    if (Count > 0)
                    {
                        foreach (DiagnosticData diagnosticData in this)
                        {
                            // Tag expansion changes the Description of the items held in this
                            // list, not a copy. The in-memory diagnostics keep the expanded text
                            // after serializing.
                            ReplaceContentKeywordAndWorkpaperRefTag(diagnosticData,
                                contentParagraphText, titleWpDefns);

                            xmlNode.AppendChild(diagnosticData.Serialize(xmlDoc));
                        }
                    }

                    return xmlNode.OuterXml;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached only when an exception was traced above.
            return string.Empty;
        }

        /// <summary>
        /// Deserialize the xml string to DiagnosticData object collection.
        /// </summary>
        /// <param name="xml">Xml string to be deserialized</param>
        public virtual void Deserialize(string xml)
        {
            try
            {
                if (string.IsNullOrEmpty(xml))
                {
                    return;
                }

                // Items are grouped by Type in a SortedList, so they are appended ordered by Type
                // while keeping document order within each type. For example, children with types
                // B, A, B end up as A, B, B.
                SortedList<string, DiagnosticDataList> slDiagData =
                    new SortedList<string, DiagnosticDataList>();

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);

                // Only the children of the document's first node are read. Each child is expected
                // to be a diadata element as written by DiagnosticData.Serialize.
                XmlNode xmlNode = xmlDoc.FirstChild;


                if (xmlNode == null || xmlNode.ChildNodes == null || xmlNode.ChildNodes.Count == 0)
                {
                    return;
                }

                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    // CreateObject is virtual, so a derived list can deserialize into a derived
                    // DiagnosticData.
                    DiagnosticData diagnosticData = CreateObject();

                    diagnosticData.Deserialize(childNode);

                    if (!slDiagData.ContainsKey(diagnosticData.Type))
                    {
                        slDiagData.Add(diagnosticData.Type, new DiagnosticDataList());
                    }
                    slDiagData[diagnosticData.Type].Add(diagnosticData);
                }

                // Items are appended after whatever the list already held; nothing is cleared
                // first.
                foreach (var type in slDiagData.Keys)
                {
                    AddRange(slDiagData[type]);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Create a DiagonsticData object.
        /// </summary>
        /// <returns>DiagnosticData instance</returns>
        public virtual DiagnosticData CreateObject()
        {
            return new DiagnosticData();
        }

        /// <summary>
        /// Dispose the objects used by DiagnosticDataList class.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                // Each item is disposed before Clear removes them all with a single Reset
                // notification.
                foreach (DiagnosticData dd in this)
                {
                    dd.Dispose();
                }

                Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }

}
