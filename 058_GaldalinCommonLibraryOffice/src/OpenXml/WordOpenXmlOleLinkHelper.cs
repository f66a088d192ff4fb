/*
 * Repoints links in a Word document's main part to files of the same name under a new folder. A
 * first pass goes over external relationships of the externalLinkPath and oleObject types and
 * swaps in a new absolute URI under the same relationship id. A second pass goes over LINK field
 * codes in the body and rewrites their first quoted path. A link changes only when the file at the
 * new location exists. The document is saved once, and only if something changed.
 */
using System;
using System.IO;
using System.Linq;
using PostSharp;
using PostSharp.Aspects;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
    /// <summary>
    /// Handles OLE linking for OpenXml documents (Word).
    /// </summary>
    [Log]
    [MethodExceptionLog]
    public class WordOpenXmlOleLinkHelper
    {
        /// <summary>
        /// Updates the OLE link paths in a Word document using the Open XML SDK.
        /// </summary>
        /// <param name="fileName">Name and path of the document file.</param>
        /// <param name="targetPath">New target path for the Excel file.</param>
        public static void UpdateOleLinkPaths(string fileName, string targetPath)
        {
            // The ScopedFileInfo on the file spans the whole update and is disposed after the
            // document is closed.
            using (var srcInfo = new ScopedFileInfo(fileName, true, true))
            {
                // With AutoSave off, edits reach the file only through the explicit Save at the
                // end.
                using (var document = OpenXmlHelper.WordOpenAndRepairIfNeeded(fileName, true, new OpenSettings { AutoSave = false }))
                {
                    bool modifyDocument = false;

                    // ToList takes a snapshot first, because the loop deletes and re-adds
                    // relationships in the collection it walks.
                    foreach (var externalRelationship in document.MainDocumentPart.ExternalRelationships.ToList())
                    {
                        // Relationship types are compared without regard to case by upper-casing
                        // both sides.
                        if ((externalRelationship.RelationshipType.ToUpper().CompareTo("http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath".ToUpper()) == 0)
                            || (externalRelationship.RelationshipType.ToUpper().CompareTo("http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject".ToUpper()) == 0))
                        {
                            // LocalPath is available only on absolute URIs, so relative links are
                            // left as they are.
                            if (externalRelationship.Uri.IsAbsoluteUri)
                            {
                                // Only the file name is kept. For example, LocalPath
                                // C:\old\data.xlsx with targetPath D:\new gives D:\new\data.xlsx.
                                string newUri = Path.Combine(targetPath, Path.GetFileName(externalRelationship.Uri.LocalPath));
                                // A path that is equal apart from case already points into the
                                // target folder, so it is left untouched.
                                if (newUri.ToUpper().CompareTo(externalRelationship.Uri.LocalPath.ToUpper()) != 0)
                                {
                                    // Text after a '!' is not part of the file path, so only what
                                    // comes before it is checked. For example,
                                    // D:\new\data.xlsx!Sheet1 checks D:\new\data.xlsx.
                                    int hashIndex = newUri.IndexOf("!");
                                    if (File.Exists(newUri.Substring(0, hashIndex == -1 ? newUri.Length : hashIndex)))
                                    {
                                        // Deleting first frees the id, so the new relationship can
                                        // take the same id and references to it in the document
                                        // still resolve.
                                        document.MainDocumentPart.DeleteExternalRelationship(externalRelationship.Id);
                                        document.MainDocumentPart.AddExternalRelationship(externalRelationship.RelationshipType, new Uri(newUri, UriKind.Absolute), externalRelationship.Id);
                                        modifyDocument = true;
                                    }
                                }
                            }
                        }
                    }

                    // Only the main body is scanned; headers, footers and other parts are not.
                    foreach (FieldCode fieldCode in document.MainDocumentPart.Document.Body.Descendants<FieldCode>().ToList())
                    {
                        // Any field code whose text contains LINK, in any case, qualifies. Its
                        // path is taken from between the first two double quotes.
                        if (fieldCode.Text.ToUpper().Contains("LINK"))
                        {
                            int iFirstQuote = fieldCode.Text.IndexOf('\"');
                            // A result of -1 means no quote was found. A quote at index 0 is also
                            // not accepted.
                            if (iFirstQuote > 0)
                            {
                                int iSecondQuote = fieldCode.Text.IndexOf('\"', iFirstQuote + 1);
                                if (iSecondQuote > 0)
                                {
                                    string sAddressWithQuotes = fieldCode.Text.Substring(iFirstQuote + 1, iSecondQuote - 1 - iFirstQuote);
                                    // Field codes store backslashes doubled, so they are halved to
                                    // get a usable file path here. They are doubled again before
                                    // being written back. For example, C:\\old\\a.xlsx becomes
                                    // C:\old\a.xlsx.
                                    string sAddressWithoutQuotes = sAddressWithQuotes.Replace("\\\\", "\\");
                                    string sNewAddressWithoutQuotes;
                                    try
                                    {
                                        // Path.GetFileName or Path.Combine may throw on characters
                                        // that are not valid in a path. Such a field is skipped
                                        // and the loop moves on.
                                        sNewAddressWithoutQuotes = Path.Combine(targetPath, Path.GetFileName(sAddressWithoutQuotes));
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                    if (File.Exists(sNewAddressWithoutQuotes))
                                    {
                                        string sNewAddressWithQuotes = sNewAddressWithoutQuotes.Replace("\\", "\\\\");
                                        // Replace changes every occurrence of the old quoted path
                                        // in this field's text, not only the first.
                                        fieldCode.Text = fieldCode.Text.Replace(sAddressWithQuotes, sNewAddressWithQuotes);
                                        modifyDocument = true;
                                    }
                                }
                            }
                        }
                    }
                    // A file with no changed link or field is never saved, so it is not rewritten.
                    if (modifyDocument)
                    {
                        document.Save();
                    }
                }
            }
        }
    }
}
