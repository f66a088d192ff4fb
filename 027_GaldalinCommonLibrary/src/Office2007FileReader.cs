/*
 * Opens an Office Open XML package and edits its custom document properties (docProps/custom.xml).
 * UnPack copies the document to a uniquely named .zip in the temp folder, extracts it into a fresh
 * temp folder, and loads custom.xml into an XmlDocument, creating the part and registering it in
 * [Content_Types].xml and _rels/.rels when it is absent. The read, set, add and delete methods
 * then work on that in-memory document, and each does nothing while it is null. Pack(true) saves
 * the XML, rezips the folder over the original file and removes the temp copies, while Pack(false)
 * copies the untouched zip back and cleans up. Exceptions are passed to ExceptionHandler.Publish
 * rather than thrown, so callers see failures only as null, false or no change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Helper.Resources;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// An instance holds one unpacked document at a time. The paths UnPack records in the fields
    /// are the ones Pack later zips, copies back and deletes, so UnPack and Pack have to be called
    /// on the same instance and in that order.
    /// </summary>
    public class Office2007FileReader
    {
        #region Constants
        /// <summary>
        /// Namespace of the typed value elements (vt:lpwstr, vt:i4 and so on) that
        /// AddCustomPropertyFromXML creates under each property element.
        /// </summary>
        private const string CustomVTypesSchema = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        /// <summary>
        /// Namespace of the Properties root and its property children. The query methods bind it to
        /// the prefix "op", because an unprefixed XPath step would match nothing in a namespace.
        /// </summary>
        private const string CustomPropertiesSchema = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
        #endregion
        #region Private Members
        /// <summary>
        /// In-memory custom.xml. It stays null until LoadCustomDocProperties succeeds, and every
        /// property method checks it before doing anything.
        /// </summary>
        private XmlDocument _xmlCustomDocPropertiesDoc;
        /// <summary>
        /// Mode chosen at UnPack. Pack's switch reads it to decide whether custom.xml is saved
        /// before zipping.
        /// </summary>
        private Office2007FileReadContent _office2007FileReadContent;
        /// <summary>
        /// Path of the original document. Pack and Zip copy the archive over this file.
        /// </summary>
        private string _officeXFileName;
        /// <summary>
        /// Temp copy of the document with a .zip extension. It is empty until UnZip copies a
        /// supported file.
        /// </summary>
        private string _zipFileName;
        /// <summary>
        /// Full path of docProps\custom.xml inside the extraction folder. LoadCustomDocProperties
        /// sets it and SaveCustomDocProperties writes to it.
        /// </summary>
        private string _customDocPropertyFile;
        /// <summary>
        /// Actual extraction folder, which may carry a numeric suffix added to avoid an existing
        /// folder.
        /// </summary>
        private string _unPackedFolder;
        private string _unPackedRootFolder;
        #endregion
        #region Properties
        /// <summary>
        /// Returns the live document, so edits a caller makes through it reach the file only when
        /// Pack(true) runs.
        /// </summary>
        public XmlDocument CustomDocPropertiesDoc
        {
            get
            {
                return _xmlCustomDocPropertiesDoc;
            }

        }
        /// <summary>
        /// Setting this changes only what Pack saves. It loads nothing; only UnPack reads
        /// custom.xml.
        /// </summary>
        public Office2007FileReadContent EnumOffice2007FileReadContent
        {
            get
            {
                return _office2007FileReadContent;
            }
            set
            {
                _office2007FileReadContent = value;
            }
        }

        /// <summary>
        /// UnPack overwrites this value. Setting it after UnPack changes the file that Pack
        /// overwrites.
        /// </summary>
        public string OfficeXFileName
        {
            get
            {
                return _officeXFileName;
            }
            set
            {
                _officeXFileName = value;
            }
        }

        public string ZipFileName
        {
            get
            {
                return _zipFileName;
            }
            set
            {
                _zipFileName = value;
            }
        }
        /// <summary>
        /// There is no setter; the value is assigned only by LoadCustomDocProperties.
        /// </summary>
        public string CustomDocPropertyFile
        {
            get
            {
                return _customDocPropertyFile;
            }
        }
        public string UnPackedFolder
        {
            get
            {
                return _unPackedFolder;
            }
            set
            {
                _unPackedFolder = value;
            }
        }

        public string UnPackedRootFolder
        {
            get
            {
                return _unPackedRootFolder;
            }
            set
            {
                _unPackedRootFolder = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Paths start empty and the XML document starts null, so the property methods are no-ops
        /// until UnPack is called.
        /// </summary>
        public Office2007FileReader()
        {
            _officeXFileName = string.Empty;
            _zipFileName = string.Empty;
            _customDocPropertyFile = string.Empty;
            _unPackedFolder = string.Empty;
            _unPackedRootFolder = string.Empty;

        }
        /// <summary>
        /// Unpacks immediately in CustomProperties mode. Any failure is published inside UnPack, so
        /// the constructor itself does not throw for a bad file.
        /// </summary>
        public Office2007FileReader(string sFileName)
        {
            _officeXFileName = string.Empty;
            _zipFileName = string.Empty;
            _customDocPropertyFile = string.Empty;
            _unPackedFolder = string.Empty;
            _unPackedRootFolder = string.Empty;
            UnPack(sFileName,Office2007FileReadContent.CustomProperties);

        }
        /// <summary>
        /// Same as the single-argument constructor, except that the caller chooses which content is
        /// loaded.
        /// </summary>
        public Office2007FileReader(string sFileName
            ,Office2007FileReadContent enumOffice2007FileReadContent
            )
        {
            _officeXFileName = string.Empty;
            _zipFileName = string.Empty;
            _customDocPropertyFile = string.Empty;
            _unPackedFolder = string.Empty;
            _unPackedRootFolder = string.Empty;
            UnPack(sFileName,enumOffice2007FileReadContent);
        }
        #endregion
        #region Public Members
        /// <summary>
        /// The file name and mode are stored before unzipping, so Pack still has them if a later
        /// step fails. CustomProperties and All both load only custom.xml. Any other value leaves
        /// the XML document null because the switch has no default.
        /// </summary>
        public void UnPack(string sFileName,Office2007FileReadContent enumOffice2007FileReadContent)
        {
            try
            {
                 _officeXFileName = sFileName;
                 _office2007FileReadContent = enumOffice2007FileReadContent;

                // UnZip returns false when the file does not exist or extraction throws. In that
                // case nothing is loaded and the property methods do nothing.
                if (UnZip() )
                {
                    switch (enumOffice2007FileReadContent)
                    {
                        case Office2007FileReadContent.CustomProperties:
                            LoadCustomDocProperties();
                            break;
                        case Office2007FileReadContent.All:
                            LoadCustomDocProperties();
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is published together with the file name and mode, and it is not
                // rethrown.
                ExceptionHandler.Publish(e,this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name, sFileName, enumOffice2007FileReadContent.ToString());
            }
        }
        /// <summary>
        /// Ends the session that UnPack started. With bSave true, the edited XML is written into
        /// the folder and Zip rebuilds the archive over the original. With false, the unchanged zip
        /// copy is restored over the original and the temp folder and zip are deleted, which
        /// discards any edits.
        /// </summary>
        public void Pack(bool bSave)
        {
            try
            {
                // Saving has to come before Zip so that the rewritten custom.xml is inside the
                // folder when it is compressed.
                if (bSave)
                {
                    switch (_office2007FileReadContent)
                    {
                        case Office2007FileReadContent.CustomProperties:
                            SaveCustomDocProperties();
                            break;
                        case Office2007FileReadContent.All:
                            SaveCustomDocProperties();
                            break;
                    }
                    Zip();
                }
                else
                {
                    // In this branch the zip copy was never modified, so copying it back writes
                    // the original's bytes as they were when UnPack ran.
                    FileInfo fileInfo = new FileInfo(_zipFileName);
                    fileInfo.CopyTo(_officeXFileName, true);
                    if (Directory.Exists(_unPackedFolder))
                    {
                        Directory.Delete(_unPackedFolder, true);
                    }
                    if (File.Exists(_zipFileName))
                    {
                        File.Delete(_zipFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in any step is published. The cleanup steps after the failing one are
                // skipped.
                ExceptionHandler.Publish(ex, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name, bSave);
            }
        }
        /// <summary>
        /// Matches on the file name's ending only, using EndsWith's default case-sensitive
        /// comparison. For example, "report.docx" returns true, while "report.doc" and
        /// "REPORT.DOCX" return false. A null name throws inside the try, and the method publishes
        /// the exception and returns false.
        /// </summary>
        public static bool IsSupported(string filename)
        {
            try
            {
                return (
                                                            filename.EndsWith(".docx") ||
                                                            filename.EndsWith(".xlsx") ||
                                                            filename.EndsWith(".docm") ||
                                                            filename.EndsWith(".xlsm") ||
                                                            filename.EndsWith(".dotx") ||
                                                            filename.EndsWith(".xltx") ||
                                                            filename.EndsWith(".dotm") ||
                                                            filename.EndsWith(".xltm") ||
                                                            filename.EndsWith(".pptx") ||
                                                            filename.EndsWith(".potx") ||
                                                            filename.EndsWith(".pptm") ||

                                                            filename.EndsWith(".potm"));
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, System.Reflection.MethodInfo.GetCurrentMethod().Name, filename);
                return false;
            }

        }

        #endregion

        #region Private 
        /// <summary>
        /// Creates the temp copy and the extraction folder, then extracts the copy into the folder.
        /// Returns true once ZipUnZipWrapper.UnZip finishes, and false if the document is missing
        /// or any step throws.
        /// </summary>
        private bool UnZip()
        {
            try
            {
                // Suffix counter used only when the extraction folder name is already taken. It
                // starts at 1.
                int iUnPackedFolderNameIndex = 1;
                if (!File.Exists(_officeXFileName))
                    return false;
                else
                {
                    if (IsSupported(_officeXFileName))
                    {
                        FileInfo fileInfo = new FileInfo(_officeXFileName);
                        // The copy is named after the document plus a unique suffix with a .zip
                        // extension in the temp folder, so documents with the same base name in
                        // different folders get separate copies.
                        _zipFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(),  System.IO.Path.GetFileNameWithoutExtension(_officeXFileName) + "_" + Guid.NewGuid().ToString("N") + ".zip");
                        fileInfo.CopyTo(_zipFileName, true);
                    }
                    // GetTempPath returns a path ending in a directory separator, so the plain
                    // string concatenation below produces a folder directly inside the temp
                    // folder.
                    _unPackedRootFolder = Path.GetTempPath();
                    _unPackedFolder = _unPackedRootFolder;
                    // The folder name is the zip's file name without extension, for example
                    // temp\report_<32 hex digits>.
                    _unPackedFolder += Path.GetFileNameWithoutExtension(_zipFileName);
                    string unPackedFolder = _unPackedFolder;
                    // While the name is taken, the loop tries base+"1", then base+"2", and so on.
                    // Each try appends the counter to the base name rather than to the previous
                    // attempt, so a taken "X" and "X1" lead to "X2".
                    while (Directory.Exists(unPackedFolder))
                    {
                        unPackedFolder = _unPackedFolder + iUnPackedFolderNameIndex.ToString();
                        iUnPackedFolderNameIndex++;
                    }
                    _unPackedFolder = unPackedFolder;
                    // The folder is created before extraction so that ZipUnZipWrapper.UnZip
                    // receives an existing target.
                    Directory.CreateDirectory(_unPackedFolder);
                    ZipUnZipWrapper.UnZip(_zipFileName, _unPackedFolder);
                    return true;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name);
                return false;
            }
        }
        /// <summary>
        /// Rebuilds the archive from the extraction folder and copies it over the original
        /// document. The temp folder and zip are deleted only after that copy succeeds, because an
        /// exception jumps to the catch and skips the later steps, leaving the original and the
        /// temp files as they were.
        /// </summary>
        private void Zip()
        {
            try
            {
                FileInfo fileInfo = new FileInfo(_zipFileName);
                FileAttributes attributes = fileInfo.Attributes;
                // A read-only flag on the old copy would make the File.Delete below fail, so the
                // flag is cleared first.
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {   
                    FileAttributes z = System.IO.File.GetAttributes(_zipFileName);
                    z = z &= ~FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(_zipFileName,z);
                }
                // The copy made by UnZip is removed before ZipDirectory builds the new archive at
                // the same path.
                if (File.Exists(_zipFileName))
                {
                    File.Delete(_zipFileName);
                }

                ZipUnZipWrapper.ZipDirectory(_zipFileName, _unPackedFolder);

                FileInfo fileInfo1 = new FileInfo(_zipFileName);
                // This overwrites the original document with the rebuilt archive. The cleanup
                // below runs only after this copy has succeeded.
                fileInfo1.CopyTo(_officeXFileName, true);
                if (Directory.Exists(_unPackedFolder))
                {
                    Directory.Delete(_unPackedFolder, true);
                }
                if (File.Exists(_zipFileName))
                {
                    File.Delete(_zipFileName);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Builds the custom.xml path by string concatenation with a backslash. When the part is
        /// missing it is created and registered; otherwise it is loaded from disk.
        /// </summary>
        private void LoadCustomDocProperties()
        {
            try
            {
                _customDocPropertyFile = _unPackedFolder + @"\docProps\custom.xml";
                if (!File.Exists(_customDocPropertyFile))
                {
                    CreateCustomDocProperty();
                }
                else
                {
                    _xmlCustomDocPropertiesDoc = new XmlDocument();
                    // A null resolver stops the load from fetching external resources such as DTDs
                    // referenced by the file.
                    _xmlCustomDocPropertiesDoc.XmlResolver = null;
                    _xmlCustomDocPropertiesDoc.Load(_customDocPropertyFile);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Writes the document back to the path set during loading. Nothing is written while the
        /// document is null. Pack calls this before Zip so the change is included in the archive.
        /// </summary>
        private void SaveCustomDocProperties()
        {
            try
            {
                if (_xmlCustomDocPropertiesDoc != null)
                {
                    _xmlCustomDocPropertiesDoc.Save(_customDocPropertyFile);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Creates custom.xml from the embedded template and then adds the two entries an Open XML
        /// package needs to find a new part: an Override content type in [Content_Types].xml and a
        /// relationship in _rels/.rels.
        /// </summary>
        private void CreateCustomDocProperty()
        {
            try
            {
                StringBuilder sbCustomDocProperty = new StringBuilder(Helper.Resources.Resources.custom);
                _xmlCustomDocPropertiesDoc = new XmlDocument();
                _xmlCustomDocPropertiesDoc.LoadXml(sbCustomDocProperty.ToString());
                _xmlCustomDocPropertiesDoc.Save(_customDocPropertyFile);
                XmlDocument xmlcontentDoc = new XmlDocument();
                xmlcontentDoc.XmlResolver = null;
                string strContentTypesFile = System.IO.Path.Combine(_unPackedFolder, "[Content_Types].xml");
                xmlcontentDoc.Load(strContentTypesFile);
                // CreateElement without a namespace creates an element in no namespace. Once it is
                // appended under the root, which has a default namespace, it serializes with
                // xmlns="".
                XmlElement xElement = xmlcontentDoc.CreateElement("Override");
                xElement.SetAttribute("PartName", "/docProps/custom.xml");
                xElement.SetAttribute("ContentType", "application/vnd.openxmlformats-officedocument.custom-properties+xml");
                xmlcontentDoc.DocumentElement.AppendChild(xElement);
                // Stripping xmlns="" and reparsing through InnerXml puts the new element into the
                // root's default namespace.
                xmlcontentDoc.InnerXml = xmlcontentDoc.InnerXml.Replace((@"xmlns=" + '"' + '"').ToString(), string.Empty);
                xmlcontentDoc.Save(strContentTypesFile);
                XmlDocument xmlRelsDoc = new XmlDocument();
                xmlRelsDoc.XmlResolver = null;
                string strRelsFile = _unPackedFolder + @"\_rels\.rels";
                xmlRelsDoc.Load(strRelsFile);
                // Scans the existing relationship Ids by removing "rId" and parsing the remainder
                // as an integer, keeping the largest value. Ids that are not numeric are skipped.
                // For example, rId1, rId2 and rId5 give 5, and the new Id becomes "rID6".
                XmlNodeList xmlRelNodes = xmlRelsDoc.DocumentElement.GetElementsByTagName("Relationship");
                string strRelId = string.Empty;
                int inMaxRelId = 0;
                int inRelId = 0;
                foreach (XmlNode xmlNode in xmlRelNodes)
                {
                    strRelId = xmlNode.Attributes["Id"].InnerText;
                    strRelId = strRelId.Replace("rId", string.Empty);
                    if (int.TryParse(strRelId, out inRelId))
                    {
                        if (inRelId > inMaxRelId)
                        {
                            inMaxRelId = inRelId;
                        }
                    }
                }
                inMaxRelId++;
                XmlElement element = xmlRelsDoc.CreateElement("Relationship");
                element.SetAttribute("Id", "rID" + inMaxRelId.ToString());
                element.SetAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties");
                element.SetAttribute("Target", "docProps/custom.xml");
                xmlRelsDoc.DocumentElement.AppendChild(element);
                // Same xmlns="" removal as for the content types file, so the new Relationship
                // element takes the root's namespace.
                xmlRelsDoc.InnerXml = xmlRelsDoc.InnerXml.Replace((@"xmlns=" + '"' + '"').ToString(), string.Empty);
                xmlRelsDoc.Save(strRelsFile);
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Returns one entry per property element, in document order. The array is sized from the
        /// iterator's Count before the loop runs. The result is null when nothing is loaded or on
        /// error. If ReadPropertyData fails for an element, it returns null and that slot holds
        /// null.
        /// </summary>
        public void ReadCustomDocumentPropertyFromXML(out CustomPropertyValue[] arrCustomDocProps)
        {
            try
            {
                arrCustomDocProps = null;
                if (_xmlCustomDocPropertiesDoc != null)
                {
                    // Navigators over an XmlDocument implement IHasXmlNode, which is what lets the
                    // loop cast Current and get the underlying XmlNode for ReadPropertyData.
                    XPathNavigator xpNav = _xmlCustomDocPropertiesDoc.DocumentElement.CreateNavigator();
                    XmlNamespaceManager xmlManager = new XmlNamespaceManager(_xmlCustomDocPropertiesDoc.NameTable);
                    xmlManager.AddNamespace("op", CustomPropertiesSchema);
                    XPathNodeIterator xNodeIterator = xpNav.Select("/op:Properties/op:property", xmlManager);
                    arrCustomDocProps = new CustomPropertyValue[xNodeIterator.Count];
                    int inCount = 0;
                    while (xNodeIterator.MoveNext())
                    {
                        XmlNode customPropNode = ((IHasXmlNode)xNodeIterator.Current).GetNode();
                        arrCustomDocProps[inCount++] = ReadPropertyData(customPropNode);
                    }
                }
            }
            catch (Exception e)
            {
                arrCustomDocProps = null;
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Returns the first property whose name matches, or null. The comparison is upper-cased on
        /// both sides, and only the search name is trimmed. For example, " client " matches a
        /// property named "Client". An element without a name attribute throws, and the method then
        /// returns null.
        /// </summary>
        public CustomPropertyValue ReadCustomDocumentPropertyFromXML(string sPropName)
        {
            try
            {
                if (_xmlCustomDocPropertiesDoc != null)
                {
                    XPathNavigator xpNav = _xmlCustomDocPropertiesDoc.DocumentElement.CreateNavigator();
                    XmlNamespaceManager xmlManager = new XmlNamespaceManager(_xmlCustomDocPropertiesDoc.NameTable);
                    xmlManager.AddNamespace("op", CustomPropertiesSchema);
                    XPathNodeIterator xNodeIterator = xpNav.Select("/op:Properties/op:property", xmlManager);
                    while (xNodeIterator.MoveNext())
                    {
                        XmlNode customPropNode = ((IHasXmlNode)xNodeIterator.Current).GetNode();
                        if (customPropNode.Attributes.GetNamedItem("name").Value.ToUpper() == sPropName.ToUpper().Trim())
                        {
                            return ReadPropertyData(customPropNode);
                        }
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name, sPropName);
                return null;
            }

        }
        /// <summary>
        /// Removes only the first property whose name matches, using the same case-insensitive
        /// comparison as the lookup. The loop stops after that removal, so any later elements with
        /// the same name remain.
        /// </summary>
        public void DeleteCustomPropertyFromXML(string sPropName)
        {
            try
            {
                if (_xmlCustomDocPropertiesDoc != null)
                {
                    XPathNavigator xpNav = _xmlCustomDocPropertiesDoc.DocumentElement.CreateNavigator();
                    XmlNamespaceManager xmlManager = new XmlNamespaceManager(_xmlCustomDocPropertiesDoc.NameTable);
                    xmlManager.AddNamespace("op", CustomPropertiesSchema);

                    XPathNodeIterator xNodeIterator = xpNav.Select("/op:Properties/op:property", xmlManager);
                    while (xNodeIterator.MoveNext())
                    {
                        XmlNode customPropNode = ((IHasXmlNode)xNodeIterator.Current).GetNode();
                        if (customPropNode.Attributes.GetNamedItem("name").Value.ToUpper() == sPropName.ToUpper().Trim())
                        {
                            _xmlCustomDocPropertiesDoc.DocumentElement.RemoveChild(customPropNode);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name, sPropName);
            }

        }
        /// <summary>
        /// Updates a property or adds it. When a name matches, only the text of its first child
        /// element is replaced, and that element keeps its existing vt type even if Type differs.
        /// When no name matches, the property is appended through AddCustomPropertyFromXML.
        /// </summary>
        public void SetCustomPropertyFromXML(CustomPropertyValue objCustomPropertyValue)
        {
            try
            {
                if (_xmlCustomDocPropertiesDoc != null)
                {
                    XPathNavigator xpNav = _xmlCustomDocPropertiesDoc.DocumentElement.CreateNavigator();
                    XmlNamespaceManager xmlManager = new XmlNamespaceManager(_xmlCustomDocPropertiesDoc.NameTable);
                    xmlManager.AddNamespace("op", CustomPropertiesSchema);

                    XPathNodeIterator xNodeIterator = xpNav.Select("/op:Properties/op:property", xmlManager);
                    while (xNodeIterator.MoveNext())
                    {
                        XmlNode customPropNode = ((IHasXmlNode)xNodeIterator.Current).GetNode();
                        if (customPropNode.Attributes.GetNamedItem("name").Value.ToUpper() == objCustomPropertyValue.PropertyName.ToUpper().Trim())
                        {
                            // Bool values are lower-cased, so True is written as "true". A null
                            // PropertyValue throws, and the exception is published.
                            customPropNode.ChildNodes[0].InnerText = objCustomPropertyValue.Type == CustomDocPropertyType.dsoPropertyTypeBool ? 
                                objCustomPropertyValue.PropertyValue.ToString().ToLower() : objCustomPropertyValue.PropertyValue.ToString();
                            return;
                        }
                    }
                    AddCustomPropertyFromXML(objCustomPropertyValue);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name, objCustomPropertyValue);
            }
        }
        /// <summary>
        /// Appends a new property element without checking for an existing name, so calling it
        /// directly can create duplicates. SetCustomPropertyFromXML performs that check first.
        /// </summary>
        public void AddCustomPropertyFromXML(CustomPropertyValue objCustomPropertyValue)
        {
            try
            {
                if (_xmlCustomDocPropertiesDoc != null)
                {
                    XmlNode customPropNode = _xmlCustomDocPropertiesDoc.CreateElement("property", CustomPropertiesSchema);
                    customPropNode.Attributes.Append(_xmlCustomDocPropertiesDoc.CreateAttribute("name"));
                    customPropNode.Attributes["name"].Value = objCustomPropertyValue.PropertyName;
                    customPropNode.Attributes.Append(_xmlCustomDocPropertiesDoc.CreateAttribute("fmtid"));
                    // Every property created here gets this same fixed fmtid value.
                    customPropNode.Attributes["fmtid"].Value = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
                    customPropNode.Attributes.Append(_xmlCustomDocPropertiesDoc.CreateAttribute("pid"));
                    // The pid is computed before the new node is appended, so the node is not
                    // counted in its own maximum.
                    customPropNode.Attributes["pid"].Value = GetNextPIDValue();
                    // Passing the qualified name together with the vt namespace gives the value
                    // element the prefix vt bound to CustomVTypesSchema.
                    XmlNode customPropDataNode = _xmlCustomDocPropertiesDoc.CreateElement(GetPropertyTypeText(objCustomPropertyValue.Type), CustomVTypesSchema);
                    customPropDataNode.InnerText = objCustomPropertyValue.Type == CustomDocPropertyType.dsoPropertyTypeBool ? 
                        objCustomPropertyValue.PropertyValue.ToString().ToLower() : objCustomPropertyValue.PropertyValue.ToString();
                    customPropNode.AppendChild(customPropDataNode);
                    _xmlCustomDocPropertiesDoc.DocumentElement.AppendChild(customPropNode);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name, objCustomPropertyValue );
            }
        }
        /// <summary>
        /// Maps the property type to a vt element name. For example, Long gives "vt:i4". Any value
        /// that is not listed falls back to "vt:lpwstr".
        /// </summary>
        public string GetPropertyTypeText(CustomDocPropertyType propertyType)
        {
            try
            {
                string sText = "vt:lpwstr";
                switch (propertyType)
                {
                    case CustomDocPropertyType.dsoPropertyTypeDate: sText = "vt:filetime";
                        break;
                    case CustomDocPropertyType.dsoPropertyTypeLong: sText = "vt:i4";
                        break;
                    case CustomDocPropertyType.dsoPropertyTypeDouble: sText = "vt:r8"; 
                        break;
                    case CustomDocPropertyType.dsoPropertyTypeString:
                        sText = "vt:lpwstr";
                        break;
                    case CustomDocPropertyType.dsoPropertyTypeBool:
                        sText = "vt:bool";
                        break;
                }
                return sText;
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name, propertyType);
                return "vt:lpwstr";
            }
        }
        /// <summary>
        /// Inverse of GetPropertyTypeText. The input is upper-cased and trimmed, so " vt:i4" maps
        /// to Long. Any other name, or a null input through the catch, maps to String.
        /// </summary>
        public CustomDocPropertyType GetPropertyType(string strpropertyType)
        {
            try
            {
                CustomDocPropertyType customDocPropertyType = CustomDocPropertyType.dsoPropertyTypeString;
                switch (strpropertyType.ToUpper().Trim())
                {
                    case "VT:FILETIME":
                        customDocPropertyType = CustomDocPropertyType.dsoPropertyTypeDate;
                        break;
                    case "VT:I4":
                        customDocPropertyType = CustomDocPropertyType.dsoPropertyTypeLong;
                        break;
                    case "VT:R8":
                        customDocPropertyType = CustomDocPropertyType.dsoPropertyTypeDouble;
                        break;
                    case "VT:LPWSTR":
                        customDocPropertyType = CustomDocPropertyType.dsoPropertyTypeString;
                        break;
                    case "VT:BOOL":
                        customDocPropertyType = CustomDocPropertyType.dsoPropertyTypeBool;
                        break;
                }
                return customDocPropertyType;
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name,strpropertyType);
                return CustomDocPropertyType.dsoPropertyTypeString;
            }
        }
        /// <summary>
        /// Returns one more than the largest numeric pid on the root's direct children. With pids
        /// 2, 3 and 7 it returns "8". It returns "2" when nothing is loaded or the root has no
        /// children, and "1" when there are children but none carries a numeric pid.
        /// </summary>
        public string GetNextPIDValue()
        {
            try
            {
                string strPID = "2";
                if (_xmlCustomDocPropertiesDoc != null)
                {
                    XmlNode documentNode = _xmlCustomDocPropertiesDoc.DocumentElement;
                    if (documentNode.HasChildNodes)
                    {
                        int inMaxPID = 0;
                        foreach (XmlNode xmlNode in documentNode.ChildNodes)
                        {
                            XmlAttribute xAttribute = xmlNode.Attributes["pid"];
                            if (xAttribute != null)
                            {
                                // strPID is only scratch space here, because the value after the
                                // loop always replaces it.
                                strPID = xAttribute.Value;
                                int inPID = 0;
                                if (int.TryParse(strPID, out inPID))
                                {
                                    if (inPID > inMaxPID)
                                    {
                                        inMaxPID = inPID;
                                    }
                                }
                            }
                        }
                        strPID = Convert.ToString(inMaxPID + 1);
                    }
                }
                return strPID;
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name);
                return "2";
            }
        }
        /// <summary>
        /// Builds a CustomPropertyValue from a property element. The name comes from the name
        /// attribute, the value from the element's whole InnerText (the text of its vt child), and
        /// the type from the first child's qualified name, such as "vt:i4". Without children, Type
        /// keeps its default. On error the method returns null.
        /// </summary>
        public CustomPropertyValue ReadPropertyData(XmlNode customPropNode)
        {
            try
            {
                CustomPropertyValue objCustomPropertyValue = new CustomPropertyValue();
                objCustomPropertyValue.PropertyName = customPropNode.Attributes.GetNamedItem("name").Value;
                objCustomPropertyValue.PropertyValue = customPropNode.InnerText;
                if (customPropNode.ChildNodes.Count > 0)
                {
                    objCustomPropertyValue.Type = GetPropertyType(customPropNode.ChildNodes[0].Name);
                }
                return objCustomPropertyValue;
            }
            catch (Exception e)
            {
                ExceptionHandler.Publish(e, this.GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name,customPropNode);
                return null;
            }
        }
        #endregion
    }
}
