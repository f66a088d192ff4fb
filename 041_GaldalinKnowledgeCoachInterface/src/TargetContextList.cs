using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// List of target contexts.
    /// TargetContext encapsulates what all information needs to be tracked/used when
    /// an user performs drilldown to another worksheet.
    /// </summary>
    public class TargetContextList : List<TargetContext>, IDisposable
    {
        /// <summary>
        /// Deserializes the string passed to it to a list of target contexts.
        /// Essentially it creates a XmlDocument from the string and passes each
        /// XmlElement further down to the TargetContext class.
        /// </summary>
        /// <param name="strXML">Targetcontext in string.</param>
        public void DeSerialize(string strXML)
        {
            try
            {
                if (!string.IsNullOrEmpty(strXML))
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external entities and DTDs in the input are not fetched.
                    doc.XmlResolver = null;
                    doc.LoadXml(strXML);

                    // Only direct "tgtcnt" children of the root element are read. A parse error is
                    // traced and adds nothing, and existing entries are kept, so repeated calls
                    // append.
                    foreach (XmlElement xmlElement in doc.DocumentElement.SelectNodes("tgtcnt"))
                    {
                        TargetContext targetContext = new TargetContext();
                        targetContext.DeSerialize(xmlElement);
                        this.Add(targetContext);
                    }
                }
            }
            catch (Exception exp)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Returns the targetcontext corresponding to the data information.
        /// </summary>
        public TargetContext GetTargetContextBasedOnInformation(string strInfo)
        {
            try
            {
                foreach (TargetContext targetContext in this)
                {
                    // Entries with empty DataInformation are never matched, even when strInfo is
                    // empty.
                    if (!string.IsNullOrEmpty(targetContext.DataInformation))
                    {
                        if (targetContext.DataInformation.IsStringEqual(strInfo))
                        {
                            return targetContext;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
            }

            return null;
        }

        /// <summary>
        /// Returns the targetcontext corresponding the worksheet refernce tag.
        /// </summary>
        public TargetContext GetTargetContextBasedOnWPRefTag(string strWPRegTag)
        {
            try
            {
                foreach (TargetContext targetContext in this)
                {
                    // Entries with an empty work paper tag are skipped, so an empty tag never
                    // matches.
                    if (!string.IsNullOrEmpty(targetContext.WorkPaperDefination))
                    {
                        if (targetContext.WorkPaperDefination.IsStringEqual(strWPRegTag))
                        {
                            return targetContext;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
            }

            return null;
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                foreach (TargetContext targetContext in this)
                {
                    targetContext.Dispose();
                }
                this.Clear();
            }
            catch (Exception exp)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
            }
        }

        #endregion
    }
}
