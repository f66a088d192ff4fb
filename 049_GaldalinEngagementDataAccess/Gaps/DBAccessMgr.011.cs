using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.DataAccess
{
    // What the TorreZa Excel workbook (011) and 022's insert-workpaper dialogs ask of the engagement program and the tree declares nowhere: like the
    // other host calls of this class (AutoAppWrapper), each goes to the engagement program's automation server
    // (GaldalinEngagement.AutoApp). Where the server cannot be reached the failure is traced: no licence, no template.
    public partial class DBAccessMgr
    {
        private static GaldalinEngagement.AutoApp CreateAutoApp()
        {
            return (GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")));
        }

        /// <summary>Whether the binder holds a licence of the title (false where it cannot be asked).</summary>
        public bool HasLicense(Guid guidBinder, Guid guidTitleLicense)
        {
            using (new FunctionTimer())
            {
                try
                {
                    return CreateAutoApp().HasLicense(guidBinder.ToString("B"), guidTitleLicense.ToString("B"));
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    return false;
                }
            }
        }

        /// <summary>The version of the latest template of the workpaper's title (empty where it cannot be asked).</summary>
        public string DiscoverLatestTemplate(string strWorkpaperFile, Guid guidTitleLicense, Guid guidTemplate, string strTitleReleaseDate)
        {
            using (new FunctionTimer())
            {
                try
                {
                    return CreateAutoApp().DiscoverLatestTemplate(strWorkpaperFile, guidTitleLicense.ToString("B"), guidTemplate.ToString("B"), strTitleReleaseDate);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    return string.Empty;
                }
            }
        }

        /// <summary>The version of the template the workpaper was made from (empty where it cannot be asked).</summary>
        public string DiscoverTemplate(string strWorkpaperFile, Guid guidTitleLicense, Guid guidTemplate, string strTitleReleaseDate)
        {
            using (new FunctionTimer())
            {
                try
                {
                    return CreateAutoApp().DiscoverTemplate(strWorkpaperFile, guidTitleLicense.ToString("B"), guidTemplate.ToString("B"), strTitleReleaseDate);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    return string.Empty;
                }
            }
        }
    
        /// <summary>The user's application option at the XPath (true where it cannot be asked, as 098 has it).</summary>
        public bool GetUserAppOptions(string keyUserAppOptions)
        {
            using (new FunctionTimer())
            {
                try
                {
                    return CreateAutoApp().GetUserAppOptions(keyUserAppOptions);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    return true;
                }
            }
        }

        /// <summary>Sets the user's application option at the XPath (traced where it cannot be set).</summary>
        public void SetUserAppOptions(string keyUserAppOptions, bool value)
        {
            using (new FunctionTimer())
            {
                try
                {
                    CreateAutoApp().SetUserAppOptions(keyUserAppOptions, value);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
    }
}
