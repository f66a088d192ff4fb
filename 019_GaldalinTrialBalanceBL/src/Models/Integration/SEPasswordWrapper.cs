/*
 * Each call to Get looks up a database password for the current user's logon SQL computer name
 * through DBPasswordManager; nothing is cached.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class SEPasswordWrapper : IWrapSEPassword
    {
        public string Get()
        {
            return CommonLibrary.DBPasswordManager.GetPassword(CurrentUserEntity.LogonSqlComputerName);
        }
    }
}
