/*
 * Reads Environment.MachineName on each access, through the IWrapEnvironment interface.
 */
using System;

namespace Galdalin.Engagement.BL
{
    public class EnvironmentWrapper : IWrapEnvironment
    {
        public string MachineName
        { 
            get { return Environment.MachineName; }
        }
    }
}
