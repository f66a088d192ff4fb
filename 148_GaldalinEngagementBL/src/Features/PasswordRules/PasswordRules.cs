/*
 * Checks a proposed password against single requirements, one per class: it must not contain the
 * user id, and it must include at least one ASCII digit, lowercase letter, uppercase letter or
 * listed special character. Every constructor rejects null data, or data whose Id is not its own
 * key, before calling Copy. Every CheckImpl catches its exceptions, so a caller always gets a
 * Pass, or a Fail with a reason or the caught error.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
  public class CannotContainUserIdRule : PasswordRule
  {
    /// <summary>
    /// Throws ArgumentNullException both for null data and for data with another Id, so a rule
    /// object only carries its own key.
    /// </summary>
    public CannotContainUserIdRule(PasswordRuleData ruleData)
    {
      if(null == ruleData) { throw new ArgumentNullException("ruleData"); }
      if(ruleData.Id != PasswordRuleKeys.CannotContainUserId) { throw new ArgumentNullException("ruleData", "Id is not CannotContainUserId"); }
      Copy(ruleData);
    }

    /// <summary>
    /// Fails with StaffNotFound when no staff record matches the user id, even if the password text
    /// would be acceptable; only after that lookup is the password itself tested.
    /// </summary>
    public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
    {
      try
      {
        // The using block disposes the context from ContextInstance on every return path.
        using(IContext context = ContextInstance())
        {
          Galdalin.Engagement.BL.Entities.IStaffEntity staff = context.GetStaffByUserId(passwordRulesContext.UserId);
          if (null == staff)
          {
            return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.StaffNotFound);
          }

          // Case-insensitive substring search under the current culture: user id "jsmith" and
          // password "Pass_JSmith9" give index 5, so the rule fails with Validation.
          if (passwordRulesContext.ProposedPassword.IndexOf(passwordRulesContext.UserId, StringComparison.CurrentCultureIgnoreCase) != -1)
          {
            return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.Validation);
          }
          return PasswordRuleCheckResult.Pass(Id);
        }
      } 
      catch (Exception error)
      {
        // Exceptions, such as a null ProposedPassword or a failing lookup, are traced here and
        // returned as a failure carrying the error; the other rules return the error without
        // tracing.
        GaldalinTrace.WriteException(error);
        return PasswordRuleCheckResult.Fail(Id, error);
      }
    }

    /// <summary>
    /// Virtual so a subclass can supply an IContext other than Context.Instance.
    /// </summary>
    public virtual IContext ContextInstance()
    {
      return Context.Instance;
    }
  }

  public class OneDigitCharacterRule : PasswordRule
  {
    public OneDigitCharacterRule(PasswordRuleData ruleData)
    {
      if(null == ruleData) { throw new ArgumentNullException("ruleData"); }
      if(ruleData.Id != PasswordRuleKeys.OneDigitRequired) { throw new ArgumentNullException("ruleData", "Id is not OneDigitRequired"); }
      Copy(ruleData);
    }
    
    public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
    {
      try
      {

        // Only the ten ASCII digits count: "abcdef" fails, while "abc1" passes on its fourth
        // character. A null password makes Any throw, and the catch below turns that into a Fail.
        if (passwordRulesContext.ProposedPassword.Any(t1 => "1234567890".Any(t => t1 == t)))
        {
          return PasswordRuleCheckResult.Pass(Id);
        }
        return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.Validation);
      } 
      catch (Exception error)
      {
        return PasswordRuleCheckResult.Fail(Id, error);
      }
    }
  }

  public class OneLowerCharacterRule : PasswordRule
  {
    public OneLowerCharacterRule(PasswordRuleData ruleData)
    {
      if(null == ruleData) { throw new ArgumentNullException("ruleData"); }
      if(ruleData.Id != PasswordRuleKeys.OneLowerRequired) { throw new ArgumentNullException("ruleData", "Id is not OneLowerRequired"); }
      Copy(ruleData);
    }

    public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
    {
      try
      {

        // Only unaccented ASCII letters a to z count, so a password whose only lowercase letter is
        // "é" fails.
        if (passwordRulesContext.ProposedPassword.Any(t1 => "abcdefghijklmnopqrstuvwxyz".Any(t => t1 == t)))
        {
          return PasswordRuleCheckResult.Pass(Id);
        }
        return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.Validation);
      } 
      catch (Exception error)
      {
        return PasswordRuleCheckResult.Fail(Id, error);
      }
    }
  }

  public class OneSpecialCharacterRule : PasswordRule
  {
    private const string Space = " ";
    /// <summary>
    /// The set ends with a space, so a password whose only non-alphanumeric character is a space
    /// still passes.
    /// </summary>
    public const string Specials = "`~!@#$%^&*()-_=+[{]}\\|;:'\"<,>./? ";

    public OneSpecialCharacterRule(PasswordRuleData ruleData)
    {
      if(null == ruleData) { throw new ArgumentNullException("ruleData"); }
      if(ruleData.Id != PasswordRuleKeys.OneSpecialRequired) { throw new ArgumentNullException("ruleData", "Id is not OneSpecialRequired"); }
      Copy(ruleData);
    }

    public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
    {
      try
      {
        if (passwordRulesContext.ProposedPassword.Any(t1 => Specials.Any(t => t1 == t)))
        {
          return PasswordRuleCheckResult.Pass(Id);
        }
        return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.Validation);
      }
      catch (Exception error)
      {
        return PasswordRuleCheckResult.Fail(Id, error);
      }
    }
  }

  public class OneUpperCharacterRule : PasswordRule
  {
    public OneUpperCharacterRule(PasswordRuleData ruleData)
    {
      if(null == ruleData) { throw new ArgumentNullException("ruleData"); }
      if(ruleData.Id != PasswordRuleKeys.OneUpperRequired) { throw new ArgumentNullException("ruleData", "Id is not OneUpperRequired"); }
      Copy(ruleData);
    }

    public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
    {
      try
      {

        // Only ASCII A to Z count, so accented capitals such as "É" do not satisfy the rule.
        if (passwordRulesContext.ProposedPassword.Any(t1 => "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Any(t => t1 == t)))
        {
          return PasswordRuleCheckResult.Pass(Id);
        }
        return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.Validation);
      } 
      catch (Exception error)
      {
        return PasswordRuleCheckResult.Fail(Id, error);
      }
    }
  }
}
