/*
 * Reads a link target and its display text out of an XML fragment into two settable properties.
 * Any parse failure is traced and swallowed rather than rethrown.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class ArmLinkData
    {
        #region Properties

        public string URL { get; set; }
        public string DisplayText { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// URL comes from the root element's url attribute, and DisplayText from the first
        /// normalText element at any depth below the root. If either is absent, the null
        /// dereference lands in the catch, so URL can end up set while DisplayText keeps its old
        /// value.
        /// </summary>
        public void DeSerialize(string xmlData)
        {
            try
            {
                XElement armInfo = XElement.Parse(xmlData);
                URL = armInfo.Attribute("url").Value;
                DisplayText = armInfo.Descendants("normalText").FirstOrDefault().Value;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
