/*
 * Implements the help wrapper interface by asking Html5Help for the topic that matches a context
 * code under the main help path.
 */
using System;
using Galdalin.CommonLibrary.HTML5Help;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    public class ChmHelperWrapper : IWrapChmHelper
    {
        public void DisplayAndSaveEEMainHelpContext(IntPtr handle, int contextCode)
        {
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, contextCode);
        }
    }
}
