/*
 * A COM-visible object that takes a template id and a help-file URL, finds the matching document
 * in a running Word instance and runs a VBA macro in it. OpenOptionalWPReference first has a
 * folder name cut out of the URL. GetTorreZaDocumentForBinder then scans Word's open documents for
 * one whose parent folder has that name and whose attached template is Galdalin.TorreZa.dot. If
 * one is found, the macro GALDALIN_KT_OpenOptionalWPReference is run with the template id. The
 * class also answers IObjectSafety queries and adds or removes two Implemented Categories registry
 * keys on COM registration.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using System.IO;

namespace Galdalin.TorreZa.CCW
{
	//Implement IObjectSafety a.k.a Avoiding Object Safety warning message
	//Refer to http://support.microsoft.com/default.aspx?scid=kb;en-us;Q241981
	[Guid("A88D9D01-0240-4283-89B7-05F0FCFFAAA8")]
	public class OuterCCW : IObjectSafety
	{
		/// <summary>
		/// Reports both option flags as supported and enabled for whatever interface id is asked
		/// about, and always returns S_OK.
		/// </summary>
		int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
		{
			const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
			const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;          
			const int S_OK = 0;
			pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
			pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
			return S_OK;
		}

		/// <summary>
		/// Accepts any requested options without storing them, returning S_OK.
		/// </summary>
		int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
		{
			const int S_OK = 0;
			return S_OK;
		}

        #region COM Registration Methods

        // <summary>
        //  Class registration method called when 
        //  the class is registered for COM Interop
        //  calls from unmanaged code.
        // </summary>
        [ComRegisterFunction]
        public static void ComRegister(Type t)
        {
			try
			{
				// Creates the two category subkeys under the class's CLSID in braced form. Any
				// failure is swallowed, so this method never throws during registration.
				RegistryKey rk = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + t.GUID.ToString("B") + @"\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
				rk = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + t.GUID.ToString("B") + @"\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
			}
			catch
			{
			}
        }


        // <summary>
        //  Class unregistration method called when
        //  the class is unregistered for COM Interop
        //  class calls from unmanaged code.
        // </summary>
        [ComUnregisterFunction]
        public static void ComUnregister(Type t)
        {
			try
			{
				// DeleteSubKey throws when a key is absent, and the empty catch swallows it. If
				// the first key is missing, the second delete is never attempted.
				Registry.ClassesRoot.DeleteSubKey(@"CLSID\" + t.GUID.ToString("B") + @"\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
				Registry.ClassesRoot.DeleteSubKey(@"CLSID\" + t.GUID.ToString("B") + @"\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
			}
			catch
			{
			}
        }
        #endregion
        #region Constructor and Destructors
        public OuterCCW()
        {            
        }			
		#endregion

		#region Public methods
		public void OpenOptionalWPReference(string strTemplateGuid, string strChmURL)
		{
			using (FunctionTimer funcTiming = new FunctionTimer())
			{
				try
				{
					string strBinderGuid = GetBinderGuidFromChmURL(strChmURL);

					// An empty id means no folder name could be cut from the URL, so nothing is
					// opened and no error is raised.
					if (strBinderGuid == string.Empty)
					{
						return;
					}

					Word.Document torreZaDoc = GetTorreZaDocumentForBinder(strBinderGuid);

					if (torreZaDoc != null)
					{
						Word.Document curActiveDoc = torreZaDoc.Application.ActiveDocument;
						// The document is activated before Application.Run, so the macro is
						// started with it as the active document.
						torreZaDoc.Activate();
						object missingValue = System.Reflection.Missing.Value;
							object objTemplateGuid = strTemplateGuid;
							// The interop Run signature has thirty by-ref argument slots. Only the
							// first carries data; the rest are filled with Missing.Value.
							torreZaDoc.Application.Run("GALDALIN_KT_OpenOptionalWPReference", ref objTemplateGuid, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue);
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					// Unlike the CCW methods, errors here are traced and rethrown to the COM
					// caller.
					throw;
				}
			}
		}

		/// <summary>
		/// Cuts a folder name out of the URL, or returns an empty string when none is found. A null
		/// URL, or a string too short for the cuts below, throws; the exception is traced and
		/// rethrown.
		/// </summary>
		private string GetBinderGuidFromChmURL(string strChmURL)
		{
			using (FunctionTimer funcTiming = new FunctionTimer())
			{
				try
				{
					string strBinderFilename = string.Empty;
					if (strChmURL.IndexOf(":") == 4)
					{//we were called from a client containing file://c:\Documents and settings\me, because the secondary window is within a document
						int nIndex = strChmURL.LastIndexOf("/") + 1;
						if (strChmURL.Substring(0, 4) == "file")
						{
							strBinderFilename = strChmURL.Substring(8, nIndex - 8);
						}
					}
					else
					{
						// Other forms start at index 14 when the first colon is at index 2, at
						// index 7 when it is at 7, and at 0 otherwise. The part before the last
						// "::" is then cut back to its last backslash, backslash included.
						int nStartIndex = 0;
						if (strChmURL.IndexOf(":") == 2)
						{
							nStartIndex = 14;//C:\Documents and Settings\me
						}
						else if (strChmURL.IndexOf(":") == 7)
						{
							nStartIndex = 7;
						}
						int nChmIndex = strChmURL.LastIndexOf("::");
						// With no "::" in the URL, nChmIndex is -1, the length passed to Substring
						// is negative and the call throws. With no backslash in that span,
						// nExtraBackslash is -1 and the name comes out empty.
						int nExtraBackslash = strChmURL.Substring(nStartIndex, nChmIndex - nStartIndex).LastIndexOf("\\");

						strBinderFilename = strChmURL.Substring(nStartIndex, nExtraBackslash + 1);
					}
					if (strBinderFilename != string.Empty)
					{
						// Takes the 38 characters that end just before the final one, which drops
						// the trailing separator. In the file example it returns NAME when NAME is
						// exactly 38 characters long; a name string shorter than 39 characters
						// throws.
						return strBinderFilename.Substring(strBinderFilename.Length - 39, 38);
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
				return string.Empty;
			}
		}

		private Word.Document GetTorreZaDocumentForBinder(string strBinderGuid)
		{
			using (FunctionTimer funcTiming = new FunctionTimer())
			{
				try
				{
					Word.Document retDoc = null;
					Word.Application WordApp = null;
					try
					{
						// GetActiveObject throws when no Word instance is registered as running.
						// That is traced and leaves WordApp null, so the method returns null.
						WordApp = ((Word.Application)Marshal.GetActiveObject("Word.Application"));
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);
					}

					if (WordApp != null)
					{
						foreach (Word._Document x in ((Word._Application)WordApp).Documents)
						{
							Word.Document doc = (Word.Document)x;
							if (doc.FullName != "")//This can happen for new unsaved documents, where FullName will be name with no folders
							{
								try
								{
									// Any exception from the folder or template checks is
									// swallowed by the empty catch, and the scan moves on to the
									// next document.
									if (Directory.GetParent(doc.FullName).Name == strBinderGuid)
									{//is it in the binder folder

										Word.Template wordTemplate = (Word.Template)doc.get_AttachedTemplate();

										// The first document matching both the folder name and
										// this template name is returned; both comparisons are
										// exact and case-sensitive, and later documents are not
										// examined.
										if (wordTemplate.Name == "Galdalin.TorreZa.dot")
										{
											retDoc = (Word.Document)doc;
											break;
										}
									}
								}

								catch{}
							}
						}

					}
					return retDoc;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}
		#endregion
	}
}
