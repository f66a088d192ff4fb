/*
 * Runs a silent repair of one workpaper. Run first gets a mutex for the file from
 * KtMutexHelper.SetRepairingSilently, then hands itself to the Word or Excel repair routine
 * according to OfficeApp. Failures are recorded through the base SetError, and the mutex is
 * released on every exit path.
 */
using System;
using System.Threading;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;

namespace Galdalin.TorreZa.GenerateTemplates
{
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class RepairWorkpaperTask : Task
  {
    public RepairWorkpaperTask(
        KTApp eKTApp, MSApp eOfficeApp, string strWorkpaperFilename)
      : base(eKTApp, eOfficeApp, strWorkpaperFilename)
    {
    }

    public override void Run()
    {
      using (new FunctionTimer())
      {
        Mutex mutex = null;
        try
        {
          mutex = KtMutexHelper.SetRepairingSilently(WorkpaperFilename);
          // A null mutex counts as a failure, so nothing is repaired and the task reports an
          // error. If OfficeApp is neither WORD nor EXCEL, no repair runs and no error is set.
          if (mutex == null)
          {
            SetError("Error creating mutex for 'RepairingSilently'");
            return;
          }
          else if (OfficeApp == MSApp.WORD)
            GenerateTemplatesWord.RepairOnly(this);
          else if (OfficeApp == MSApp.EXCEL)
            GenerateTemplatesExcel.RepairOnly(this);
        }
        catch (Exception exc)
        {
          GaldalinTrace.WriteException(exc);
          SetError(exc.Message);
        }
        finally
        {
          // This check is needed because the mutex stays null if SetRepairingSilently threw or
          // returned null.
          if (mutex != null)
            mutex.ReleaseMutex();
        }
      }
    }
  }
}
