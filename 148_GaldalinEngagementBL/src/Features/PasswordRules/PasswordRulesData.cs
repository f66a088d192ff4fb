/*
 * Holds the password policy as serialized to XML: numbered rule sets, a default hashing algorithm
 * that starts as SHA-512, and three template rule sets. The current rule set is the one with the
 * highest Id. Add rejects null, negative or duplicate Ids. Each Get method passes a template and
 * an Id to a PasswordRulesetData constructor, and the initial weak rule set always gets Id 0.
 */
using Galdalin.Engagement.BL.Features.Hashing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    [Serializable]
    public class PasswordRulesData
    {
        public PasswordRulesData()
        {
            RuleSets = new List<PasswordRulesetData>();
            DefaultAlgorithm = HasherKeys.Sha512;
        }

        [XmlArray("rules-sets")]
        [XmlArrayItem(typeof(PasswordRulesetData), ElementName = "rule-set")]
        public List<PasswordRulesetData> RuleSets { get; set; }

        [XmlElement("default-algorithm")]
        public HasherKeys DefaultAlgorithm { get; set; }

        [XmlElement("default-initial-non-strong-ruleset")]
        public PasswordRulesetData DefaultInitialWeakRuleset { get; set; }

        [XmlElement("default-subsequent-non-strong-ruleset")]
        public PasswordRulesetData DefaultSubsequentWeakRuleset { get; set; }

        [XmlElement("default-recovery-strong-ruleset")]
        public PasswordRulesetData DefaultRecoveryStrongRuleset { get; set; }

        public PasswordRulesetData CurrentRuleset
        {
            get
            {
                // If RuleSets is null, reading this getter replaces it with an empty list, so even
                // a read can change the object's state.
                if (RuleSets == null) RuleSets = new List<PasswordRulesetData>();
                if (!RuleSets.Any()) return null;
                // For example, Ids 0, 3 and 1 return the rule set with Id 3.
                return RuleSets.OrderByDescending(rs => rs.Id).FirstOrDefault();
            }
        }

        public void Add(PasswordRulesetData newRuleset)
        {
            if (newRuleset == null) throw new ArgumentNullException("newRuleset");
            if (newRuleset.Id < 0) throw new ArgumentException("newRuleset", "Id must be greater than or equal to 0");
            if (RuleSets.Any(rs => rs.Id == newRuleset.Id)) throw new Exception(string.Format("a ruleset with id of {0} exists", newRuleset.Id));
            RuleSets.Add(newRuleset);
        }

        public PasswordRulesetData GetDefaultInitialWeakRuleset()
        {
            return new PasswordRulesetData(DefaultInitialWeakRuleset, 0);
        }

        public PasswordRulesetData GetDefaultSubsequentWeakRuleset(int id)
        {
            return new PasswordRulesetData(DefaultSubsequentWeakRuleset, id);
        }

        public PasswordRulesetData GetDefaultRecoveryStrongRuleset(int id)
        {
            return new PasswordRulesetData(DefaultRecoveryStrongRuleset, id);
        }

        public void OrderDescendingById()
        {
            // This assigns a new sorted list, so code still holding the old list will not see rule
            // sets added later.
            RuleSets = RuleSets.OrderByDescending(rs => rs.Id).ToList();
        }
    }
}
