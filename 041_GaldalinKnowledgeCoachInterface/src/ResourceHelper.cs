using System.Text;

using System;
using System.Windows.Forms;
using System.Drawing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Resource helper
    /// </summary>
    public static class ResourceHelper
    {
        /// <summary>
        /// Function used to get string resource
        /// </summary>
        /// <param name="szMessageID">Resource Key</param>
        /// <returns>Resource String</returns>
        public static string GetString(string szMessageID)
        {
            // Every lookup goes through the helper from Factory, and any exception is traced with
            // the key instead of being passed on.
            try
            {
                return Factory.GetResourceHelper().GetString(szMessageID);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Resource : " + szMessageID + "Not exists in resource");
            }

            // Callers get null for a missing key or a failed lookup, so they must check the result
            // before using it.
            return null;
        }

        /// <summary>
        /// Function used to get Image resource
        /// </summary>
        /// <param name="szMessageID">Resource Key</param>
        /// <returns>Image</returns>
        public static System.Drawing.Bitmap GetImage(string szMessageID)
        {
            try
            {
                return Factory.GetResourceHelper().GetImage(szMessageID);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Resource : " + szMessageID + "Not exists in resource");
            }

            // A failed image lookup also returns null rather than throwing.
            return null;
        }

        /// <summary>
        /// Function used to get Icon from resource file
        /// </summary>
        /// <param name="szMessageID">Resource Key</param>
        /// <returns>Icon</returns>
        public static System.Drawing.Icon GetIcon(string szMessageID)
        {
            try
            {
                return Factory.GetResourceHelper().GetIcon(szMessageID);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Resource : " + szMessageID + "Not exists in resource");
            }

            // A failed icon lookup also returns null rather than throwing.
            return null;
        }

        /// <summary>
        ///  Function used to get message caption
        /// </summary>
        /// <returns>Message Caption</returns>
        public static string GetMessageCaption()
        {
            // The caption uses a fixed resource key; if that key is missing the result is null.
            return ResourceHelper.GetString("Msg_Caption_Text");
        }
    }
}
