/*
 * Loads and saves password rules data as serialized text in the strong password global option
 * record, which it reaches through a shared context. Reads go through GetOrCreateGlobalOption,
 * which writes an empty record first if none exists. Writes build a change request and hand it to
 * the context's request sink and notifier. The option's enabled value follows the current ruleset
 * type, and IsEnabled reads it back. Several members are virtual, so the clock, the context and
 * the record lookup can be replaced.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.GlobalOptions;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Infrastructure.Enums;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class StrongPasswordGlobalOptionManager : IStrongPasswordGlobalOptionManager
    {
        public enum AsEnabled
        {
            False = 0,
            True  = 1,
        }
        /// <summary>
        /// This matches the text that SaveOption writes for AsEnabled.True, which is what IsEnabled
        /// compares the record's value against.
        /// </summary>
        public const string EnabledValue = "1";
        private readonly IPasswordRulesGlobalOptionsItemDataSerializer _serializer;

        public StrongPasswordGlobalOptionManager(IPasswordRulesGlobalOptionsItemDataSerializer serializer)
        {
            _serializer = serializer;
        }

        public virtual IGlobalOptionEntity GetGlobalOption() => GetOrCreateGlobalOption();

        public PasswordRulesData GetRulesData()
        {
            var entity = GetGlobalOption();
            if (entity == null)
            {
                throw new ArgumentNullException("globalOption");
            }
            // Stored data that is empty or whitespace, and data the serializer rejects, both fall
            // back to a new empty rules object instead of failing.
            if (string.IsNullOrWhiteSpace(entity.XMLData))
            {
                return new PasswordRulesData();
            }
            var data = _serializer.Deserialize(entity.XMLData);
            if (data.Succeeded)
            {
                return data.Data.PasswordRules;
            }
            GaldalinTrace.WriteLine("failed to deserialize strong password xml data, so rebuilding to keep program running");
            return new PasswordRulesData();
        }

        public bool IsEnabled
        {
            get
            {
                var entity = GetGlobalOption();
                var result = (EnabledValue == entity.Value);
                return result;
            }
        }

        public void SaveOption(PasswordRulesData rulesData)
        {
            var utcNow = GetUtcNow();
            SaveOption(rulesData, utcNow);
        }

        public void SaveOptionFixup(PasswordRulesData rulesData)
        {
            var entity   = GetGlobalOptionFromContext();
            // Keeps the record's existing change date when it has one, so a fixup save leaves that
            // date unchanged; otherwise the current time is used.
            var utcNow = entity is {LastChangedDate: not null}
                ? entity.LastChangedDate.Value
                : GetUtcNow();
            SaveOption(rulesData, utcNow);
        }

        private void SaveOption(PasswordRulesData rulesData, DateTime lastchangedDate)
        {
            // A null argument is saved as empty rules data, which is how GetOrCreateGlobalOption
            // creates the missing record.
            if (rulesData == null)
            {
                rulesData = new PasswordRulesData();
            }
            // Rulesets are sorted by descending Id before serializing, so the stored text lists
            // the highest Id first.
            rulesData.OrderDescendingById();
            var itemdata = new PasswordRulesGlobalOptionsItemData
            {
                PasswordRules = rulesData
            };
            var xmlText       = _serializer.Serialize(itemdata);
            var defaultset    = rulesData.CurrentRuleset;
            // Stays 0 when there is no current ruleset. A Strong current ruleset gives 1 and any
            // other type gives 0, and that value is stored both as Enabled and as the option value
            // text.
            var enabledAsByte = 0;
            if (defaultset != null)
            {
                enabledAsByte = defaultset.RulesetType == PasswordRulesetType.Strong ? (int) AsEnabled.True : (int) AsEnabled.False;
            }
            var request = new ChangeGlobalOptionDataRequest
            {
                OptionId          = (int) GlobalOptionIds.StrongPasswordRule,
                Enabled           = enabledAsByte,
                OptionValue       = enabledAsByte.ToString(),
                DbFlag            = 0,
                LastChangedDate   = lastchangedDate,
                XmlText           = xmlText
            };
            // The context is disposed after the request is handled and notified.
            using (var ctx = GetContext())
            {
                ctx.DataContext.RequestSink.Handle(request);
                ctx.Notify(request);
            }
        }

        public virtual DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }

        public virtual IGlobalOptionEntity GetOrCreateGlobalOption()
        {
            var options = GetGlobalOptionFromContext();
            if (options != null)
            {
                return options;
            }
            // After the write, the record is looked up again, and the method throws if it is still
            // missing.
            SaveOption(null);
            options = GetGlobalOptionFromContext();
            if (options == null)
            {
                throw new Exception("failed to create missing strong password global option when it didn't exist");
            }
            return options;
        }

        protected virtual IGlobalOptionEntity GetGlobalOptionFromContext()
        {
            using (var container = GetContext())
            {
                var entity = container.GetGlobalOption(GlobalOptionIds.StrongPasswordRule);
                return entity;
            }
        }

        public virtual IContext GetContext() => Context.Instance;
    }
}
