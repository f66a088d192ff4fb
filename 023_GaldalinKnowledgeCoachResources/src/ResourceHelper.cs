/*
 * Looks up localized strings, bitmaps and icons by message ID from one of two resource sets, which
 * is chosen by the current locale on first use and then cached. All three public lookups go
 * through GetResourceManager. Missing resources and exceptions are written to the trace, and
 * callers get an empty string or null instead of an exception.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;

namespace Galdalin.KnowledgeCoach.Resources
{
    public class ResourceHelper : IResouceHelper
    {
        #region Please write private member from this point
        /// <summary>
        /// Stays null until GetResourceManager first runs, then holds the chosen resource set for
        /// the life of this helper.
        /// </summary>
        ResourceManager m_ResourceManager;

        private ResourceManager GetResourceManager()
        {
            try
            {
                if (m_ResourceManager == null)
                {
                    // Only the exact value "EN-AU" selects the AU resources; any other locale uses
                    // the default MessageResources.
                    if (CommonFunctions.GetLocale() == "EN-AU")
                    {
                        m_ResourceManager = MessageResourcesAU.ResourceManager;
                    }
                    else
                    {
                        m_ResourceManager = MessageResources.ResourceManager;
                    }

                }
            }
            catch (Exception exl)
            {
                GaldalinTrace.WriteException(exl);
                // If reading the locale throws, the default set is used and cached, so later calls
                // don't retry the locale check.
                m_ResourceManager = MessageResources.ResourceManager;
            }
            return m_ResourceManager;
        }
        #endregion

        #region IResouceHelper Members

        public string GetString(string szMessageID)
        {
            try
            {
                string stringValue = GetResourceManager().GetString(szMessageID);
                // Literal backslash-n sequences and CRLF both become a bare LF first, so the next
                // step doesn't double carriage returns; "a\\nb\r\nc" becomes "a\nb\nc", then "a"
                // NewLine "b" NewLine "c".
                stringValue = stringValue?.Replace(@"\n", "\n").Replace("\r\n", "\n");
                stringValue = stringValue?.Replace("\n", Environment.NewLine);
                // A missing key (null) and an empty value both return String.Empty; null comes
                // back only when an exception was caught.
                if (String.IsNullOrEmpty(stringValue))
                {
                    GaldalinTrace.WriteLine("Resource : " + szMessageID + " Not exists in common resource");
                    stringValue = String.Empty;
                }
                return stringValue;
            }
            catch (Exception exl)
            {
                GaldalinTrace.WriteException(exl);
                GaldalinTrace.WriteLine("Resource : " + szMessageID + "Not exists in resource");
            }
            return null;
        }

        public Bitmap GetImage(string szMessageID)
        {
            try
            {
                Object Bitmap = GetResourceManager().GetObject(szMessageID);
                if (Bitmap == null)
                {
                    GaldalinTrace.WriteLine("Resource : " + szMessageID + " Not exists in common resource");
                }
                else
                {
                    // An object that is not a Bitmap yields null here without a trace message.
                    return Bitmap as Bitmap;
                }
            }
            catch (Exception exl)
            {
                GaldalinTrace.WriteException(exl);
                GaldalinTrace.WriteLine("Resource : " + szMessageID + "Not exists in resource");
            }
            return null;
        }
        public System.Drawing.Icon GetIcon(string szMessageID)
        {
            try
            {
                Object Obj = GetResourceManager().GetObject(szMessageID);
                if (Obj == null)
                {
                    GaldalinTrace.WriteLine("Resource : " + szMessageID + " Not exists in common resource");
                }
                else
                {
                    // As with images, a non-Icon object returns null without being traced.
                    return Obj as System.Drawing.Icon;
                }
            }
            catch (Exception exl)
            {
                GaldalinTrace.WriteException(exl);
                GaldalinTrace.WriteLine("Resource : " + szMessageID + "Not exists in resource");
            }
            return null;
        }

        #endregion
    }
}
