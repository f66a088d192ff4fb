using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa
{
  /// <summary>
  /// Extension to the KC DataAccess dll.
  /// </summary>
  [Guid("B698FFC8-AC66-4e8d-A9A8-582911E0F454"),
    ClassInterface(ClassInterfaceType.AutoDual)]
  public class DataAccessEx
  {
    #region Constructor

    /// <summary>
    /// Constructor (creates an instance of DataAccessEx).
    /// </summary>
    public DataAccessEx()
    { }

    #endregion

    #region Methods

    /// <summary>
    /// Extracts the XML data packet data from a KT Workpaper.
    /// </summary>
    /// <param name="workpaperPath">The full path to the KT Workpaper.</param>
    /// <param name="xmlPath">The full path where the extracted XML data should be written.</param>
    public void ExtractXml(string workpaperPath, string xmlPath)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          // Make sure it doesn't have read-only attribute.
          FileAttributes attrRestore = File.GetAttributes(workpaperPath);
          // The inner try/finally restores the original attributes on success, early return or
          // exception. The finally writes them only if they differ from what is on disk now.
          try
          {
            // Only the ReadOnly bit is cleared. Every other attribute bit is kept as it was.
            if ((attrRestore & FileAttributes.ReadOnly) != 0)
              File.SetAttributes(workpaperPath, attrRestore & ~FileAttributes.ReadOnly);

            ServerDocument workpaperDoc = null;
            // A file with no cached-data store gives no XML file. The method returns without
            // writing xmlPath, but the finally block still runs.
            if (!ServerDocument.IsCacheEnabled(workpaperPath))
              return;
            workpaperDoc = new ServerDocument(workpaperPath);
            // Only the first host item that carries "SmartToolsWorkpaperXmlData" is used. Every
            // branch inside the item check leaves the loop or the method.
            foreach (CachedDataHostItem hostItem in workpaperDoc.CachedData.HostItems)
            {
              // Extract and decrypt XmlData.
              CachedDataItem item = hostItem.CachedData["SmartToolsWorkpaperXmlData"];
              if (item != null)
              {
                // An item with no XML ends the search. Later host items are not tried.
                if (item.Xml == null)
                  break;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(item.Xml);
                // Only the first EncryptedData element in the document is decrypted. If there is
                // none, the method returns before anything is saved.
                XmlElement encryptedDataEl = doc.GetElementsByTagName("EncryptedData")[0] as XmlElement;
                if (encryptedDataEl == null)
                  return;

                // get the password and salt.
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(
                    PasswordMgr.GetPassword(
                    PasswordMgr.PASSWORD_ID.DAC_DATA),
                    new byte[] 
                    { 
                      // placeholder salt
                      0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                      0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                      0x00 
                    });
                RijndaelManaged key = new RijndaelManaged();
                // Key and IV come from one PasswordDeriveBytes stream, in this order: the first 32
                // bytes make the 256-bit key and the next 16 bytes make the 128-bit IV. Swapping
                // the calls or the lengths derives different bytes, and decryption fails.
                key.Key = pdb.GetBytes(32);
                key.IV = pdb.GetBytes(16);
                EncryptedData ed = new EncryptedData();
                ed.LoadXml(encryptedDataEl);
                // Decrypt the element using the symmetric key.
                EncryptedXml exml = new EncryptedXml();
                // The encryption method and cipher bytes come from the EncryptedData element. Only
                // the key is supplied here.
                byte[] rgbOutput = exml.DecryptData(ed, key);
                // Replace the encryptedData element with the plaintext XML element.
                exml.ReplaceData(encryptedDataEl, rgbOutput);
                // The key material is cleared once the plaintext is back in doc.
                key.Clear();

                // save the xml to the file system.
                doc.Save(xmlPath);

                break;
              }
            }
            workpaperDoc.Close();
          }
          catch
          {
            // The rethrow keeps the original stack, so the outer handler logs the real failure.
            throw;
          }
          finally
          {
            // If we had a read-only attribute, put it back.
            if (attrRestore != File.GetAttributes(workpaperPath))
              File.SetAttributes(workpaperPath, attrRestore);
          }
        }
        catch (Exception exc)
        {
          // The exception is logged and rethrown, so the caller still sees it.
          GaldalinTrace.WriteException(exc);
          throw;
        }
      }
    }

    /// <summary>
    /// Gets the path to the Knowledge Version 1.0 to Version 2.0 Mapping XML file.
    /// </summary>
    /// <returns>The path to the mapping file, or string.Empty if it does not exist.</returns>
    public string GetKCConversionMapping(string workpaperPath)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          DsoFileWrapper dsowrap = new DsoFileWrapper();
          // Each property result is converted with ToString. A property that comes back null
          // throws, and that is logged and rethrown.
          string titleGuid =
              dsowrap.GetCustomDocumentProperty(
                  workpaperPath, WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID).ToString();
          string titleVersion =
              dsowrap.GetCustomDocumentProperty(
                  workpaperPath, WorkpaperMetaData.CDP_ST_TITLE_VERSION).ToString();
          string templateGuid =
              dsowrap.GetCustomDocumentProperty(
                  workpaperPath, WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID).ToString();

          // Example: title GUID T, version 2 and template GUID P give "<ApplicationPath>\KT To KC
          // Mapping Files\T_2\P.xml".
          string path = System.IO.Path.Combine(
              Engagement.Common.WmRegistryLocalMachine.ApplicationPath,
              "KT To KC Mapping Files\\" + titleGuid + "_" + titleVersion + "\\" + templateGuid + ".xml");
          return (File.Exists(path)) ? path : "";
        }
        catch (Exception exc)
        {
          GaldalinTrace.WriteException(exc);
          throw;
        }
      }
    }

    #endregion
  }
}
