/*
 * Temporarily switches the current thread's formatting culture to the UI culture captured when the
 * type was first used. The previous culture comes back on ResetRegionalCulture or Dispose.
 * Construction makes the switch only when the two culture names differ, and it remembers the prior
 * culture per instance. Creating one in a using block keeps the switch scoped to that block.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;
using Galdalin.CommonLibrary.Tracing;
 
namespace DCDReportLib
{
   [Guid("49C200A8-DC75-4618-B807-606A242A15F9")]
   public class ExcelLCIDWrapper : IDisposable
   {
      /// <summary>
      /// Static, so it is read once, from the thread that first touches the type, and then shared
      /// by every instance.
      /// </summary>
      private static CultureInfo SystemCulture = Thread.CurrentThread.CurrentUICulture;
      private CultureInfo RegionalCulture;
 
      public ExcelLCIDWrapper()
      {
          using (FunctionTimer f = new FunctionTimer())
          {
              try
              {
                  if (SystemCulture.Name != Thread.CurrentThread.CurrentCulture.Name)
                  {
                      if (RegionalCulture != null && SystemCulture != null)
                      {
                          GaldalinTrace.WriteLine("Changing CurrentThread.CurrentCulture from " + RegionalCulture.Name + " to " + SystemCulture.Name);
                      }

                      RegionalCulture = Thread.CurrentThread.CurrentCulture;
                      Thread.CurrentThread.CurrentCulture = SystemCulture;
                  }
              }
              catch (Exception x)
              {
                  GaldalinTrace.WriteException(x);
              }
          }
      }
 
      /// <summary>
      /// Returns the saved culture, or null when the constructor found the culture names already
      /// matching and changed nothing; in that case the thread culture is left as it is.
      /// </summary>
      public CultureInfo ResetRegionalCulture()
      {
          using (FunctionTimer f = new FunctionTimer())
          {
              try
              {
                  if (RegionalCulture != null)
                  {
                      GaldalinTrace.WriteLine("Resetting to " + RegionalCulture.Name);
                      Thread.CurrentThread.CurrentCulture = RegionalCulture;
                  }
              }
              catch (Exception x)
              {
                  GaldalinTrace.WriteException(x);
              }
          }
          return RegionalCulture;
      }
 
      void IDisposable.Dispose()
      {
          using (FunctionTimer f = new FunctionTimer())
          {
              try
              {
                  ResetRegionalCulture();
              }
              catch (Exception x)
              {
                  GaldalinTrace.WriteException(x);
                  throw;
              }
          }
      }   
   }  
}
