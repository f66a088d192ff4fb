/*
 * Loads and caches, per title ID, a dictionary of ObjectModalType entries keyed by trimmed
 * upper-case type name. GetData serves a static cache and calls LoadData on a miss. LoadData
 * prefers an 'Object Model Types.xml' in the application folder, announced by a message box, over
 * the content library file, and builds one ObjectModalType from each 'type' element under the
 * root. WrapperDataReferenceObjectModel.AppendChildFromBase looks base types up here in the same
 * trimmed upper-case form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataModel
{
    public class WrapperObjectModelTypes : BaseObjectModalTypes
    {
        /// <summary>
        /// Static cache keyed by trimmed upper-case title ID, created on first use.
        /// </summary>
        private static Dictionary<string, WrapperObjectModelTypes> DataList { get; set; }

        /// <summary>
        /// A failed load is not cached, so each later call retries LoadData and shows the message
        /// again; a null titleID is logged and returns null.
        /// </summary>
        public static WrapperObjectModelTypes GetData(string titleID)
        {
            try
            {
                WrapperObjectModelTypes data = null;
                if (DataList == null)
                {
                    DataList = new Dictionary<string, WrapperObjectModelTypes>();
                }
                DataList.TryGetValue(titleID.Trim().ToUpper(), out data);
                if (data == null)
                {
                    data = LoadData(titleID);
                    if (data != null)
                    {
                        DataList.Add(titleID.Trim().ToUpper(), data);
                    }
                    else
                    {
                        MessageBox.Show("Object Model Type not found.");
                    }
                }
                return data;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Any exception makes the load return null. Examples are no file being found, which leaves
        /// DocumentElement null, or two types whose names match after trimming and upper-casing.
        /// </summary>
        private static WrapperObjectModelTypes LoadData(string titleID)
        {
            using (new FunctionTimer((Func<string>)null))
            {
                try
                {
                    WrapperObjectModelTypes objReturn = null;
                    if (objReturn == null)
                    {
                        objReturn = new WrapperObjectModelTypes();
                        XmlDocument xmlDoc = new XmlDocument();
                        string path = GetFile();
                        if (path.Trim() == string.Empty)
                        {
                            path = ContentLibrary.ContentLibrary.GetObjectModelTypeXMLFile(titleID);
                            if (!string.IsNullOrEmpty(path))
                            {
                                xmlDoc.Load(path);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Object Model Types is read from application path.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            xmlDoc.Load(path);
                        }
                        XmlNodeList elst = xmlDoc.DocumentElement.SelectNodes("type");
                        foreach (XmlNode xEle in elst)
                        {
                            // Each type is built from its element together with the owning
                            // collection and the title ID; its Name supplies the key.
                            ObjectModalType omt = new ObjectModalType((BaseObjectModalTypes)objReturn, titleID, xEle);
                            ((Dictionary<string, ObjectModalType>)objReturn).Add(omt.Name.Trim().ToUpper(), omt);
                        }
                    }
                    return objReturn;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the full path of the override file in the application folder, or an empty string
        /// when it is absent or the check throws.
        /// </summary>
        private static string GetFile()
        {
            string result;
            using (new FunctionTimer((Func<string>)null))
            {
                try
                {
                    string path1 = CommonFunctions.GetAppPath();
                    string path = Path.Combine(path1, "Object Model Types.xml");
                    if (File.Exists(path))
                    {
                        GaldalinTrace.WriteLine("Object Model Types : " + path);
                        result = path;
                    }
                    else
                    {
                        result = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    result = string.Empty;
                }
            }
            return result;
        }
    }
}
