/*
 * Narrows the catalog-backed workpaper cache so that a cached file is reused only when all of
 * these match what was recorded when the file was placed: the template's file name and last-write
 * time, its title-license GUID and template GUID custom document properties, and the running
 * assembly's version. The constructor points the cache at a Galdalin.Engagement.WorkpaperCache
 * folder under the local application data directory. OverrideConfiguration can redirect it, but it
 * should be called before the first cache operation, because the base class loads the catalog
 * document on first access and keeps it. The three public methods forward to the base class and
 * rethrow, after tracing, anything that escapes it.
 */
namespace Galdalin.TorreZa.Common
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;

    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;

    [Guid("36065515-7F72-4a9e-AD6F-49C6EC04C25B"), ComDefaultInterface(typeof(ITemplateToWorkpaperCache))]
    #region Class KtTemplateToWorkpaperCache is root KT implmentation
	public class KtTemplateToWorkpaperCache : TemplateToWorkpaperCache, ITemplateToWorkpaperCache
	{
		public KtTemplateToWorkpaperCache() : base()
		{
            using (new FunctionTimer())
            {
                // This is the per-user default location, and the catalog file inside it is named
                // by DEFAULT_CATALOG_FILENAME. The directory and an empty Catalog root are created
                // only when the catalog is first loaded.
                SetCacheLocation(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Galdalin.Engagement.WorkpaperCache"), DEFAULT_CATALOG_FILENAME);
            }
		}

        /// <summary>
        /// Function used to set the cache parameters using the external configuration
        /// </summary>
        /// <param name="strCachePath"></param>
        /// <param name="strCatalogFile"></param>
        public  void OverrideConfiguration(string strCachePath, string strCatalogFile)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Only the stored paths change here. A catalog loaded by an earlier call stays
                    // in use, because the base property reloads only while its cached document is
                    // null.
                    SetCacheLocation(strCachePath, strCatalogFile);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public override bool IsWorkPaperInCache(string templateFileName)
		{
			try
			{
                // The base method traces its own exceptions and returns false, so this rethrow is
                // reached only for failures outside its try block.
                return base.IsWorkPaperInCache(templateFileName);
			}
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            } 
		} 

        public override bool PickupWorkPaperFromCache(string templateFileName, string destinationFileName)
		{
            using (new FunctionTimer())
            {
                try
                {
                    return base.PickupWorkPaperFromCache(templateFileName, destinationFileName);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
		}

        public override bool PlaceWorkPaperIntoCache(string templateFileName, string sourceFileName)
		{
            using (new FunctionTimer())
            {
                try
                {
                    return base.PlaceWorkPaperIntoCache(templateFileName, sourceFileName);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
		}

        [ComVisible(false)]
		#region Protected Methods used to encapsulate KT-Specific Template Metadata implementation
        protected override bool SetAttributesInCatalog(XmlNode newNode, string templateFileNameFullPath, string sourceFileNameFullPath)
        {
            using (new FunctionTimer())
            {
                bool result = false;

                try
                {
                    // The base attributes are written first: cache file name, template file name,
                    // last access time and modified time. Any exception rethrown here makes
                    // AppendFileNameToCatalog return false, and PlaceWorkPaperIntoCache then
                    // deletes the copied file.
                    if (base.SetAttributesInCatalog(newNode, templateFileNameFullPath, sourceFileNameFullPath))
                    {
                        XmlAttribute newAttribute = null;
                        newAttribute = XmlDOM.CreateAttribute(ATTRIBUTE_TEMPLATE_TITLEGUID);
                        // Values are stored as text so that CompareIdentityAttributes can later
                        // compare them trimmed and case-insensitively. If the property call
                        // returns null, ToString throws and no entry is added.
                        newAttribute.InnerText = m_DosFileWrapper.GetCustomDocumentProperty(templateFileNameFullPath,
                            Galdalin.TorreZa.DataAccess.WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID).ToString();
                        newNode.Attributes.Append(newAttribute);

                        newAttribute = XmlDOM.CreateAttribute(ATTRIBUTE_TEMPLATE_GUID);
                        newAttribute.InnerText = m_DosFileWrapper.GetCustomDocumentProperty(templateFileNameFullPath,
                            Galdalin.TorreZa.DataAccess.WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID).ToString();
                        newNode.Attributes.Append(newAttribute);

                        newAttribute = XmlDOM.CreateAttribute(ATTRIBUTE_SAVEDBY_ASSEMBLYVERSION);
                        newAttribute.InnerText = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        newNode.Attributes.Append(newAttribute);

                        result = true;
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                return result;
            }
        }

        [ComVisible(false)]
        protected override bool CompareIdentityAttributes(XmlNode xmlNode, string templateFileNameFullPath)
        {
            bool result = false;

            try
            {
                // The GUID properties are read from the template only after the file name matches,
                // so entries for other templates cause no document property reads.
                if (base.CompareIdentityAttributes(xmlNode, templateFileNameFullPath))
                {
                    string templateTitleGuid = m_DosFileWrapper.GetCustomDocumentProperty(
                        templateFileNameFullPath, Galdalin.TorreZa.DataAccess.WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID).ToString();
                    string templateGuid = m_DosFileWrapper.GetCustomDocumentProperty(
                        templateFileNameFullPath, Galdalin.TorreZa.DataAccess.WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID).ToString();
                    // Both GUIDs must match. An entry that lacks either attribute throws on Value,
                    // and the catch turns that into false, so GetFileNameFromCatalog skips the
                    // entry rather than removing it.
                    result =(xmlNode.Attributes[ATTRIBUTE_TEMPLATE_TITLEGUID].Value.Trim().ToUpper() ==
                        templateTitleGuid.Trim().ToUpper() &&
                        xmlNode.Attributes[ATTRIBUTE_TEMPLATE_GUID].Value.Trim().ToUpper()== templateGuid.Trim().ToUpper());
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                result = false;
            }
            return result;
        }

        [ComVisible(false)]
        protected override bool CompareVersionAttributes(XmlNode xmlNode, string templateFileNameFullPath)
        {
            using (new FunctionTimer())
            {
                bool result = false;

                try
                {
                    // This runs only when the recorded last-write time matches the template's. A
                    // false result from either check makes GetFileNameFromCatalog remove the entry
                    // and save the catalog.
                    if (base.CompareVersionAttributes(xmlNode, templateFileNameFullPath))
                    {
                        result = (xmlNode.Attributes[ATTRIBUTE_SAVEDBY_ASSEMBLYVERSION].Value.Trim().ToUpper()
                            == Assembly.GetExecutingAssembly().GetName().Version.ToString().Trim().ToUpper());
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    result = false;
                }

                return result;
            }
        }
        #endregion
    }
    #endregion
}
