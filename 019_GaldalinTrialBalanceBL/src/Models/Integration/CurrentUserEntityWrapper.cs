/*
 * Reads the static CurrentUserEntity.DocPath on every get, so the wrapper holds no copy and
 * returns the value current at the time of the call.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class CurrentUserEntityWrapper : IWrapCurrentUserEntity
    {
        public string DocPath
        {
            get { return CurrentUserEntity.DocPath; }
        }
    }
}
