/*
 * Opens HTML5 help topics for COM callers, from either the administration help or the main help.
 * The two help paths are fetched from Html5Help on first use and cached in fields. An empty string
 * marks a path as not yet fetched. Each topic request writes a trace line and then asks Html5Help
 * to show the topic.
 */
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Facade.Com.Help
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof (IHtml5HelpFacade))]
    [Guid("7BD4D572-4470-4ABC-B1E4-EF9706B6F40C")]
    public class Html5HelpFacade : IHtml5HelpFacade
    {
        private string _mainHelpPath;
        private string MainHelpPath
        {
            get
            {
                // Because of IsNullOrEmpty, a null or empty result from Html5Help is not cached
                // and is fetched again on the next access.
                if (string.IsNullOrEmpty(_mainHelpPath))
                {
                    _mainHelpPath = Html5Help.GetMainHelpPath;
                }
                return _mainHelpPath;
            }
        }

        private string _adminHelpPath;
        private string AdminHelpPath
        {
            get
            {
                if (string.IsNullOrEmpty(_adminHelpPath))
                {
                    _adminHelpPath = Html5Help.GetAdminHelpPath;
                }
                return _adminHelpPath;
            }
        }

        /// <summary>
        /// Setting both fields to empty makes the first read of each property fetch its path.
        /// </summary>
        public Html5HelpFacade()
        {
            _mainHelpPath = string.Empty;
            _adminHelpPath = string.Empty;
        }

        public void GetAdminHelpTopic(int helpTopicId)
        {
            // AdminHelpPath is read here and again below; the first read may fetch the path, and
            // the second uses the cached value.
            GaldalinTrace.WriteLine(string.Concat("AdminHelpPath: ", AdminHelpPath,
                                             "\r\nhelpTopicId: ", helpTopicId));
            Html5Help.GetHelpTopic(AdminHelpPath, helpTopicId);
        }

        public void GetWmHelpTopic(int helpTopicId)
        {
            GaldalinTrace.WriteLine(string.Concat("MainHelpPath: ", MainHelpPath,
                                             "\r\nhelpTopicId: ", helpTopicId));
            Html5Help.GetHelpTopic(MainHelpPath, helpTopicId);
        }
    }
}
