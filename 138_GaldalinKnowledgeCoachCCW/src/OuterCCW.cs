/*
 * A COM class that reports both IObjectSafety flags as supported and enabled, and adds its two
 * Implemented Categories keys under its CLSID at COM registration. OpenOptionalWPReference is its
 * working entry point. It cuts a host binder GUID and a title GUID out of a CHM URL and maps the
 * binder GUID to a KC binder id through BinderServices. It then hands both ids and the split
 * reference tag to OpenWorkpaperReferenceCCW. The private parsers trace and rethrow, and the entry
 * point traces and swallows.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Services;

using Word = Microsoft.Office.Interop.Word;

namespace Galdalin.KnowledgeCoach.CCW
{
    [Guid("3A68D1F8-FC74-4ae7-BE17-A8ADC3A29C74")]
    public class OuterCCW : IObjectSafety
    {
        #region IObjectSafety Members

        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
        private const int S_OK = 0;

        /// <summary>
        /// The riid is never examined, so every interface gets the same answer.
        /// </summary>
        int IObjectSafety.GetInterfaceSafetyOptions(
            ref Guid riid,
            out int pdwSupportedOptions,
            out int pdwEnabledOptions)
        {
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER |
                INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER |
                INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return S_OK;
        }

        /// <summary>
        /// Nothing is stored, so later Get calls still report both flags enabled, whatever mask was
        /// set here.
        /// </summary>
        int IObjectSafety.SetInterfaceSafetyOptions(
            ref Guid riid,
            int dwOptionSetMask,
            int dwEnabledOptions)
        {
            return S_OK;
        }

        #endregion

        #region Com Register/Unregister code

        /// <summary>
        /// The type's GUID is formatted as "B", the braced form such as "{3A68D1F8-...}" that CLSID
        /// key names use.
        /// </summary>
        [ComRegisterFunction]
        public static void ComRegister(Type t)
        {
            // A failure such as missing write access to HKEY_CLASSES_ROOT is only traced, so
            // registration itself goes on.
            try
            {
                Registry.ClassesRoot.CreateSubKey(@"CLSID\" + t.GUID.ToString("B") +
                    @"\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
                Registry.ClassesRoot.CreateSubKey(@"CLSID\" + t.GUID.ToString("B") +
                    @"\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// DeleteSubKey throws when a key is absent. If the first delete throws, the second is not
        /// attempted, and the error is only traced.
        /// </summary>
        [ComUnregisterFunction]
        public static void ComUnregister(Type t)
        {
            try
            {
                Registry.ClassesRoot.DeleteSubKey(@"CLSID\" + t.GUID.ToString("B") +
                    @"\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
                Registry.ClassesRoot.DeleteSubKey(@"CLSID\" + t.GUID.ToString("B") +
                    @"\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        public void OpenOptionalWPReference(string strWorkpaperRefTag, string strChmURL)
        {
            // The timer is disposed on every exit, including the return from the catch block, and
            // it gets the tag before the tag is split.
            using (FunctionTimer ft = new FunctionTimer(strWorkpaperRefTag))
            {
                try
                {
                    GaldalinTrace.WriteLine("Workpaper Ref Tag : " + strWorkpaperRefTag);
                    GaldalinTrace.WriteLine("CHM URL : " + strChmURL);
                    var strBinderGuid = GetBinderGuidFromChmURL(strChmURL);
                    // A URL without a "~KC{" marker yields an empty GUID, and the call then opens
                    // nothing.
                    if (!string.IsNullOrEmpty(strBinderGuid))
                    {
                        GaldalinTrace.WriteLine("Host Binder Guid : " + strBinderGuid);
                        var binderService = new BinderServices();
                        var kcBinderID = binderService.ConvertHostBinderIDToKCBinderID(strBinderGuid);
                        // This runs before the KC id check. A URL without "!" gives an empty title
                        // GUID, which is still passed on.
                        var strTitleGuid = GetTitleGuidFromChmURL(strChmURL);

                        // An empty or null KC binder id from the conversion means nothing is
                        // opened.
                        if (!string.IsNullOrEmpty(kcBinderID))
                        {
                            // "WP100|M1" gives tag "WP100" and extra value "M1". "WP100" alone
                            // gives an empty extra value. In "A|B|C" the "C" is dropped.
                            var melrilixValues = strWorkpaperRefTag.Split('|');
                            strWorkpaperRefTag = melrilixValues[0];
                            var strMELRILIXValues = melrilixValues.Length > 1 ? melrilixValues[1] : string.Empty;


                            binderService.OpenWorkpaperReferenceCCW(kcBinderID, strTitleGuid, strWorkpaperRefTag, strMELRILIXValues);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This also catches the rethrown parser errors, so the COM caller gets no
                    // exception.
                    GaldalinTrace.WriteException(ex);
                    return;
                }
            }
        }

        private string GetBinderGuidFromChmURL(string strChmURL)
        {
            try
            {
                var strBinderGuid = string.Empty;
                // The last marker wins if the URL holds several.
                var nGuidIndex = strChmURL.LastIndexOf(@"~KC{");
                if (nGuidIndex >= 0)
                {
                    // The +3 skips "~KC" but keeps the brace, and 38 characters is a braced GUID
                    // (36 plus 2 braces). With the marker at index 10, the substring is 13..50. If
                    // fewer than 38 characters follow, Substring throws.
                    strBinderGuid = strChmURL.Substring(nGuidIndex + 3, 38);
                }
                return strBinderGuid;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private string GetTitleGuidFromChmURL(string strChmURL)
        {
            try
            {
                var strTitleGuid = string.Empty;
                // Uses the last "!" in the URL.
                var nGuidIndex = strChmURL.LastIndexOf(@"!");
                if (nGuidIndex >= 0)
                {
                    // Skips the "!" and the one character after it, then takes 36 characters, an
                    // unbraced GUID. If fewer than 36 characters remain, Substring throws.
                    strTitleGuid = strChmURL.Substring(nGuidIndex + 2, 36);
                }
                return strTitleGuid;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Finds an open Word document whose folder name matches the binder GUID and whose attached
        /// template is Galdalin.KnowledgeCoach.dot, or returns null.
        /// </summary>
        [Obsolete]
        private Word.Document GetKnowledgeCoachDocumentForBinder(string strBinderGuid)
        {

            using (FunctionTimer ft = new FunctionTimer(strBinderGuid))
            {
                Word.Document objKCDocument = null;
                try
                {
                    Word.Application objWord = null;
                    try
                    {
                        // GetActiveObject throws when no Word instance is registered as running.
                        // The error is traced, objWord stays null, and the method returns null.
                        objWord = (Word.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application");

                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }


                    if (objWord != null)
                    {
                        foreach (Word.Document objDocument in objWord.Documents)
                        {
                            if (objDocument.FullName != "")
                            {
                                try
                                {
                                    // Matching is by the name of the document's parent directory,
                                    // trimmed and upper-cased on both sides. Errors for one
                                    // document are swallowed, so the loop moves on to the next.
                                    if (System.IO.Directory.GetParent(objDocument.FullName).Name.Trim().ToUpper() == strBinderGuid.Trim().ToUpper())
                                    {
                                        GaldalinTrace.WriteLine("Document found with binder guid : " + strBinderGuid);
                                        Word.Template objTemplate = (Word.Template)objDocument.AttachedTemplate;
                                        if (objTemplate != null && objTemplate.Name.Trim().ToUpper() == @"Galdalin.KnowledgeCoach.dot".ToUpper())
                                        {
                                            objKCDocument = objDocument;
                                            break;
                                        }
                                    }
                                }
                                catch
                                {
                                }

                            }

                        }
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                return objKCDocument;
            }
        }



    }
}
