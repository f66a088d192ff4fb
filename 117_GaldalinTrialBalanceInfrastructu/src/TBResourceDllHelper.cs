/*
 * Loads bitmaps and icons embedded in a companion resource assembly. GetResourceStream loads that
 * assembly and opens a named manifest resource. Load_DLL_Bitmap and Load_DLL_Form_Icon wrap the
 * resulting stream into an Image or Icon. Failures are traced and shown in an error box instead of
 * being thrown, so every method returns null on failure and callers must check for it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class TBResourceDllHelper
    {
        /// <summary>
        /// Returns null when the assembly cannot be loaded or when no embedded resource has the
        /// composed name, since GetManifestResourceStream returns null for an unknown name.
        /// </summary>
        static Stream GetResourceStream(string strResourceId)
        {
            Stream Image_Stream = null;

            try
            {
                // Copying the executing assembly's full name keeps its version, culture and public
                // key token, and only the simple name is replaced, so the load binds to the
                // matching build of the resource assembly.
                var assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);

                assemblyName.Name = "Galdalin.TrialBalance.TBResourceDLL";

                Assembly dllBitmap = Assembly.Load(assemblyName);

                if (dllBitmap != null)
                {
                    // Manifest names are the default namespace plus folder, then the file name,
                    // e.g. "Logo.png" becomes
                    // "Galdalin.TrialBalance.TBResourceDLL.Resources.Logo.png".
                    string strResource = string.Format("{0}.{1}", "Galdalin.TrialBalance.TBResourceDLL.Resources", strResourceId);
                    Image_Stream = dllBitmap.GetManifestResourceStream(strResource);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(), exc);
            }

            return Image_Stream;
        }

        /// <summary>
        /// The resource stream is disposed by the using block after the copy, so the image depends
        /// only on the memory stream.
        /// </summary>
        public static Image Load_DLL_Bitmap(string strResourceId)
        {
            Image Image = null;

            try
            {
                using (Stream stream = GetResourceStream(strResourceId))
                {
                    // Image.FromStream expects its stream to stay open for the image's lifetime;
                    // the data is copied to a memory stream that stays open with the image.
                    if (stream != null)
                    {
                        var memory = new MemoryStream();
                        stream.CopyTo(memory);
                        memory.Position = 0;
                        Image = Image.FromStream(memory);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(), exc);
            }

            return Image;
        }

        /// <summary>
        /// Returns null if the resource is missing or the stream is not a valid icon, after the
        /// error box has been shown.
        /// </summary>
        public static Icon Load_DLL_Form_Icon(string strResourceId)
        {
            Icon Icon = null;

            try
            {
                using (Stream stream = GetResourceStream(strResourceId))
                {
                    if (stream != null)
                        Icon = new Icon(stream);
                }
            }
            catch (Exception exc)
            {

                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(), exc);
            }

            return Icon;
        }
    }
}
