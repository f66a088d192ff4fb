/*
 * Changes and reads staff passwords. Change validates a CreatePasswordContext, builds hashed
 * password data, appends it to the staff member's pruned history, serializes that history into the
 * staff XML item data and sends an update request. ForceChange and the upgrade inside
 * GetCurrentPasswordDataFor both go through Change with rule applicability Never. Reading first
 * asks IPasswordUpgradeSage whether an old-style password must be migrated, so the first read for
 * such a user also writes. Contexts come from the virtual GetContext, which returns
 * Context.Instance unless overridden.
 */
namespace Galdalin.Engagement.BL.Features.Passwords
{
    using System;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.Engagement.BL.Entities;
    using Galdalin.Engagement.BL.Features.PasswordRules;
    using Galdalin.Engagement.Data.Commands;

    public class PasswordManager : IPasswordManager
    {
        private readonly IPasswordDataBuilder _passwordDataBuilder;

        private readonly IPasswordRulesetManager _rulesetManager;

        private readonly IStaffDataSerializer _serializer;

        private readonly IPasswordUpgradeSage _upgradeSage;

        private readonly IPasswordValidator _validator;

        public PasswordManager(IPasswordRulesetManager rulesetManager,
            IStaffDataSerializer serializer,
            IPasswordUpgradeSage upgradeSage,
            IPasswordDataBuilder passwordDataBuilder,
            IPasswordValidator validator)
        {
            this._rulesetManager = rulesetManager;
            this._serializer = serializer;
            this._upgradeSage = upgradeSage;
            this._passwordDataBuilder = passwordDataBuilder;
            this._validator = validator;
        }

        public PasswordChangeResult ForceChange(ForceChangePasswordContext forceContext)
        {
            // The algorithm, ruleset version and ruleset type come from the current ruleset rather
            // than the caller, so a forced password is stored under current settings.
            var algo = this._rulesetManager.DefaultAlgorithm();
            var currentVersion = this._rulesetManager.GetCurrentRulesetVersion();
            var rulesetType = this._rulesetManager.GetCurrentRulsetType();
            var createPasswordContext = new CreatePasswordContext(
                forceContext.UserId,
                forceContext.Password,
                SaltGenerationStrategy.CryptoGraphicallyRandom,
                algo,
                currentVersion,
                forceContext.MustChangeWhen,
                forceContext.ExpiresAfter,
                forceContext.LastChangedDate,
                forceContext.CaseSensitivity,
                rulesetType,
                PasswordStorageStyle.XmlData,
                forceContext.Reason,
                false);

            // Passes Never where the one-argument Change passes ChangeValidation; which rules that
            // skips is decided by the validator.
            return this.Change(createPasswordContext, PasswordRuleApplicableWhen.Never);
        }

        public virtual PasswordData GetCurrentPasswordDataFor(string login)
        {
            PasswordData result;

            using (var context = this.GetContext())
            {
                var staff = context.GetStaffByUserId(login);
                // A missing user throws here, unlike Change, which reports its failures through
                // the returned result.
                if (staff == null)
                {
                    throw new Exception("staff not found");
                }

                var canUpgradeXmlPassword = this._upgradeSage.ShouldUpgradeOldStylePassword(login);
                // Only a Pass result migrates. NotRequired and Fail, which wraps an exception
                // inside the sage, both fall through to the stored current password.
                if (canUpgradeXmlPassword.UpgradeValue == PasswordUpgradeResult.Value.Pass)
                {
                    var expiry = this._rulesetManager.GetExpiration();
                    var mustChange = 0;
                    // The recovered plaintext is rehashed with the default algorithm and the
                    // current case sensitivity. It is tagged PwdField as its previous storage
                    // style and dated one minute after the stored last-changed date.
                    var createContext = new CreatePasswordContext(staff.Login,
                        canUpgradeXmlPassword.Password,
                        SaltGenerationStrategy.CryptoGraphicallyRandom,
                        this._rulesetManager.DefaultAlgorithm(),
                        mustChange,
                        PasswordMustChangeWhen.Never,
                        expiry,
                        staff.LastChangedDate.AddMinutes(1),
                        this._rulesetManager.GetCurrentCaseSensitivity(),
                        this._rulesetManager.GetCurrentRulsetType(),
                        PasswordStorageStyle.PwdField,
                        ForceChangeReason.None,
                        false);
                    var upgradeResult = this.Change(createContext, PasswordRuleApplicableWhen.Never);
                    if (upgradeResult.Succeeded)
                    {
                        result = upgradeResult.PasswordData;
                    }
                    else
                    {
                        // A rejected or failed rehash is raised as a plain exception, and the
                        // result's validation details or inner exception are not passed on.
                        throw new Exception("failed to upgrade password");
                    }
                }
                else
                {
                    result = staff.PasswordHistory.CurrentPassword;
                }
            }

            return result;
        }

        public PasswordChangeResult Change(CreatePasswordContext createContext)
        {
            return this.Change(createContext, PasswordRuleApplicableWhen.ChangeValidation);
        }

        public PasswordChangeResult Change(CreatePasswordContext createContext, PasswordRuleApplicableWhen applicableWhen)
        {
            var changeResult = new PasswordChangeResult();
           
            using (var context = this.GetContext())
            {
                try
                {
                    var validationContext = new PasswordRulesContext(createContext, applicableWhen);
                    var validationResult = this._validator.Validate(validationContext);
                    // A failed validation returns before any staff lookup or write, so nothing is
                    // stored.
                    if (!validationResult.PassOrRequestChange)
                    {
                        changeResult.FailValidation(validationResult);
                        return changeResult;
                    }

                    // The steps after validation run in order: build the data, load the staff, add
                    // it to the history, persist, then notify. Any exception among them is caught
                    // below and reported through Fail, including the null reference raised when
                    // the lookup finds no staff.
                    var passwordData = this._passwordDataBuilder.CreateNewPasswordData(createContext);

                    var staff = context.GetStaffByUserId(createContext.UserId);
                    this.AddNewPasswordToHistory(staff, passwordData);
                    this.SaveXmlData(staff, staff.PasswordHistory, createContext.LastChangedDate, createContext.UpdateLastChangedBy);
                    // Raised only after the update request has been handled.
                    context.NotifyStaffXmlDataChange();
                    changeResult.Succeed(passwordData);
                }
                catch (Exception e)
                {
                    changeResult.Fail(e);
                }
            }

            return changeResult;
        }

        private void SaveXmlData(IStaffEntity staff, PasswordHistory passwordHistory, DateTime changedDate, bool updateLastChangedBy = false)
        {
            StaffItemData itemData;
            // Unreadable item data is traced and replaced by an empty StaffItemData, so the save
            // still goes ahead, carrying just the password history.
            try
            {
                itemData = staff.ItemData;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                itemData = new StaffItemData();
            }

            //order the passwordHistory descending on the set of new data
            passwordHistory.Data.OrderPasswordsDescendingByCreateDate();

            itemData.PasswordHistoryData = passwordHistory.Data;
            // The whole item data object is serialized to XML and sent as the staff's ItemData,
            // together with the change date and the last-changed-by flag.
            var xml = this._serializer.Serialize(itemData);

            var command = new UpdateStaffXmlDataRequest
                              {
                                  StaffGuid = staff.StaffGuid,
                                  ItemData = xml,
                                  ChangeDate = changedDate,
                                  UpdateLastChangedBy = updateLastChangedBy
                              };

            using (var context = this.GetContext())
            {
                // The update goes through the request sink of a separately obtained context.
                context.DataContext.RequestSink.Handle(command);
            }
        }

        private void AddNewPasswordToHistory(IStaffEntity staff, PasswordData passwordData)
        {
            // The new entry is added before pruning. With a maximum length of 5 and 5 entries
            // stored, the list briefly holds 6 and PruneTo trims it back; PruneTo decides which
            // entry is dropped.
            staff.PasswordHistory.Add(passwordData);
            staff.PasswordHistory.PruneTo(this._rulesetManager.GetPasswordHistoryMaxLength());
        }

        public virtual IContext GetContext()
        {
            return Context.Instance;
        }
    }
}
