/*
 * Caches, per normalised title ID, the path of the title's roll-forward map XML obtained from the
 * content library. Every GetData call loads that file into a new XDocument.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.ContentLibrary;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.DataModel
{
    public class WrapperRollForwardMap
    {
        #region Static Properties
        private static Dictionary<string, string> DataList { get; set; }
        #endregion

        #region Public Static Methods
        public static XDocument GetData(string titleID)
        {
            try
            {
                string xmlFilePath = string.Empty;

                if (DataList == null) { DataList = new Dictionary<string, string>(); }


                // An empty path is not cached, so the content library is asked again next time. If
                // a cached path no longer exists on disk, a fresh path is fetched for this call
                // only and the cache keeps the old entry. Returns null when no existing file is
                // found or an exception is traced.
                if (!DataList.TryGetValue(titleID.Trim().ToUpper(), out xmlFilePath))
                {

                    xmlFilePath = ContentLibrary.ContentLibrary.GetRollforwardMapXMLFile(titleID);
                    
                    if (!string.IsNullOrEmpty(xmlFilePath)) DataList.Add(titleID.Trim().ToUpper(), xmlFilePath);
                }
                else if (!System.IO.File.Exists(xmlFilePath))
                {
                    xmlFilePath = ContentLibrary.ContentLibrary.GetRollforwardMapXMLFile(titleID);

                }



                if (System.IO.File.Exists(xmlFilePath))
                {
                    return XDocument.Load(xmlFilePath);
                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }

            return null;
        }
        #endregion
    }
}
