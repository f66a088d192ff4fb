using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace WMToKCAPILib
{
  /// <summary>
  /// The fixed Guid is the COM class identity that registered clients bind to.
  /// </summary>
  [Guid("DF922468-BB43-43fa-B9A9-A3CF8CFED603")]
  [ComVisible(true)]
  public class KCUtil : IGaldalinKCUtil, IDisposable
  {
    private bool disposed = false;
    private IKCService binderServices;

    /// <summary>
    /// Constructor
    /// </summary>    
    public KCUtil()
    {
      try
      {
        // Load failures are only traced, so COM creation of the object still succeeds; the CDP
        // methods then see a null binderServices and return false or null.
        CreateKCService();
      }
      catch (Exception e)
      {
        GaldalinTrace.WriteException(e);
      }
    }

    /// <summary>
    /// Destructor
    /// </summary>    
    ~KCUtil()
    {
      Dispose(false);
    }

    /// <summary>
    /// Create KCService.
    /// </summary>    
    public void CreateKCService()
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          // The service is bound at runtime by file and class name, so it has no compile-time
          // reference to the implementing assembly.
          string assemblyName = "Galdalin.KnowledgeCoach.Services.dll";
          string className = "BinderServices";

          Assembly assembly = null;

          //From Application Path
          string path = Path.Combine(Application.StartupPath, assemblyName);

          try
          {
            GaldalinTrace.WriteLine("Loading assembly from App Path : " + path);
            // LoadFrom is tried first with the application folder; a failure is traced and the
            // loader falls back to loading by name.
            assembly = Assembly.LoadFrom(path);
          }
          catch (Exception e)
          {
            GaldalinTrace.WriteException(e);
          }

          //If NULL, load by name
          try
          {
            if (assembly == null)
            {
              GaldalinTrace.WriteLine("Loading assembly Directly : " + assemblyName);
              // Load by name takes a display name, so the file extension is dropped; this failure
              // is rethrown.
              assembly = Assembly.Load(Path.GetFileNameWithoutExtension(assemblyName));
            }
          }
          catch (Exception e)
          {
            GaldalinTrace.WriteException(e);
            throw;
          }

          //Create Instance for the BinderServices class.
          if (assembly != null)
          {
            object instance = null;
            //Get All Classes from Assembly
            foreach (Type type in assembly.GetTypes())
            {
              //If Class name is BinderServices, then create Instance for it.
              if (type.Name.Trim().ToUpper() == className.ToUpper())
              {
                // Every type whose name matches is instantiated, case-insensitively; a match that
                // does not implement IKCService is discarded and the search goes on.
                instance = System.Activator.CreateInstance(type);
                if (instance is IKCService)
                {
                  binderServices = instance as IKCService;
                  break;
                }
              }
            }
            // A missing class is only traced, leaving binderServices null rather than throwing.
            if (binderServices == null)
            {
              GaldalinTrace.WriteLine("Class not found in Assembly : " + className);
            }
          }
          else
          {
            GaldalinTrace.WriteLine("Assembly not loaded : " + assemblyName);
          }
        }
        catch (ReflectionTypeLoadException rtlErr)
        {
          GaldalinTrace.WriteException(rtlErr);
          // GetTypes throws this when some types fail to load; the individual loader errors hold
          // the actual causes, so each is traced before rethrowing.
          if (rtlErr.LoaderExceptions != null)
          {
            foreach (Exception err in rtlErr.LoaderExceptions)
            {
              GaldalinTrace.WriteException(err);
            }
          }
          throw;
        }
        catch (Exception error)
        {
          GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Sets a custom data property on the given file through the binder services.
    /// </summary>
    /// <param name="file">The file.</param>
    /// <param name="propertyName">The property name.</param>
    /// <param name="propertyValue">The property value.</param>
    /// <param name="type">Type of the CDP.</param>
    /// <returns>Checks if custom property has been set successfully</returns>
    public bool SetCustomDataProperty(string file, string propertyName, object propertyValue, CDPTypes type)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        bool update = false;
        try
        {
          // Only an empty string is rejected here; a null file or property name is passed on to
          // the service.
          if (binderServices != null && file != String.Empty && propertyName != String.Empty)
          {
            binderServices.SetCustomDataProperty(file, propertyName, propertyValue, type);
            update = true;
          }
          // False means the service was unavailable or an argument was empty; a failure inside the
          // service is thrown, not returned as false.
          return update;
        }
        catch (Exception error)
        {
          GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// GetCustomDataProperty requires you specify the type of the property data on the get.
    /// </summary>
    /// <param name="file">The file.</param>
    /// <param name="propertyName">The property name.</param>
    /// <param name="type">Type of the CDP.</param>
    /// <returns>Gets the custom property by its name</returns>
    public object GetCustomDataProperty(string file, string propertyName, CDPTypes type)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          if (binderServices != null && file != String.Empty && propertyName != String.Empty)
          {
            return binderServices.GetCustomDataProperty(file, propertyName, type);
          }
          // Null is returned for an unavailable service or an empty argument, and the caller
          // cannot tell this from a property whose value is null.
          return null;
        }
        catch (Exception error)
        {
          GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    #region IDisposable Members        

    /// <summary>
    /// Cleaning up all managed (and unmanaged, if present) resources
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Cleaning up all managed (and unmanaged, if present) resources
    /// </summary>
    /// <param name="disposing">True when called from Dispose, false from the finalizer.</param>
    protected virtual void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        // Only the flag is set here; binderServices is not released.
        this.disposed = true;
      }
    }

    #endregion    
  }
}
