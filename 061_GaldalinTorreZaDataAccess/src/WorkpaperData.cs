using System;
using System.Xml;

using System.Runtime.InteropServices;

using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for WorkpaperData.
	/// </summary>
	public class WorkpaperData : KtXMLData
	{
		//Create new Workpaper
		public WorkpaperData() : base("pstWorkpaper")
		{
			using (FunctionTimer ftTimer = new FunctionTimer())
			{
				try
				{
					if (m_bLoaded) 
					{
						// Stamps identity only when the base class loaded the template; otherwise
						// the document is left as it is.
						XmlElement elemWorkpaper = (XmlElement)GetSelectedNode(@"/pstWorkpaper");
						if (elemWorkpaper != null)
						{
							// Format "B" gives a braced GUID, upper-cased so it matches the GUIDs
							// written elsewhere.
							elemWorkpaper.SetAttribute("guid", Guid.NewGuid().ToString("B").ToUpper());
							elemWorkpaper.SetAttribute("mode", "Build"); //default the new workpaper to build mode
							// Declares the XInclude namespace on the root so that xi: elements in
							// the workpaper resolve.
							elemWorkpaper.SetAttribute("xmlns:xi", "http://www.w3.org/2001/XInclude");
						}
					}
				}

				catch (Exception ex) 
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

        //Create new Workpaper with specified GUID and Mode
        public WorkpaperData(Guid guidWorkpaper, bool bIsBuildMode) : base("pstWorkpaper")
        {
            using (FunctionTimer ftTimer = new FunctionTimer())
            {
                try
                {
                    if (m_bLoaded)
                    {
                        XmlElement elemWorkpaper = (XmlElement)GetSelectedNode(@"/pstWorkpaper");
                        if (elemWorkpaper != null)
                        {
                            string strGuid;
                            // An empty GUID means the caller has none to keep, so a fresh braced
                            // upper-case one is generated instead.
                            if (guidWorkpaper == Guid.Empty)
                            {
                                strGuid = System.Guid.NewGuid().ToString("B").ToUpper();
                            }
                            else
                            {
                                strGuid = guidWorkpaper.ToString("B").ToUpper();
                            }
                            elemWorkpaper.SetAttribute("guid", strGuid);
                            // The mode attribute holds only "Build" or "Use", which later parses
                            // as a WorkpaperMode.
                            elemWorkpaper.SetAttribute("mode", (bIsBuildMode) ? "Build" : "Use");
                            elemWorkpaper.SetAttribute("xmlns:xi", "http://www.w3.org/2001/XInclude");
                        }
                    }
                }

                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        //Overload constructor for load at specified path location
        public WorkpaperData(string strXMLPath) : base("pstWorkpaper", strXMLPath)
		{
		}

		public WorkpaperData(CachedDataItem cDataItem) : base("pstWorkpaper", cDataItem)
		{
		}

		//Overload constructor for load with XmlDocument containing workpaper xml
		public WorkpaperData(XmlDocument xmlDataCache) : base("pstWorkpaper", xmlDataCache)
		{
		}

		//Encrypt a copy of the internal workpaper xml cache and return only the copy back
		internal void EncryptCopyOfXml(out XmlDocument xmlEncryptedCopy)
		{
			using (FunctionTimer ftTimer = new FunctionTimer()) 
			{
				try
				{
					//Cache a copy of the data and encrypt the copy
					XmlDocument xmlDataCopy = STXmlDocument.Clone() as XmlDocument;
					InternalEncrypt(xmlDataCopy, RootElementName);
					xmlEncryptedCopy = xmlDataCopy;
				}

				catch(Exception ex) 
				{
					GaldalinTrace.WriteException(ex); 
					throw; 
				}
			}
		}

		//Decrypt a copy of the internal workpaper xml cache and return the copy back
		internal void DecryptCopyOfXml(out XmlDocument xmlDecryptedCopy )
		{
			using (FunctionTimer ftTimer = new FunctionTimer()) 
			{
				try
				{
					//Cache a copy of the data and decrypt the copy
					XmlDocument xmlDataCopy = STXmlDocument.Clone() as XmlDocument;
					// Decrypts the clone only, leaving the cached document in its current state.
					InternalDecrypt(xmlDataCopy); 
					xmlDecryptedCopy = xmlDataCopy;
				}

				catch(Exception ex) 
				{
					GaldalinTrace.WriteException(ex); 
					throw; 
				}
			}
		}

        /// <summary>
        /// Diagnostic helper: traces the WorkpaperReferences element if present and swallows any
        /// error, so tracing never breaks the caller.
        /// </summary>
        internal static void TraceWPReferencesXML(XmlDocument xmlDoc)
        {
            try
            {
                XmlNode nodeRefs = xmlDoc.SelectSingleNode(@"/pstWorkpaper/" + @"WorkpaperReferences");
                if (nodeRefs != null)
                {
                    GaldalinTrace.WriteLine(nodeRefs.OuterXml);
                }
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
	}
}
