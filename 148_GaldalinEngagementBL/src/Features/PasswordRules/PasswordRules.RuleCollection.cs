/*
 * Gathers the password rules of one ruleset, keyed by rule id, and records whether that ruleset is
 * of the Strong type. Add keeps the first rule with a given id. Lookups either fetch one rule by
 * id or filter by configuration location or by enabled change-validation rules. Every enumeration
 * works on a copy of the internal list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure.Enums;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class PasswordRules : IPasswordRules
    {
        private readonly IList<IPasswordRule> _rules;
        private readonly bool _rulesetIsStrong;

        public PasswordRules(PasswordRulesetData rulesetData)
        {
            _rules = new List<IPasswordRule>();
            // Decided once at construction; later changes to rulesetData are not reflected.
            _rulesetIsStrong = rulesetData.RulesetType == PasswordRulesetType.Strong;
        }

        #region properties

        public bool RulesetIsStrong => this._rulesetIsStrong;

        public IEnumerable<IPasswordRule> Rules
        {
            get
            {
                // A fresh list is returned each time, so callers cannot add to or remove from the
                // internal rules.
                var list = new List<IPasswordRule>();
                list.AddRange(this._rules);
                return list;
            }
        }

        #endregion

        #region api

        public void Add(IPasswordRule rule)
        {
            // A duplicate id is traced and ignored rather than thrown, so the earliest rule added
            // for an id stays.
            if ( _rules.Any(r => r.Id == rule.Id) )
            {
                GaldalinTrace.WriteLine($"rule {rule.Id} already exists");
                return;
            }

            this._rules.Add(rule);
        }

        public T GetRule<T>(PasswordRuleKeys id) where T : IPasswordRule
        {
            if ( !id.IsDefined() ) throw new ArgumentOutOfRangeException(nameof(id));

            var rule = this._rules.FirstOrDefault(r => r.Id == id);

            // A missing rule is only traced, so the caller receives a null reference; a rule of
            // another type makes the cast throw.
            if ( rule == null ) GaldalinTrace.WriteLine(TraceLevels.Info, $"{id:G} password rule not found");

            return (T)rule;
        }

        public IEnumerable<IPasswordRule> GetRulesThatAreConfigurableIn(PasswordConfigurationLocation location)
        {
            // HasFlag needs every bit of location set on the rule, so a combined location matches
            // only rules configurable in all of its parts.
            return this.Rules.Where(r => r.ConfigurationLocation.HasFlag(location)).ToList();
        }

        public IEnumerable<IPasswordRule> GetEnabledChangeValidationRules()
        {
            return this.Rules.Where(r => r.Enabled && r.ApplicableWhen.HasFlag(PasswordRuleApplicableWhen.ChangeValidation)).ToList();
        }

        public T GetRuleConfigurableIn<T>(PasswordRuleKeys id, PasswordConfigurationLocation location) where T : IPasswordRule
        {
            var rule = this.GetRulesThatAreConfigurableIn(location).FirstOrDefault(r => r.Id == id);

            // Unlike GetRule, a rule that is missing or not configurable in this location raises
            // an exception.
            if ( rule == null ) throw new Exception($"rule {id:G} not found");

            return (T)rule;
        }

        #endregion
    }
}
