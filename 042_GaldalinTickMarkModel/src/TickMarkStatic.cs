using System;
using System.IO;
using System.Text.RegularExpressions;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TickMarkModel
{
    /// <summary>
    /// This class houses all the static / common functions for KT and StandAlone viewer.
    /// </summary>
    public class TickMarkStatic
    {
        #region Member variable declaration.
        /// <summary>
        ///  Default name.
        /// </summary>
        public static string DEFAULTNAME = "<Name>";
        /// <summary>
        /// Default Description.
        /// </summary>
        public static string DEFAULTDESC = "<Description>";

        #endregion

        #region Public Static members.
        /// <summary>
        /// Converts the image bitmap to the byte array.
        /// </summary>
        /// <param name="ImagePath">Full path of the image file.</param>
        /// <returns></returns>
        public static byte[] GetByteFromImage(string ImagePath)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                byte[] imageByte;
                MemoryStream memoryStream = new MemoryStream();

                try
                {
                    // The image is re-encoded as BMP whatever the source format, so the stored
                    // bytes are always bitmap data; the loaded Image is disposed once saved.
                    using (System.Drawing.Image returnImage = System.Drawing.Image.FromFile(ImagePath))
                    {
                        returnImage.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    imageByte = memoryStream.ToArray();
                }
                finally
                {
                    // Runs even when loading or saving fails, so the stream is released before the
                    // exception reaches the caller; there is no catch, so a bad path or unreadable
                    // image propagates out.
                    memoryStream.Close();
                    memoryStream.Dispose();
                }

                return imageByte;
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        /// <summary>
        /// Validates the string.
        /// </summary>
        /// <param name="stringToValidate">String to validate.</param>
        /// <returns></returns>
        public static bool VaidateString(string stringToValidate)
        {
            try
            {
                // Rejects any of / : * ? " < > |, characters not allowed in Windows file names;
                // backslash is not in the set.
                string tickMarkNameStr = @"[/:*?\""<>|]";
                return (!Regex.IsMatch(stringToValidate, tickMarkNameStr));
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                // A null input makes Regex.IsMatch throw, so null is reported as invalid rather
                // than raising.
                return false;
            }
        }
        #endregion
    }
}
