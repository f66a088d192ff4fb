/*
 * Converts between the write-up journal screen's view models and the business layer's entities and
 * request objects. The add and update request builders check their inputs and throw before
 * building anything. They fold an entry's separate Debit and Credit fields into one signed Amount
 * through GetEntryAmount. The journal-entry ToViewModel overload does the reverse, splitting a
 * signed Amount back into Debit and Credit. The other ToViewModel overloads copy entity fields and
 * build "prefix - name" display strings. The class holds no state, so its methods can be called in
 * any order.
 */
using System;
using System.Linq;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public class WriteUpJournalTranslator : ITranslateWriteUpJournalModels
    {
        /// <summary>
        /// Builds an add request. The guards run in order (trial balance, journal type, entry,
        /// account id) and the first one that fails throws. A missing object or id on the trial
        /// balance or journal type is reported as ArgumentOutOfRangeException rather than
        /// ArgumentNullException. binderGuid is copied without a check.
        /// </summary>
        public WriteupJournalEntryAddRequest WriteupJournalEntryAddRequest(BinderGuid binderGuid, TrialBalanceViewModel trialBalance,
            WriteupJournalTypeViewModel journalType, WriteupJournalEntryViewModel entry)
        {
            if (trialBalance == null || null == trialBalance.TrialBalanceGuid)
            {
                throw new ArgumentOutOfRangeException("trialBalance");
            }
            if (journalType == null || journalType.Id == null)
            {
                throw new ArgumentOutOfRangeException("journalType");
            }
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }
            if (entry.AccountId == null)
            {
                throw new Exception("account id is not set");
            }
            // The signed amount: an entry with Debit 0 and Credit 50 yields -50.
            decimal entryAmount = GetEntryAmount(entry);
            var retval = new WriteupJournalEntryAddRequest
            {
                BinderGuid = binderGuid,
                TrialBalanceGuid = trialBalance.TrialBalanceGuid,
                AccountId = entry.AccountId.Value,
                Amount = entryAmount,
                ReferenceNumber = entry.ReferenceNumber,
                TransactionDate = entry.EntryDate,
                TransactionDescription = entry.TransactionDescription,
                WriteupJournalTypeId = journalType.Id.Value,
            };

            return retval;
        }

        /// <summary>
        /// Builds the request that saves a journal type's options. A null argument throws
        /// ArgumentNullException. An argument that is present but incomplete (no journal type Id,
        /// no SpecificDate) throws ArgumentOutOfRangeException.
        /// </summary>
        public WriteupJournalOptionsSaveRequest WriteupJournalOptionsSaveRequest(BinderGuid binderGuid,
            TrialBalanceViewModel trialBalance, WriteupJournalTypeViewModel journalType,
            WriteupJournalTypeOptionsViewModel vm)
        {
            if (null == binderGuid)
            {
                throw new ArgumentNullException("binderGuid");
            }
            if (trialBalance == null)
            {
                throw new ArgumentNullException("trialBalance");
            }
            if (journalType == null)
            {
                throw new ArgumentNullException("journalType");
            }
            if (journalType.Id == null)
            {
                throw new ArgumentOutOfRangeException("journalType");
            }
            if (null == vm)
            {
                throw new ArgumentNullException("vm");
            }
            // SpecificDate is required whatever DateSetting holds, because its Value is always
            // copied into the request.
            if (null == vm.SpecificDate)
            {
                throw new ArgumentOutOfRangeException("vm");
            }
            var retval = new WriteupJournalOptionsSaveRequest
            {
                BinderGuid = binderGuid,
                TrialBalanceGuid = trialBalance.TrialBalanceGuid,
                JournalTypeId = journalType.Id.Value,
                AccountSetting = vm.AccountSetting,
                DateSetting = vm.DateSetting,
                ReferenceSetting = vm.ReferenceNumberSetting,
                SpecificDate = vm.SpecificDate.Value
            };

            return retval;
        }

        /// <summary>
        /// Builds an update request with the same guards as the add request, plus a required
        /// EntryGuid whose Value becomes the request's EntryGuid.
        /// </summary>
        public WriteupJournalEntryUpdateRequest WriteupJournalEntryUpdateRequest(BinderGuid binderGuid,
            TrialBalanceViewModel trialBalance, WriteupJournalTypeViewModel journalType, WriteupJournalEntryViewModel entry)
        {
            if (trialBalance == null || null == trialBalance.TrialBalanceGuid)
            {
                throw new ArgumentOutOfRangeException("trialBalance");
            }
            if (journalType == null || journalType.Id == null)
            {
                throw new ArgumentOutOfRangeException("journalType");
            }
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }
            if (entry.AccountId == null)
            {
                throw new Exception("account id is not set");
            }
            if (entry.EntryGuid == null)
            {
                throw new Exception("Entry id is null");
            }

            decimal entryAmount = GetEntryAmount(entry);

            var retval = new WriteupJournalEntryUpdateRequest
            {
                BinderGuid = binderGuid,
                TrialBalanceGuid = trialBalance.TrialBalanceGuid,
                AccountId = entry.AccountId,
                Amount = entryAmount,
                EntryGuid = entry.EntryGuid.Value,
                JournalTypeId = journalType.Id.Value,
                ReferenceNumber = entry.ReferenceNumber,
                TransactionDate = entry.EntryDate,
                TransactionDecription = entry.TransactionDescription
            };

            return retval;
        }

        /// <summary>
        /// Maps a journal type entity to its view model. A null entity throws.
        /// </summary>
        public WriteupJournalTypeViewModel ToViewModel(BL.Entities.IWriteUpJournalTypeEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // With an Abbreviation of "A1" and a Name of "Main", this gives "A1 - Main". A blank
            // or whitespace abbreviation gives just "Main".
            string displayName = 
                string.IsNullOrWhiteSpace(entity.Abbreviation)
                    ? entity.Name
                    : entity.Abbreviation + " - " + entity.Name;
            var retval = new WriteupJournalTypeViewModel
            {
                Id = (int)entity.Id,
                Name = entity.Name,
                Abbreviation = entity.Abbreviation,
                DisplayName = displayName
            };

            return retval;
        }

        /// <summary>
        /// Maps an account entity to its view model. A null entity throws.
        /// </summary>
        public AccountViewModel ToViewModel(BL.Entities.IAccountEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The number and description are always joined with no blank check, so an account
            // "1000" with description "Cash" shows as "1000 - Cash".
            string displayName = entity.AccountCharNo + " - " + entity.Description;
            var retval = new AccountViewModel
            {
                Id = entity.AccountIntId,
                AccountNumber = entity.AccountCharNo,
                Description = entity.Description,
                DisplayName = displayName
            };

            return retval;
        }

        /// <summary>
        /// Maps stored option settings to the options view model. Unlike the other overloads, a
        /// null entity does not throw and produces a set of default options instead.
        /// </summary>
        public WriteupJournalTypeOptionsViewModel ToViewModel(BL.Entities.IWriteUpJournalSettingEntity entity)
        {
            var retval = new WriteupJournalTypeOptionsViewModel();
            if (entity == null)
            {
                // Defaults for a journal type with no saved settings. The date setting is
                // Specific, the reference number is Locked and the account setting is Specific.
                // WriteUpJournalTypeId is left at its default value.
                retval.DateSetting = BL.Enums.WriteupOptionsSettings.Date.Specific;
                // DateTime.Now.Date is the local current date with the time set to midnight.
                retval.SpecificDate = DateTime.Now.Date;
                retval.ReferenceNumberSetting = BL.Enums.WriteupOptionsSettings.Reference.Locked;
                retval.AccountSetting = BL.Enums.WriteupOptionsSettings.Account.Specific;
            }
            else
            {
                retval.WriteUpJournalTypeId = entity.WriteUpJournalTypeId;
                retval.DateSetting = entity.DateSetting;
                retval.SpecificDate = entity.SpecificDate;
                retval.AccountSetting = entity.AccountSetting;
                retval.ReferenceNumberSetting = entity.ReferenceSetting;
            }

            return retval;
        }

        /// <summary>
        /// Maps a workpaper entity to the trial balance view model. A null entity throws.
        /// </summary>
        public TrialBalanceViewModel ToViewModel(BL.Entities.IWorkpaperEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Same pattern as the journal type display name: the Index is used as a prefix only
            // when it is not blank.
            string displayName =
                string.IsNullOrWhiteSpace(entity.Index)
                    ? entity.Name
                    : entity.Index + " - " + entity.Name;
            var retval = new TrialBalanceViewModel
            {
                WorkpaperGuid = entity.WorkpaperGuid,
                TrialBalanceGuid = entity.TrialBalanceGuid,
                Index = entity.Index,
                Name = entity.Name,
                IsReadOnly = entity.IsReadOnly,
                DisplayName = displayName
            };

            return retval;
        }

        /// <summary>
        /// Maps a stored journal entry to its view model, turning the signed Amount into Debit and
        /// Credit columns.
        /// </summary>
        public WriteupJournalEntryViewModel ToViewModel(BL.Entities.IWriteUpJournalEntryEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // A negative amount becomes a positive Credit and a positive amount becomes a Debit,
            // so at most one of the two is nonzero. For example, -75 gives Credit 75 and Debit 0,
            // and 0 leaves both at zero. This is the reverse of GetEntryAmount.
            decimal credit = decimal.Zero, debit = decimal.Zero;
            if (entity.Amount < decimal.Zero)
            {
                credit = -entity.Amount;
            }

            if (entity.Amount > decimal.Zero)
            {
                debit = entity.Amount;
            }

            return new WriteupJournalEntryViewModel
            {
                EntryGuid = entity.JournalEntryGuid,
                AccountId = entity.Account.AccountIntId,
                Credit = credit,
                Debit = debit,
                EntryDate = entity.TransactionDate,
                ReferenceNumber = entity.JournalEntryCharNo,
                TransactionDescription = entity.Description,
                Id = entity.Id,
                Initialized = true
            };
        }

        /// <summary>
        /// Builds the general entry request model. Unlike the add and update requests, it keeps
        /// Debit and Credit as separate values and leaves AccountId nullable. Failed checks throw a
        /// plain Exception with a message.
        /// </summary>
        public WriteupJournalEntryRequestModel BuildEntryRequestModel(BinderGuid binderGuid,
            TrialBalanceViewModel trialBalanceViewModel, WriteupJournalTypeViewModel writeupJournalTypeViewModel,
            WriteupJournalEntryViewModel writeupJournalEntryViewModel)
        {
            if (trialBalanceViewModel is null)
            {
                throw new Exception("Trial balance not set");
            }

            if (writeupJournalEntryViewModel is null)
            {
                throw new Exception("Current journal entry not set");
            }

            // Only the journal type's Id is checked, and it must be set because its Value is
            // copied.
            if (writeupJournalTypeViewModel.Id is null)
            {
                throw new Exception("Current journal type is in a bad state");
            }

            var retval = new WriteupJournalEntryRequestModel
            {
                BinderGuid = binderGuid,
                TrialBalanceGuid = trialBalanceViewModel.TrialBalanceGuid,
                WriteupJournalTypeId = writeupJournalTypeViewModel.Id.Value,
                TransactionDate = writeupJournalEntryViewModel.EntryDate,
                ReferenceNumber = writeupJournalEntryViewModel.ReferenceNumber,
                AccountId = writeupJournalEntryViewModel.AccountId,
                Credit = writeupJournalEntryViewModel.Credit,
                Debit = writeupJournalEntryViewModel.Debit
            };

            return retval;
        }

        /// <summary>
        /// Collapses Debit and Credit into one signed amount. Credit is applied first as a
        /// negative, then a nonzero Debit overwrites it, so Debit wins when both are set. For
        /// example, Credit 30 with Debit 20 gives 20, Credit 30 alone gives -30, and both zero
        /// gives 0.
        /// </summary>
        private decimal GetEntryAmount(WriteupJournalEntryViewModel entry)
        {
            decimal retval = 0.0m;
            if (entry.Credit != decimal.Zero)
            {
                retval = -entry.Credit;
            }

            if (entry.Debit != decimal.Zero)
            {
                retval = entry.Debit;
            }
            return retval;
        }
    }
}
