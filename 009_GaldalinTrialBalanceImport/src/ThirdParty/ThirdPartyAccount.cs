/*
 * Plain data pair of an account number and its description, both strings, set freely without
 * checks.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using PostSharp.Aspects.Serialization;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Import.ThirdParty
{
    public class ThirdPartyAccount
    {
        public string AccountNumber { get; set; }
        public string Description { get; set; }
    }
}
