/*
 * Unpacks a content package archive into a per-title temporary folder and reads title details from
 * its KC.xml manifest into settable string and flag properties. The constructor starts every
 * string at empty and both flags at false, so a value stays at that default when the package lacks
 * it. Extract must run first: it fills ExtractDirectory, which the private reader then uses to
 * find KC.xml. The reader parses KC.xml, then parses a second XML document carried as text inside
 * it, and takes licence, version and base-title details from that document's root attributes.
 */
using System;
using System.IO;
using System.Xml;


using ZipOperation = Galdalin.KnowledgeCoach.TitleInstall.ZipOperation;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    /// <summary>
    /// This is a container class for KCP information.
    /// </summary>
    class KCPInfo
    {
        public KCPInfo()
        {
            ExtractDirectory = string.Empty;
            TitleName = string.Empty;
            TitleVersionID = string.Empty;

            LicenceID = string.Empty;
            KCVersionAppKCP = string.Empty;
            KCVersionContentKCP = string.Empty;

            BaseTitleVersionID = string.Empty;
            IsBaseTitle = false;
            BaseTitleName = string.Empty;
            BaseTitleFound = false;
        }

        #region Properties

        /// <summary>
        /// Holds the extraction folder, with a trailing backslash, once Extract has run.
        /// </summary>
        public string ExtractDirectory { get; set; }
        public string TitleName { get; set; }
        /// <summary>
        /// Set from KC.xml, not from the titleVersionID argument of Extract, which only names the
        /// folder.
        /// </summary>
        public string TitleVersionID { get; set; }
        public string LicenceID { get; set; }

        public string KCVersionAppKCP { get; set; }
        public string KCVersionContentKCP { get; set; }

        public string BaseTitleVersionID { get; set; }
        public bool IsBaseTitle { get; set; }
        public string BaseTitleName { get; set; }
        public bool BaseTitleFound { get; set; }

        #endregion


        /// <summary>
        /// Extract the zip
        /// Extract title information 
        /// </summary>
        public void Extract(string kcpFileName, string titleVersionID)
        {
            // Each title version gets its own subfolder under the temp path, for example
            // %TEMP%\KCTitleInstaller\abc for titleVersionID "abc"; a folder that already exists
            // is reused as it is.
            string extractDirectory = Path.Combine(Path.GetTempPath(), "KCTitleInstaller", titleVersionID);

            if (!Directory.Exists(extractDirectory))
            {
                Directory.CreateDirectory(extractDirectory);
            }

            string errorMsg = string.Empty;

            ZipOperation epZipUnZip = new ZipOperation();
            // Extracts all entries ("*") into the folder, passing false for recurse and
            // preservePath; the wrapper returns nothing, so problems come back only as text in
            // errorMsg.
            epZipUnZip.UnZip(kcpFileName, "*", extractDirectory, false, false, "ZIP_PASSWORD_PLACEHOLDER", out errorMsg);

            // Only the exact text that ResourceHelper returns for Msg_TitleVer_Error is taken as a
            // bad package password and turned into an exception; any other errorMsg value does not
            // stop the method.
            if (errorMsg == ResourceHelper.GetString("Msg_TitleVer_Error"))
            {
                throw new ApplicationException(ResourceHelper.GetString("Msg_InvalidPasswordInContentPackage"));
            }

            // The separator is added after unzipping; Path.Combine in the reader still yields a
            // single separator before KC.xml.
            ExtractDirectory = extractDirectory + @"\";

            ExtractTitleInformation();
        }

        private void ExtractTitleInformation()
        {
            string xpath = string.Empty;
            string titleXml = string.Empty;

            //extract the title id
            XmlNode node;
            XmlDocument doc = new XmlDocument();

            CommonFunctions.AppendLog("Loading unzipped xml: " + ExtractDirectory + @"\" + "KC.xml");
            // XmlDocument.Load throws if KC.xml is absent or malformed, and that exception leaves
            // Extract before any property is read.
            doc.Load(Path.Combine(ExtractDirectory, "KC.xml"));

            XmlElement kcRoot = doc.DocumentElement;

            // The first TitleVersion element anywhere below the root supplies the id and the name;
            // a missing node leaves the property empty.
            xpath = ".//Ecosystem.TitleVersion/TitleVersionID";
            node = kcRoot.SelectSingleNode(xpath);
            if (node != null)
            {
                TitleVersionID = node.InnerText;
            }

            xpath = ".//Ecosystem.TitleVersion/Name";
            node = kcRoot.SelectSingleNode(xpath);
            if (node != null)
            {
                TitleName = node.InnerText;
            }

            //extract the title xml
            xpath = ".//Ecosystem.TitleVersion/ItemXML";
            // ItemXML holds a whole XML document as escaped text, so its InnerText is parsed again
            // into the same XmlDocument, replacing its content; KC.xml nodes are no longer
            // reachable after this point.
            node = kcRoot.SelectSingleNode(xpath);
            if (node != null)
            {
                titleXml = node.InnerText;
                doc.LoadXml(titleXml);
                kcRoot = doc.DocumentElement;

                if (kcRoot != null)
                {
                    //extract the licence id
                    XmlAttribute xmlAttribute = kcRoot.Attributes["licenceguid"];
                    if (xmlAttribute != null)
                    {
                        LicenceID = xmlAttribute.InnerText;
                    }

                    xmlAttribute = kcRoot.Attributes["KCVersionApp"];
                    if (xmlAttribute != null)
                    {
                        KCVersionAppKCP = xmlAttribute.InnerText;
                    }

                    xmlAttribute = kcRoot.Attributes["KCVersionContent"];
                    if (xmlAttribute != null)
                    {
                        KCVersionContentKCP = xmlAttribute.InnerText;
                    }

                    //extract the base title version
                    xmlAttribute = kcRoot.Attributes["basetitleid"];
                    if (xmlAttribute != null)
                    {
                        BaseTitleVersionID = xmlAttribute.Value;
                    }

                    //extract isbase title
                    xmlAttribute = kcRoot.Attributes["isbasetitle"];
                    if (xmlAttribute != null)
                    {
                        // Convert.ToBoolean accepts only "true" or "false", ignoring case and
                        // surrounding white space; other text such as "1" throws a FormatException
                        // that escapes Extract.
                        IsBaseTitle = Convert.ToBoolean(xmlAttribute.Value);
                    }

                    //extract base title name
                    xmlAttribute = kcRoot.Attributes["basetitlename"];
                    if (xmlAttribute != null)
                    {
                        BaseTitleName = xmlAttribute.Value;
                    }

                    // When basetitlename is missing or empty, the base title id is used as the
                    // name; if both are missing the name stays empty.
                    if (string.IsNullOrEmpty(BaseTitleName))
                    {
                        BaseTitleName = BaseTitleVersionID;
                    }
                }
            }
        }
    }
}
