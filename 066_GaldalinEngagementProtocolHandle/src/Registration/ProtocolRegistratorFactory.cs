/*
 * Builds a new list of the four registrators on each call, and Program registers and unregisters
 * with them in this list order.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.ProtocolHandler.Registration
{
    public static class ProtocolRegistratorFactory
    {
        public static List<IProtocolRegistrator> All()
        {
            return new List<IProtocolRegistrator>
                       {
                           new ProtocolRegistrator(),
                           new InternetExplorerBrowserProtocolRegistrator(),
                           new EdgeBrowerProtocolRegistrator(),
                           new ChromeBrowserProtocolRegistrator(),
                       };
        }
    }
}
