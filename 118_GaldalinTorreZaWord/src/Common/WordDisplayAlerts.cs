using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.Documents;

namespace Galdalin.TorreZa.Word.Common
{
  using Word = Microsoft.Office.Interop.Word;

  /// <summary>
  /// Use in a using block so the alert level saved at construction is put back on Dispose.
  /// </summary>
  public class WordDisplayAlerts : IDisposable
  {
    #region Constructor

    /// <summary>
    /// Constructor for WordDisplayAlerts.</summary>
    /// <param name="eTempSetting">when to turn alerts off</param>
    /// <remarks>
    /// This is used everywhere to avoid sudden pop-up windows hanging 
    /// product tests that are run unattended.
    /// </remarks>
    public WordDisplayAlerts(TempSetting eTempSetting)
    {
      // This code produces a low volume output trace
      using(FunctionTimer oFunctionTimer = 
        new FunctionTimer(5u, eTempSetting.ToString()))
      {
        // Failures are logged and not rethrown, so constructing never throws; if reading the
        // current level fails, wdAlertsAll is restored later.
        try
        {
          // Save existing alert level
          m_eAlertLevelToRestore = Globals.ThisDocument.ThisApplication.DisplayAlerts;

          switch (eTempSetting)
          {
            case TempSetting.OnNow_RestoreWhenDisposed:
              SetDisplayAlerts(Word.WdAlertLevel.wdAlertsAll);
              break;
            case TempSetting.OffNow_RestoreWhenDisposed:
              SetDisplayAlerts(Word.WdAlertLevel.wdAlertsNone);
              break;
            // Unchanged settings still save the current level, so Dispose puts back any change
            // made inside the scope.
            default:
              // TempSetting.UnchangedNow_RestoreWhenDisposed:  
              break;
          } 
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }

    #endregion  // Constructor

    #region Destructor/Dispose

    /// <summary>
    /// Only gets called if Dispose isn't called.</summary>
    ~WordDisplayAlerts()
    {
      // The finalizer also restores alerts, which runs the COM call on the finalizer thread, where
      // its exception is logged and not rethrown.
      try
      {
        Dispose(false);
      }
      catch (System.Exception)
      {
        // Already logged in SetDisplayAlerts.
      }
    }

    /// <summary>
    /// Dispose of this object.</summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Called both by Dispose() and the destructor.</summary>
    /// <param name="bIgnored">ignored</param>
    protected virtual void Dispose(bool bIgnored)
    {
      // The flag makes a second Dispose call do nothing, so the saved level is restored only once.
      if (!m_bDisposed)
      {
        SetDisplayAlerts(m_eAlertLevelToRestore);
        m_bDisposed = true;
      }
    }

    #endregion  // Destructor/Dispose

    #region Functions (private, static)

    /// <summary>
    /// Set the display alert level of the Word application if it differs.</summary>
    /// <param name="eAlertLevel">alert level to set</param>
    private static void SetDisplayAlerts(Word.WdAlertLevel eAlertLevel)
    {
      try
      {
        // Writing only when the level differs avoids a needless COM call and keeps the trace
        // output low.
        if (Globals.ThisDocument.ThisApplication.DisplayAlerts != eAlertLevel)
        {
          // This code produces a low volume output trace
          GaldalinTrace.WriteLine("**** SETTING DISPLAY ALERTS " + (eAlertLevel != Word.WdAlertLevel.wdAlertsNone ? "ON" : "OFF"));
          Globals.ThisDocument.ThisApplication.DisplayAlerts = eAlertLevel;
        }
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        throw;
      }
    }

    #endregion  // Functions (private, static)

    #region Fields (private)

    private bool m_bDisposed;
    // -1/wdAlertsAll is the default.
    private Word.WdAlertLevel m_eAlertLevelToRestore = Word.WdAlertLevel.wdAlertsAll;

    #endregion  // Fields (private)
  }
}
