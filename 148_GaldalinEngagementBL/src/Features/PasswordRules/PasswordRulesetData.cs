/*
 * Holds a password ruleset: an id, a type, a recovery state, a list of rule entries found by their
 * key, and a log of automated fixups, all serialized to XML. The add methods reject or skip keys
 * already present. Disable, Enable and Remove find their target through GetRule. The status
 * properties report whether certain keys are present or whether non-user-configurable rules are
 * disabled, and EnableNonUserConfigurableRules turns those rules back on. Fixup log entries are
 * stamped with the time from the overridable UtcNow.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
  [Serializable]
  public class PasswordRulesetData
  {
    #region Properties

    [XmlElement("id")]
    public int Id { get; set; }

    [XmlElement("ruleset-type")]
    public PasswordRulesetType RulesetType { get; set; }

    [XmlArray("rules")]
    [XmlArrayItem(typeof(PasswordRuleData), ElementName = "rule", IsNullable = false)]
    public List<PasswordRuleData> Rules { get; set; }

    [XmlElement("ruleset-recovery")]
    public PasswordRulesetRecovery RulesetRecovery { get; set; }

    #endregion
    #region Constructors
    /// <summary>
    /// Starts both lists empty, so the add methods, GetRule and the status properties work on a
    /// fresh instance without null checks.
    /// </summary>
    public PasswordRulesetData()
    {
      Rules = new List<PasswordRuleData>();
      this.FixupHistory = new List<PasswordRulesetFixupHistoryEntry>();
    }
    #endregion
    public PasswordRulesetData(int id): this()
    {
      this.Id = id;
    }

    /// <summary>
    /// Builds new rule and fixup entries through their copy constructors instead of sharing the
    /// source lists. The recovery state is set to None, not copied. Both of copyFrom's lists must
    /// be non-null.
    /// </summary>
    public PasswordRulesetData(PasswordRulesetData copyFrom, int id)
    {
      this.Id = id;
      this.RulesetType = copyFrom.RulesetType;
      this.RulesetRecovery = PasswordRulesetRecovery.None;
      this.Rules = copyFrom.Rules.Select(r => new PasswordRuleData(r)).ToList();
      this.FixupHistory = copyFrom.FixupHistory.Select(r => new PasswordRulesetFixupHistoryEntry(r)).ToList();
    }

    #region Fixup history record
    [XmlArray("fixup-history")]
    [XmlArrayItem(ElementName = "entry")]
    public List<PasswordRulesetFixupHistoryEntry> FixupHistory
    {
      get;
      set;
    }
    #endregion

    public bool HasNoMatcher
    {
      get
      {
        // True when neither match rule is in the list, which includes an empty list.
        return !this.Rules.Any(r => r.Id == PasswordRuleKeys.CaseSensitiveMatch || r.Id == PasswordRuleKeys.CaseInsensitiveMatch);
      }
    }

    public bool HasNoChangeAtNextAuthenticationMatcher
    {
      get
      {
        return !this.Rules.Any(r => r.Id == PasswordRuleKeys.MustChangeAtNextAuthentication);
      }
    }

    public bool HasDisabledNonUserConfigurableRules
    {
      get
      {
        // After EnableNonUserConfigurableRules runs, this returns false until such a rule is
        // disabled again.
        return this.Rules.Any(r => r.ConfigurationLocation == PasswordConfigurationLocation.None &&
        !r.Enabled);
      }
    }

    public bool HasNoRulesetVersionMismatch
    {
      get
      {
        // Equivalent to the absence of any RulesetVersionMismatch rule, so an empty list gives
        // true.
        return this.Rules.All(r => !(r.Id == PasswordRuleKeys.RulesetVersionMismatch));
      }
    }



    public void Add(PasswordRulesetAutomatedFixup fixup)
    {
      // The timestamp comes from UtcNow, so overriding that method changes what is recorded.
      var historyEntry = new PasswordRulesetFixupHistoryEntry()
      {
        Fixup = fixup,
        DateTime = this.UtcNow()
      };
      this.FixupHistory.Add(historyEntry);
    }

    /// <summary>
    /// Returns null for a null or empty list, and otherwise the first rule with the key or null.
    /// Callers such as Disable, Enable and Remove must handle a missing rule.
    /// </summary>
    public PasswordRuleData GetRule(PasswordRuleKeys ruleKey)
    {
      if (this.Rules == null)
      {
        return null;
      }

      if (!this.Rules.Any())
      {
        return null;
      }

      return this.Rules.FirstOrDefault(r => r.Id == ruleKey);
    }

    public void Add(PasswordRuleData newPasswordRuleData)
    {
      if (this.Rules == null)
      {
        throw new Exception("rules not initialized");
      }

      if (newPasswordRuleData == null)
      {
        throw new ArgumentNullException(nameof(newPasswordRuleData));
      }

      // A duplicate key throws instead of replacing the existing rule.
      var existingRule = this.Rules.FirstOrDefault(r => r.Id == newPasswordRuleData.Id);
      if (existingRule != null)
      {
        throw new ArgumentException("rule exists", nameof(newPasswordRuleData));
      }

      this.Rules.Add(newPasswordRuleData);
    }

    /// <summary>
    /// A missing key throws here, while Remove ignores it.
    /// </summary>
    public void Disable(PasswordRuleKeys id)
    {
      var rToDisable = this.GetRule(id);
      if (rToDisable == null)
      {
        throw new ArgumentOutOfRangeException(nameof(id));
      }

      rToDisable.Enabled = false;
    }

    public void Enable(PasswordRuleKeys id)
    {
      var rToendisableable = this.GetRule(id);
      if (rToendisableable == null)
      {
        throw new ArgumentOutOfRangeException(nameof(id));
      }

      rToendisableable.Enabled = true;
    }

    public void Add(List<PasswordRuleData> rulesData)
    {
      if (this.Rules == null)
      {
        throw new Exception("rules not initialized");
      }

      if(rulesData == null)
      {
        throw new ArgumentNullException(nameof(rulesData));
      }

      if(!rulesData.Any())
      {
        throw new ArgumentException("Nothing to add from", nameof(rulesData));
      }


      // Existing keys are skipped silently, unlike the single-rule Add. For example, with {A}
      // present and input {A, B}, only B is added. Input is checked only against keys present
      // before the call, so two new input rules sharing a key are both added.
      var existingRules = this.Rules.Select(r => r.Id).ToList();
      var rulesToAdd = rulesData
        .Where(r => !existingRules.Contains(r.Id))
        .ToList();
      if (rulesToAdd.Any())
      {
        this.Rules.AddRange(rulesToAdd);
      }
    }

    /// <summary>
    /// A missing key is a no-op.
    /// </summary>
    public void Remove(PasswordRuleKeys id)
    {
      var ruleData = this.GetRule(id);
      if (ruleData != null)
      {
        this.Rules.Remove(ruleData);
      }
    }

    public void EnableNonUserConfigurableRules()
    {
      // Changes only rules with no configuration location that are currently disabled; all other
      // rules keep their state.
      foreach (var r in this.Rules.Where(r => 
        r.ConfigurationLocation == PasswordConfigurationLocation.None &&
        !r.Enabled
      ))
        r.Enabled = true;
    }

    /// <summary>
    /// The only time source for fixup log entries.
    /// </summary>
    public virtual DateTime UtcNow()
    {
      return DateTime.UtcNow;
    }
  }
}
