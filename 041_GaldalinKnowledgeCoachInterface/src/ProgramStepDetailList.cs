/*
 * Stores a program's steps as a list of ProgramStepDetail and turns them into XML and back.
 * Serialize builds one psdetlist element holding each step's psdet element. DeSerialize reads
 * those psdet elements back through the psdetlist's parent node. Dispose releases every step and
 * then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// A class which inherits the list and maintain the list of program step collection
    /// </summary>
    public class ProgramStepDetailList : List<ProgramStepDetail>, IDisposable
    {
        #region Methods and Functions

        /// <summary>
        /// Serializes the specified xml document.
        /// </summary>
        /// <param name="xmlDocument">The xml document.</param>
        /// <returns></returns>
        public XmlNode Serialize(XmlDocument xmlDocument)
        {
            XmlNode xmlProgarmStep = null;
            XmlNode xmlProgarmStepList = null;
            try
            {
                // All steps go under a single psdetlist element, and each ProgramStepDetail writes
                // its own psdet child with name, id and ddown.
                xmlProgarmStepList = xmlDocument.CreateElement("psdetlist");
                foreach (ProgramStepDetail programStepDetail in this)
                {
                    xmlProgarmStep = programStepDetail.Serialize(xmlDocument);
                    xmlProgarmStepList.AppendChild(xmlProgarmStep);
                }
            }
            catch (Exception generalExp)
            {
                // On failure the exception is traced and the list built so far is returned, or
                // null if the psdetlist element was never created.
                GaldalinTrace.WriteException(generalExp);
            }
            return xmlProgarmStepList;
        }

        /// <summary>
        /// Deserializes the specified xml node.
        /// </summary>
        /// <param name="psNode">The xml node.</param>
        public void DeSerialize(XmlNode psNode)
        {
            try
            {
                XmlNodeList xmlNodeList = null;
                ProgramStepDetail programStepDetail = null;
                if (psNode != null)
                {
                    // The path is relative, so psNode must be the parent of psdetlist, that is,
                    // the node Serialize's result was appended to, not psdetlist itself.
                    xmlNodeList = psNode.SelectNodes("psdetlist/psdet");
                    if (xmlNodeList != null && xmlNodeList.Count > 0)
                    {
                        foreach (XmlElement xmlElement in xmlNodeList)
                        {
                            if (xmlElement != null)
                            {
                                programStepDetail = new ProgramStepDetail();
                                programStepDetail.DeSerialize(xmlElement);
                                if (programStepDetail != null)
                                {
                                    // Steps are appended to any already in the list, which is not
                                    // cleared first, so reading the same XML twice holds each step
                                    // twice.
                                    this.Add(programStepDetail);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception generalExp)
            {
                // Steps read before the exception stay in the list.
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion 
        #region IDisposable Members

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (ProgramStepDetail progarmDetail in this)
                {
                    progarmDetail.Dispose();
                }
                // Clear runs only after every step is disposed, so each step has already dropped
                // its drill-down details when the list empties.
                this.Clear();
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion
    }
}
