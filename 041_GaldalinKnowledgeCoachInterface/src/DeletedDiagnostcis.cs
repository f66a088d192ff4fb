/*
 * Records deleted diagnostics per title, mapping a normalized key to the workpaper instance that
 * deleted it. Keys take the form [TL<title>]<id>, trimmed and upper-cased, and the first instance
 * recorded for a key is kept. Serialize writes only one instance's keys, and Deserialize assigns
 * every key it reads to the instance it is given.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class DeletedDiagnostcis : Dictionary<string, string>, IDisposable
    {
        /// <summary>
        /// An id already starting with "[TL" is only trimmed and upper-cased; otherwise the title
        /// is prefixed, so ("d42", "7") gives "[TL7]D42". Because stored keys keep that prefix,
        /// reading them back does not prefix them twice.
        /// </summary>
        private string GetKey(string diagnosticsID, string titleID)
        {
            try
            {
                if (diagnosticsID.StartsWith("[TL"))
                {
                    return diagnosticsID.Trim().ToUpper();
                }
                return ("[TL" + titleID + "]" + diagnosticsID).Trim().ToUpper();
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return diagnosticsID.Trim().ToUpper();
        }
        public void DeleteDiagnostic(string diagnosticID, string workPaperInstanceID, string titleID)
        {
            try
            {
                string key = GetKey(diagnosticID, titleID);
                if (!this.ContainsKey(key))
                {
                    this.Add(key, workPaperInstanceID);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// True whichever workpaper instance recorded the deletion.
        /// </summary>
        public bool IsDiagnosticsDeleted(string diagnosticID, string titleID)
        {
            return this.ContainsKey(GetKey(diagnosticID, titleID));
        }

        /// <summary>
        /// Entries of other instances are skipped, and keys are written as stored, prefix included,
        /// e.g. &lt;diag id="[TL7]D42" /&gt;.
        /// </summary>
        public XmlElement Serialize(XmlDocument xmlDoc, string workPaperInstanceID, string titleID)
        {
            try
            {
                XmlElement xmlDiagElement = null;
                XmlElement xmlElement = xmlDoc.CreateElement("deleteddiagnostics");
                foreach (KeyValuePair<string,string> item in this)
                {
                    xmlDiagElement = xmlDoc.CreateElement("diag");
                    if (item.Value.IsStringEqual(workPaperInstanceID))
                    {
                        xmlDiagElement.SetAttribute("id", item.Key);
                        xmlElement.AppendChild(xmlDiagElement);
                    }
                }
                return xmlElement;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Keys already present keep their existing instance; only new keys take
        /// workPaperInstanceID.
        /// </summary>
        public void Deserialize(XmlElement xmlElement, string workPaperInstanceID, string titleID)
        {
            try
            {
                if (xmlElement != null)
                {
                    XmlNodeList xmlNodeList = xmlElement.SelectNodes("diag");
                    string diagID = string.Empty;
                    string key = string.Empty;
                    foreach (XmlElement node in xmlNodeList)
                    {
                        diagID = node.GetAttribute("id");
                        key = GetKey(diagID, titleID);
                        if (!this.ContainsKey(key))
                        {
                            this.Add(key, workPaperInstanceID);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            this.Clear();
        }
        #endregion
    }
}
