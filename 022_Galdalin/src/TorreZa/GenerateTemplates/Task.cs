/*
 * Abstract base for a work item on one workpaper file. The constructor fixes the KT app, the
 * Office app and the filename. After that, subclasses implement Run and report each failure
 * through SetError, which collects messages and a count that callers read back through
 * ErrorString, ErrorCount and HasError.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;

namespace Galdalin.TorreZa.GenerateTemplates
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public abstract class Task
  {
    #region Public Mebers

    private KTApp m_eKTApp;
    public KTApp Application
    {
      get { return m_eKTApp; }
    }
    private MSApp m_eOfficeApp = MSApp.NONE;
    public MSApp OfficeApp
    {
      get { return m_eOfficeApp; }
    }
    private string m_strWorkpaperFilename = string.Empty;
    public string WorkpaperFilename
    {
      get { return m_strWorkpaperFilename; }
    }
    private int m_nErrors = 0;
    public int ErrorCount
    {
      get { return m_nErrors; }
    }
    /// <summary>
    /// The count only ever rises, so this stays true once any error has been recorded.
    /// </summary>
    public bool HasError
    {
      get { return ErrorCount > 0; }
    }
    private string m_strErrors = string.Empty;
    public string ErrorString
    {
      get { return m_strErrors; }
    }

    #endregion

    #region Constructor

    public Task(KTApp eKTApp, MSApp eOfficeApp, string strWorkpaperFilename)
    {
      m_eKTApp = eKTApp;
      m_eOfficeApp = eOfficeApp;
      m_strWorkpaperFilename = strWorkpaperFilename;
    }

    #endregion

    #region Task Methods

    public abstract void Run();

    /// <summary>
    /// A newline separates each new message from earlier ones, so "A" followed by "B" gives "A\nB"
    /// with ErrorCount 2. The count is incremented in finally, so a call is still counted if
    /// tracing or appending throws.
    /// </summary>
    public void SetError(string strError)
    {
      try
      {
        GaldalinTrace.WriteLine(
            "*** SetError(" + m_eKTApp.ToString() + "): " + strError);
        if (!string.IsNullOrEmpty(m_strErrors))
          m_strErrors += "\n";
        m_strErrors += strError;
      }
      catch (Exception exc)
      {
        GaldalinTrace.WriteException(exc);
        m_strErrors += "\nException in SetError(): " + exc.Message;
      }
      finally
      {
        ++m_nErrors;
      }
    }

    #endregion
  }
}
