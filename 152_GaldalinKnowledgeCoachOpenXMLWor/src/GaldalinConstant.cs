/*
 * Holds shared string constants and reads or writes a CachedDataStore kept as serialized XML
 * inside a document file. GetCacheDataStore opens the file as a ServerDocument, finds the
 * "CachedData" item under the WorkPaperDocument host item, and deserializes its Xml text with
 * XmlSerializer. SaveCacheDataStore looks up the same item, serializes the store back into that
 * Xml text and saves the file. A caller that changes the settings therefore reads, changes the
 * object, then saves, with one file open and close on each side. Both methods trace any exception
 * and rethrow it.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXmlAPI;

namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    /// <summary>
    /// Because these are const, their values are compiled into every assembly that uses them, so
    /// changing one takes effect only after those callers are rebuilt. The colour values are
    /// six-hex-digit RGB text with no leading '#'.
    /// </summary>
    public class RenderingConstants
    {
        #region General Constants

        public const string OpenXMLPrefix = "OPENXML#";
        public const string ActualTextPrefix = "ACTUALTEXT#";
        public const string WorkPaperRelationShipID = "RWorkPaper";
        public const string WorkPaperReferenceColor = "0000FF";

        public const string RFAddedColor = "008000";
        public const string RFDeletedColor = "FF0000";
        public const string ArmLinkColor = "0000FF";
        public const string ArmKeyWord = "ARM";
        public const string WPRefKeyWord = "WP";
        public const string StaticWPRefKeyWord = "WP_";
        public const string TipBookmarkPrefix = "TP_";
        public const string TableRFSettingCacheKey = "TableRFSettingCacheKey";
        #endregion

        #region Xml Schema Specific Constants

        public const string HEADERROW = "HeaderRow";
        public const string DATAROW = "DataRow";
        public const string EMPTYROW = "EmptyRow";

        public const string TABLEDEFID = "Table";
        public const string PARADEFID = "Paragraph";

        public const string TIPDEFID = "TIP";

        public const string WPREF = "WorkPapaerReference";

        #endregion

        #region Relationship IDs

        public const string DrillDownRelationShipId = "RDrillDown";
        public const string TipRelationShipId = "RTip";
        public const string KeepCustomizationRelationShipId = "KeepCustomization";
        public const string ResetCustomizationRelationShipId = "ResetCustomization";
        #endregion

        public const string TableBookmarkPrefix = "TD_";
    }

    public class WorkpaperCacheDataStoreManager
    {
        /// <summary>
        /// Returns null when either lookup yields null or the item's Xml is null, so callers must
        /// handle a null store.
        /// </summary>
        public static CachedDataStore GetCacheDataStore(string filename)
        {
            // The using block disposes the timer on every exit, including the rethrow in the catch
            // below.
            using (new FunctionTimer(filename, null))
            {
                try
                {
                    CachedDataStore collapsedRowIds = null;
                    // The ServerDocument is disposed before the method returns, so the file is
                    // released by the time the store is handed back.
                    using (Microsoft.VisualStudio.Tools.Applications.ServerDocument wordDoc = new Microsoft.VisualStudio.Tools.Applications.ServerDocument(@filename))
                    {
                        Microsoft.VisualStudio.Tools.Applications.CachedDataItem xmlCacheData = null;
                        var cachedData = wordDoc.CachedData.HostItems["Galdalin.KnowledgeCoach.Word.WorkPaperDocument"];
                        if (cachedData != null)
                        {
                            xmlCacheData = cachedData.CachedData["CachedData"];
                        }
                        // A null Xml string gives a null result instead of a Deserialize call that
                        // would fail on empty input.
                        if (xmlCacheData != null && xmlCacheData.Xml != null)
                        {
                            System.IO.StringReader csr = new System.IO.StringReader(xmlCacheData.Xml);
                            System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(CachedDataStore));
                            using (new ScopeTimer("Deserialize()", null))
                            {
                                collapsedRowIds = (CachedDataStore)s.Deserialize(csr);
                            }
                        }
                    }
                    return collapsedRowIds;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // A bare throw rethrows the same exception with its original stack trace after
                    // tracing.
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes only when the same host item and "CachedData" item that GetCacheDataStore reads
        /// both exist; otherwise nothing is serialized and the file is not saved.
        /// </summary>
        public static void SaveCacheDataStore(CachedDataStore dataStore, string fileName)
        {
            using (new FunctionTimer(fileName, null))
            {
                try
                {
                    using (Microsoft.VisualStudio.Tools.Applications.ServerDocument wordDoc = new Microsoft.VisualStudio.Tools.Applications.ServerDocument(@fileName))
                    {
                        // As in the read path, the host item is checked for null before its
                        // CachedData is read.
                        Microsoft.VisualStudio.Tools.Applications.CachedDataItem xmlCacheData = null;
                        var cachedData = wordDoc.CachedData.HostItems["Galdalin.KnowledgeCoach.Word.WorkPaperDocument"];
                        if (cachedData != null)
                        {
                            xmlCacheData = cachedData.CachedData["CachedData"];
                        }
                        if (xmlCacheData != null)
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            using (System.IO.StringWriter sw = new System.IO.StringWriter(sb))
                            {
                                System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(CachedDataStore));
                                s.Serialize(sw, dataStore);
                                sw.Flush();
                            }
                            // The text is read from the builder after the writer block ends, so
                            // all serialized output is in it.
                            xmlCacheData.Xml = sb.ToString();
                            // The new Xml text reaches the file only through this Save; without it
                            // the assignment above is lost when the ServerDocument is disposed.
                            wordDoc.Save();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// XmlSerializer maps public read/write properties by name, so renaming this one means values
    /// stored under the old element name are no longer read back into it.
    /// </summary>
    public class CachedDataStore
    {
        public TableRFSettingsViewStateList RollForwardSettingsViewStateInfo { get; set; }
    }
}
