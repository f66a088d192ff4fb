/*
 * Carries a team's Guid and tab text; the two-argument constructor stores its staffGUID argument
 * as GUID.
 */
using System;

namespace MELRILIX.CommonUIFramework.Common
{
    public class TeamEventArgs
    {
        public Guid GUID;
        public string TabInfo;

        public TeamEventArgs()
        {
        }

        public TeamEventArgs(Guid staffGUID, string tabInfo)
        {
            GUID = staffGUID;
            TabInfo = tabInfo;
        }
    }
}
