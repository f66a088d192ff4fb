/*
 * An AxHost subclass that turns a .NET Image into an OLE IPictureDisp through the protected
 * GetIPictureDispFromPicture helper. A single shared instance is created lazily on first access.
 */
namespace Galdalin.TorreZa.Excel.UserInterface
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  using Galdalin.CommonLibrary.Tracing;

  internal class WrapperAxHost : System.Windows.Forms.AxHost
  {

    #region "CTor, DTor"

    public WrapperAxHost() : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33") { }

    #endregion

    #region "Public Methods"

    /// <summary>
    /// Returns null when the converted object is not an IPictureDisp, because the cast uses as.
    /// </summary>
    public stdole.IPictureDisp GetIPictureDisp(Image img)
    {
      return GetIPictureDispFromPicture(img) as stdole.IPictureDisp;
    }


    #endregion
    
    #region "Public Properties"

    static WrapperAxHost m_SingleTon;

    /// <summary>
    /// Any failure while creating the instance is traced and null is returned. The field stays
    /// null, so the next access tries to create it again.
    /// </summary>
    public static WrapperAxHost SingleTon
    {
      get
      {
        try
        {
          if (m_SingleTon == null)
          {
            m_SingleTon = new WrapperAxHost();
          }

          return m_SingleTon;
        }
        catch (Exception e)
        {
          GaldalinTrace.WriteException(e);
          return null;
        }
        finally
        {
        }
      }
    }
    #endregion
  }
}
