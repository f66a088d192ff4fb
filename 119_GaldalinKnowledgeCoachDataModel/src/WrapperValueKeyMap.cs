/*
 * Resolves and caches, per normalised title ID, the path of the title's value key map XML, and
 * loads it into a new XDocument on each GetData call. Null is returned when the file is missing or
 * an error is traced.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.ContentLibrary;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.DataModel
{
    public class WrapperValueKeyMap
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
                

                if (!DataList.TryGetValue(titleID.Trim().ToUpper(), out xmlFilePath))
                {
                    
                    xmlFilePath = ContentLibrary.ContentLibrary.GetValueKeyMapXMLFile(titleID);

                    // Without a content library path, the fallback is "KC Key Map
                    // File\Commercial.xml" under the application path; Path.Combine with one
                    // argument returns that concatenation unchanged. Because this fallback is
                    // never empty, a first lookup always caches a path.
                    if (string.IsNullOrEmpty(xmlFilePath)) 
                        xmlFilePath = System.IO.Path.Combine(CommonFunctions.GetAppPath()+ "\\KC Key Map File\\Commercial.xml");


                    if (!string.IsNullOrEmpty(xmlFilePath)) DataList.Add(titleID.Trim().ToUpper(), xmlFilePath);
                }
                else if(!System.IO.File.Exists(xmlFilePath))
                {
                    // When the cached path is gone, only the content library is asked again,
                    // without the Commercial fallback, and the cache is not updated.
                    xmlFilePath = ContentLibrary.ContentLibrary.GetValueKeyMapXMLFile(titleID);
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
