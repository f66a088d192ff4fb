/*
 * Exposes a COM-visible wrapper that loads a reporting engine assembly by reflection when
 * constructed and forwards each interface call to an object created from it, binding members by
 * name at run time. The constructor loads the assembly, creates the first type named ReportAPI and
 * keeps it in m_ReportAPIObject, which every public method reads. Each public method does nothing
 * when that field is null. It logs and swallows any exception, so COM callers never see engine
 * failures.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.ReportAPILib
{
    /// <summary>
    /// COM clients bind to this fixed interface GUID, so changing it breaks clients built against
    /// it.
    /// </summary>
    [Guid("07F53707-4E94-4378-8DB9-EEFC973A594E")]
    [ComVisible(true)]
    public interface IWMToReportAPI
    {
        bool IsReportDocument(String filePath);

        void RefreshReport(String filePath);
        void AddFundPageInTBView(String filePath, String binderGuid, String lfrGuid, String workpaperGuid);
    }

    /// <summary>
    /// ComDefaultInterface makes IWMToReportAPI the interface that COM clients get by default for
    /// this class.
    /// </summary>
    [Guid("0627C490-5DC6-4BA0-8C97-B50D3A1FE934")]
    [ComDefaultInterface(typeof(IWMToReportAPI))]
    [ComVisible(true)]

    public class WMToReportAPI : IWMToReportAPI
    {
        /// <summary>
        /// Stays null when no matching class is found, which turns every public method into a
        /// no-op.
        /// </summary>
        private Object m_ReportAPIObject = null;
        #region constructor
        public WMToReportAPI()
        {
            // Load errors are rethrown, so creation fails; a missing class is only logged and
            // leaves the field null.
            CreateAPIObject();
        }
        #endregion

        #region private methods
        
        private void CreateAPIObject()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    String assemblyName = "Galdalin.TrialBalance.Reports.Engine.COM";
                    String className = "ReportAPI";

                    System.Reflection.Assembly tbReportEngineAssembly = null;
                    try
                    {
                       
                        GaldalinTrace.WriteLine("Loading assembly Directly : " + assemblyName);
                        var reportApiLibraryVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        tbReportEngineAssembly = System.Reflection.Assembly.Load(new System.Reflection.AssemblyName(assemblyName + ",Version=" + reportApiLibraryVersion +",Culture=neutral,PublicKeyToken=21b98a3ae763e7ad"));
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        // The outer catch below catches this rethrow too, so the exception is
                        // logged twice before leaving the constructor.
                        throw;
                    }

                    if (tbReportEngineAssembly != null)
                    {
                        Object reportApiObject = null;
                        // GetTypes can throw ReflectionTypeLoadException when some types fail to
                        // load; that case is handled by the first catch below.
                        foreach (Type type in tbReportEngineAssembly.GetTypes())
                        {
                            // The match ignores namespace and case, so the first type in
                            // enumeration order whose simple name is ReportAPI is used.
                            // Activator.CreateInstance needs it to have a public parameterless
                            // constructor.
                            if (type.Name.Trim().ToUpper() == className.ToUpper())
                            {
                                reportApiObject = Activator.CreateInstance(type);
                                m_ReportAPIObject = reportApiObject;
                                break;
                            }
                        }
                        if (m_ReportAPIObject == null)
                        {
                            GaldalinTrace.WriteLine("Class not found in Assembly : " + className);
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Assembly not loaded : " + assemblyName);
                    }
                }
                catch (ReflectionTypeLoadException e)
                {
                    GaldalinTrace.WriteException(e);
                    // Logs each per-type load failure that GetTypes collected, not just the
                    // wrapper exception.
                    if (e.LoaderExceptions != null)
                    {
                        foreach (Exception inner in e.LoaderExceptions)
                        {
                            GaldalinTrace.WriteException(inner);
                        }
                    }

                    throw;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
       
        #endregion

        #region public methods
        /// <summary>
        /// Returns false when no engine object exists and when the call throws. Convert.ToBoolean
        /// also turns a null result into false.
        /// </summary>
        public bool IsReportDocument(string filePath)
        {
            try
            {
                if (m_ReportAPIObject != null)
                {
                    Object[] arguments = new Object[] {filePath};

                    Object result = m_ReportAPIObject.GetType().InvokeMember("IsReportDocument", System.Reflection.BindingFlags.InvokeMethod, null, m_ReportAPIObject, arguments);
                    return Convert.ToBoolean(result);                    
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        public void RefreshReport(String filePath)
        {
            try
            {
                if (m_ReportAPIObject != null)
                {
                    // The engine's RefreshReport must accept these five arguments in this order:
                    // the path, two empty strings and two false flags.
                    Object[] arguments = new Object[] { filePath, String.Empty, String.Empty, false, false };

                    m_ReportAPIObject.GetType().InvokeMember("RefreshReport", System.Reflection.BindingFlags.InvokeMethod, null, m_ReportAPIObject, arguments);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void AddFundPageInTBView(String filePath, String binderGuid, String lfrGuid, String workpaperGuid)
        {
            using(FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    if (m_ReportAPIObject != null)
                    {
                        Object[] arguments = new Object[] { filePath, binderGuid, lfrGuid, workpaperGuid};

                        // GetMethod throws AmbiguousMatchException if the engine has overloads of
                        // this name. It returns null if there is none, so Invoke fails; the catch
                        // below logs both cases.
                        m_ReportAPIObject.GetType().GetMethod("AddFundPageInTBView").Invoke(m_ReportAPIObject, arguments);
                       
                    }
                }
                catch (Exception ex)
                {
                    // Failures are swallowed, so the caller gets no sign that the fund page was
                    // not added.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion



    }
}
