/*
 * A list of per-area program-step sets. It finds a set by audit key, finds a step by ID across all
 * sets or within one keyed set, deep-clones, and round-trips through an auditarealist XML document
 * of auditarea elements. Every method except Dispose traces and then rethrows, so callers see
 * failures directly.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class AuditAreaProgramStepsList : List<AuditAreaProgramSteps>, IDisposable
    {
        /// <summary>
        /// Returns the first set whose AuditKey matches through IsStringEqual, or null if none
        /// does; behaves the same as GetAuditAreaProgramStepByAuditAreaKey.
        /// </summary>
        public AuditAreaProgramSteps this[string auditIDOrKey]
        {
            get
            {
                try
                {
                    return this.Find(
                        auditAreaProgramSteps => auditAreaProgramSteps.AuditKey.IsStringEqual(auditIDOrKey));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public AuditAreaProgramSteps GetAuditAreaProgramStepByAuditAreaKey(string auditAreaKey)
        {
            try
            {
                return
                    this.Find(
                        auditAreaProgramSteps => auditAreaProgramSteps.AuditKey.IsStringEqual(auditAreaKey));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Searches sets in list order and returns the first hit from a set's search dictionary.
        /// auditKey is written only on a hit, so when null is returned the caller's value is left
        /// as it was.
        /// </summary>
        public IProgramStepData GetProgramStepData(string psID, ref string auditKey)
        {
            try
            {
                IProgramStepData result = null;
                foreach (AuditAreaProgramSteps item in this)
                {
                    result = item.SearchProgramStepData(psID);
                    if (!ReferenceEquals(result, null))
                    {
                        auditKey = item.AuditKey;
                        return result;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Keys are compared after trimming and upper-casing both sides, so " a1" matches "A1 ". A
        /// null auditKey, or a set with a null AuditKey, throws. After a key match with no step
        /// found, the scan goes on, so a later set with the same key can still supply the step.
        /// </summary>
        public IProgramStepData GetProgramStepData(string auditKey, string psID)
        {
            try
            {
                IProgramStepData result = null;
                foreach (AuditAreaProgramSteps item in this)
                {
                    if (item.AuditKey.Trim().ToUpper() != auditKey.Trim().ToUpper())
                        continue;
                    result = item.SearchProgramStepData(psID);
                    if (!ReferenceEquals(result, null))
                    {
                        return result;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #region Cloning
        /// <summary>
        /// Each set is deep-cloned in turn; a failure on any item rethrows, and the partly built
        /// copy is discarded.
        /// </summary>
        public AuditAreaProgramStepsList Clone()
        {
            try
            {
                AuditAreaProgramStepsList newObj = new AuditAreaProgramStepsList();
                AuditAreaProgramSteps newItem = null;
                foreach (AuditAreaProgramSteps item in this)
                {
                    newItem = item.Clone();
                    newObj.Add(newItem);
                }

                return newObj;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region Serialize DeSerialize
        /// <summary>
        /// Returns the root element's OuterXml, so no XML declaration is included; an empty list
        /// gives an empty auditarealist element. bIsRefresh is passed to each set's Serialize.
        /// </summary>
        public string Serialize(bool bIsRefresh)
        {

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode rootNode = xmlDoc.CreateNode(XmlNodeType.Element, "auditarealist", string.Empty);


                foreach (AuditAreaProgramSteps entry in this)
                {
                    XmlNode serializedAuditAreaPSNode = entry.Serialize(ref xmlDoc, bIsRefresh);
                    if (serializedAuditAreaPSNode != null)
                        rootNode.AppendChild(serializedAuditAreaPSNode);
                }
                if (rootNode != null)
                    xmlDoc.AppendChild(rootNode);
                return xmlDoc.DocumentElement.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }
        /// <summary>
        /// Appends to the existing contents; null or empty input returns without change. Only
        /// auditarea elements directly under an auditarealist root are read.
        /// </summary>
        public void Deserialize(string strXML)
        {
            try
            {
                if (string.IsNullOrEmpty(strXML))
                {
                    return;
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strXML);
                AuditAreaProgramSteps auditAreaProgramSteps = null;
                XmlNodeList auditAreaList = xmlDoc.SelectNodes("auditarealist/auditarea");
                foreach (XmlNode node in auditAreaList)
                {
                    auditAreaProgramSteps = new AuditAreaProgramSteps();
                    auditAreaProgramSteps.Deserialize(node as XmlElement);
                    this.Add(auditAreaProgramSteps);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// The select path is relative to the given node, so the node must be the parent of
        /// auditarealist, such as the document, not the auditarealist element itself. A null node
        /// throws, and the error is traced and rethrown.
        /// </summary>
        public void Deserialize(System.Xml.XmlNode xmlNode)
        {
            try
            {
                AuditAreaProgramSteps auditAreaProgramSteps = null;
                XmlNodeList auditAreaList = xmlNode.SelectNodes("auditarealist/auditarea");
                foreach (XmlNode node in auditAreaList)
                {
                    auditAreaProgramSteps = new AuditAreaProgramSteps();
                    auditAreaProgramSteps.Deserialize(node as XmlElement);
                    this.Add(auditAreaProgramSteps);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes each set before clearing the list, so the sets' step lists and dictionaries are
        /// released as well.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (AuditAreaProgramSteps item in this)
                {
                    item.Dispose();
                }

                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
