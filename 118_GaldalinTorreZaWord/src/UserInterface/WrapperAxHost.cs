using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using System.Drawing;

namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>
    /// Wrapper class: To use PictureBox in Office document, we need IPictureDisp format,
    /// This class converts Bitmap to IPictureDisp & returns it, after ActiveX hosting
    /// </summary>
    class WrapperAxHost : AxHost
    {

        static WrapperAxHost m_SingleTon;

        #region CONSTRUCTOR

        public WrapperAxHost()
            : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
        {
        }

        #endregion

        /// <summary>
        /// GetIPictureDispFromPicture is protected on AxHost, which is why this class derives from
        /// it to reach it.
        /// </summary>
        public stdole.IPictureDisp GetIPictureDisp(Image img)
        {
            return AxHost.GetIPictureDispFromPicture(img) as stdole.IPictureDisp;
        }

        #region PROPERTIES

        public static WrapperAxHost SingleTon
        {
            get
            {
                try
                {
                    // Lazily created on first use and not guarded by a lock, so it is meant for
                    // the UI thread only.
                    if (m_SingleTon == null)
                        m_SingleTon = new WrapperAxHost();

                    return m_SingleTon;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // A construction failure is logged and yields null, so callers must check the
                    // result.
                    return null;
                }
             }
        }

        #endregion

    }
}
