/*
 * Exposes the accounts of a trial balance to API callers. It reads accounts and their balances,
 * and submits bulk account inserts, balance updates and fund reassignments. Every public method
 * runs its work through the injected invoker and opens a trial balance context and an engagement
 * context that are disposed when the call ends. Read methods check that the trial balance exists
 * and that the calling staff member is assigned before returning data. Write methods run a
 * Validate overload, may sanitize the input rows, find the trial balance's workpaper guid, build a
 * data-layer request and pass it to the request sink, throwing if it did not execute.
 */
using Galdalin.CommonLibrary.Infrastructure.Exceptions;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.TrialBalance.Api.Interfaces;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests.Accounts;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Accounts Api implementation
    /// </summary>

    public class AccountApi : IAccountApi
    {
        /// <summary>
        /// Wraps every public operation; each method passes the caller's api context, a delegate
        /// holding the work and the flag true.
        /// </summary>
        private readonly IApiInvoker _apiInvoker;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="apiInvoker"></param>
        public AccountApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        /// <summary>
        /// Returns a list of accounts
        /// </summary>
        public List<AccountDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
        {
            // Returns one DTO per account, in the order the trial balance lists them; a trial
            // balance with no accounts yields an empty list.
            return _apiInvoker.Invoke(apiContext, () =>
            {
                // Both contexts come from their Instance properties and are disposed by the nested
                // using blocks, the engagement context first because it is the inner one.
                using (var context = BL.Context.Instance)
                {
                    using (IContext engEntityContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity trialBalance = context.GetTrialBalance(tbGuid);
                        // A null DataModel means the guid matched no stored trial balance; testing
                        // it before the rights check makes a missing trial balance surface as out
                        // of range rather than as unauthorized.
                        if (trialBalance.DataModel == null)
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");

                        // Access is decided per call from the loaded trial balance, the caller's
                        // api context and the engagement context; an unassigned staff member gets
                        // no data.
                        var userRights = new UserAccessRightsForApis(trialBalance, apiContext, engEntityContext);
                        if (userRights.IsStaffAssigned == false)
                            throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);

                        // Translate throws ArgumentNullException if the account collection
                        // contains a null entry, so the whole call fails rather than skipping it.
                        return trialBalance.Accounts.Select(Translate).ToList();
                    }
                }
            }, true);
        }

        /// <summary>
        /// Returns the account requested
        /// </summary>
        public AccountDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int accountIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = BL.Context.Instance)
                {
                    using (IContext engEntityContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity trialBalance = context.GetTrialBalance(tbGuid);
                        if (trialBalance.DataModel == null)
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");

                        var userRights = new UserAccessRightsForApis(trialBalance, apiContext, engEntityContext);
                        if (userRights.IsStaffAssigned == false)
                            throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);

                        // Linear search on the integer id; if two accounts shared an id, the first
                        // one listed would be returned.
                        IAccountEntity accountEntity =
                            trialBalance.Accounts.FirstOrDefault(a => a.AccountIntId == accountIntId);

                        // The parameter name reported is "accountEntity", not the accountIntId
                        // argument the caller supplied.
                        if (accountEntity == null)
                            throw new ArgumentException("The requested account does not exist", "accountEntity");

                        return Translate(accountEntity);
                    }
                }
            }, true);
        }

        /// <summary>
        /// Returns a dictionary of account balances by account
        /// </summary>
        public Dictionary<AccountDto, decimal?> GetAllBalances(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = BL.Context.Instance)
                {
                    using (IContext engEntityContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity trialBalance = context.GetTrialBalance(tbGuid);
                        if (trialBalance.DataModel == null)
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");

                        var userRights = new UserAccessRightsForApis(trialBalance, apiContext, engEntityContext);
                        if (userRights.IsStaffAssigned == false)
                            throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);

                        // The column is resolved by GetPeriodBalanceType, which opens its own
                        // context and loads the trial balance again by guid, then matches on the
                        // id from the DTO.
                        IColumnEntity columnEntity = GetPeriodBalanceType(tbGuid, periodBalanceType.Id);

                        if (columnEntity == null)
                            throw new ArgumentException("The requested Column does not exist", "columnEntity");

                        // Each translated account becomes a key whose value is that account's
                        // balance in the chosen column; Balance may be null, which the decimal?
                        // value type carries through.
                        return trialBalance.Accounts.ToDictionary(Translate,
                            a => trialBalance.AccountBalances[columnEntity][a].Balance);
                    }
                }
            }, true);
        }

        /// <summary>
        /// Returns a decimal? representing the account balance
        /// </summary>
        public decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType,
            AccountDto account)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = BL.Context.Instance)
                {
                    using (IContext engEntityContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity trialBalance = context.GetTrialBalance(tbGuid);
                        if (trialBalance.DataModel == null)
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");

                        var userRights = new UserAccessRightsForApis(trialBalance, apiContext, engEntityContext);
                        if (userRights.IsStaffAssigned == false)
                            throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);

                        // Only AccountIntId is read from the account DTO; its other fields play no
                        // part in the lookup. Both lookups use their own contexts like
                        // GetPeriodBalanceType.
                        IAccountEntity accountEntity = GetAccountEntity(tbGuid, account.AccountIntId);
                        IColumnEntity columnEntity = GetPeriodBalanceType(tbGuid, periodBalanceType.Id);

                        // The column is checked before the account, so when both are missing the
                        // caller sees the column error.
                        if (columnEntity == null)
                            throw new ArgumentException("The requested Column does not exist", "columnEntity");

                        if (accountEntity == null)
                            throw new ArgumentException("The requested Account does not exist", "accountEntity");

                        // The balance is read from the trial balance loaded at the top of this
                        // method, indexed first by column and then by account.
                        return trialBalance.AccountBalances[columnEntity][accountEntity].Balance;
                    }
                }
            }, true);
        }

        /// <summary>
        /// Inserts the list of accounts for a TB
        /// </summary>
        public void Update(IApiContext apiContext, TbUpdateRequestDto request)
        {
            // Bulk account insert: load, validate, fetch staff, sanitize rows, find workpaper,
            // build the insert request, hand it to the sink. Validate must run first because it
            // rejects the call before any data request is built and may set UseFundMask.
            _apiInvoker.Invoke(apiContext, () =>
            {
                using (var entityContext = BL.Context.Instance)
                {
                    using (IContext engEntityContext = Engagement.BL.Context.Instance)
                    {
                        var trialBalance = entityContext.GetTrialBalance(request.TrialBalanceGuid);

                        // For this request type Validate also turns a null UseFundMask into false
                        // on the request object itself.
                        Validate(apiContext, entityContext, engEntityContext, request, trialBalance);

                        // The staff record is used only to build the lock owner name carried by
                        // the data request.
                        var staff = engEntityContext.GetStaff((Engagement.Infrastructure.Guids.StaffGuid)apiContext.StaffGuid);

                        // Remove unwanted accounts from the data list
                        request.DataList = SanitizeInputList(request.DataList);

                        // Looks up the workpaper in the request's binder that belongs to this
                        // trial balance and carries its guid into the data request.
                        var wpGuid = (Guid)getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid,
                            request.BinderGuid, request.TrialBalanceGuid)?.WorkpaperGuid;
                        AccountBulkInsertRequest dataRequest = CreateDataRequest(request, trialBalance,
                            wpGuid, staff, apiContext.MachineName, request.DataList);

                        // Only NotExecuted is treated as failure; any other result from the sink
                        // counts as success and the method returns normally.
                        if (entityContext.RequestSink.Handle<AccountBulkInsertRequest>(dataRequest)
                            == Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult.NotExecuted)
                        {
                            throw new Exception(Properties.Resource.TB_UPDATE_REQUEST_FAILED);
                        }
                    }
                }
            }, true);
        }

        /// <summary>
        /// Updates the account balances of a TB
        /// </summary>
        public void Update(IApiContext apiContext, TbBalanceUpdateRequestDto request)
        {
            // Balance update follows the same sequence as the bulk insert; the CreateDataRequest
            // overload chosen by the DTO type builds a BalanceBulkUpdateRequest instead.
            _apiInvoker.Invoke(apiContext, () =>
            {
                using (var entityContext = BL.Context.Instance)
                {
                    using (IContext engEntityContext = Engagement.BL.Context.Instance)
                    {
                        var trialBalance = entityContext.GetTrialBalance(request.TrialBalanceGuid);

                        Validate(apiContext, entityContext, engEntityContext, request, trialBalance);

                        var staff = engEntityContext.GetStaff((Engagement.Infrastructure.Guids.StaffGuid)apiContext.StaffGuid);

                        // Remove unwanted accounts from the data list
                        request.DataList = SanitizeInputList(request.DataList);

                        // The same workpaper lookup is repeated here after Validate has already
                        // performed it once.
                        var wpGuid = (Guid)getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid,
                            request.BinderGuid, request.TrialBalanceGuid)?.WorkpaperGuid;
                        var dataRequest = CreateDataRequest(request, trialBalance, wpGuid, staff, apiContext.MachineName,
                            request.DataList);

                        // The generic type of Handle is inferred from the BalanceBulkUpdateRequest
                        // built above.
                        if (entityContext.RequestSink.Handle(dataRequest) ==
                            Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult.NotExecuted)
                        {
                            throw new Exception(Properties.Resource.TB_UPDATE_REQUEST_FAILED);
                        }
                    }
                }
            }, true);
        }

        /// <summary>
        /// Updates an account to a new main fund
        /// </summary>
        public void Update(IApiContext apiContext, AccountUpdateFundRequestDto request)
        {
            // Fund reassignment touches a single account named by its character number, so no
            // input list is sanitized; Validate instead checks that the account exists and that
            // the trial balance is a fund trial balance.
            _apiInvoker.Invoke(apiContext, () =>
            {
                using (var entityContext = BL.Context.Instance)
                {
                    using (IContext engEntityContext = Engagement.BL.Context.Instance)
                    {
                        var trialBalance = entityContext.GetTrialBalance(request.TrialBalanceGuid);
                        Validate(apiContext, entityContext, engEntityContext, request, trialBalance);
                        var staff = engEntityContext.GetStaff((Engagement.Infrastructure.Guids.StaffGuid)apiContext.StaffGuid);

                        var wpGuid = (Guid)getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid,
                            request.BinderGuid, request.TrialBalanceGuid)?.WorkpaperGuid;
                        AccountUpdateFundRequest dataRequest = CreateDataRequest(request, trialBalance,
                            wpGuid, staff, apiContext.MachineName);

                        if (entityContext.RequestSink.Handle<AccountUpdateFundRequest>(dataRequest)
                            == Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult.NotExecuted)
                        {
                            throw new Exception(Properties.Resource.TB_UPDATE_REQUEST_FAILED);
                        }
                    }
                }
            }, true);
        }
        
        /// <summary>
        /// Opens its own context and reloads the trial balance; returns null when no account has
        /// the given id so that the caller chooses the error to raise.
        /// </summary>
        private IAccountEntity GetAccountEntity(TrialBalanceGuid tbGuid, int accountIntId)
        {
            using (var context = BL.Context.Instance)
            {
                ITrialBalanceEntity trialBalance = context.GetTrialBalance(tbGuid);
                if(trialBalance.DataModel == null)
                    throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");

                return trialBalance.Accounts.FirstOrDefault(a => a.AccountIntId == accountIntId);
            }
        }

        /// <summary>
        /// Same pattern as GetAccountEntity, matching a column whose Id equals the short id taken
        /// from the period balance type DTO; returns null when none matches.
        /// </summary>
        private IColumnEntity GetPeriodBalanceType(TrialBalanceGuid tbGuid, short columnId)
        {
            using (var context = BL.Context.Instance)
            {
                ITrialBalanceEntity trialBalance = context.GetTrialBalance(tbGuid);
                if (trialBalance.DataModel == null)
                    throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");

                return trialBalance.Columns.FirstOrDefault(cl => cl.Id == columnId);
            }
        }

        /// <summary>
        /// Translates an account entity into a transfer object
        /// </summary>
        protected virtual AccountDto Translate(IAccountEntity accountEntity)
        {
            // Guards every translation, including those done inside Select and ToDictionary, so a
            // null entity surfaces as ArgumentNullException.
            if (accountEntity == null)
                throw new ArgumentNullException("accountEntity", "Account does not exist");

            // Copies fields one to one, with CurrentSymbol feeding CurrencySymbol; FundIntId falls
            // back to -1 when the account has no fund, so an account whose Fund is null is sent as
            // fund -1.
            return new AccountDto
            {
                AccountIntId = accountEntity.AccountIntId,
                AccountCharNo = accountEntity.AccountCharNo,
                AllowDeleteFlg = accountEntity.AllowDeleteFlg,
                CurrencySymbol = accountEntity.CurrentSymbol,
                Description = accountEntity.Description,
                FlipDisplayFlg = accountEntity.FlipDisplayFlg,
                FundIntId = accountEntity.Fund?.FundIntId ?? -1,
                IsRoundingAccount = accountEntity.IsRoundingAccount,
                SignFlg = accountEntity.SignFlg,
                InactiveFlg = accountEntity.InactiveFlg,
                IsRetainedEarningAccountFlg = accountEntity.IsRetainedEarningAccountFlg
            };
        }

        /// <summary>
        /// Builds the fund reassignment request from the DTO, the stored integer id of the trial
        /// balance and the resolved workpaper guid; the lock owner name joins first and last name
        /// with one space, so first "Ann" and last "Lee" give "Ann Lee".
        /// </summary>
        private static AccountUpdateFundRequest CreateDataRequest(AccountUpdateFundRequestDto request,
            ITrialBalanceEntity trialBalance, Guid wpGuid, IStaffEntity staff, string machineName)
        {
            var dataRequest = new AccountUpdateFundRequest
            {
                TrialBalanceGuid = request.TrialBalanceGuid,
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                WorkpaperGuid = new Infrastructure.WorkpaperGuid(wpGuid),
                BinderGuid = request.BinderGuid,
                FileRoomGuid = request.FileRoomGuid,
                AccountCharNumber = request.AccountCharNumber,
                FundIndex = request.FundIndex,
                TargetMachineName = machineName,
                LockOwnerName = staff.FirstName + " " + staff.LastName
            };
            return dataRequest;
        }

        private static AccountBulkInsertRequest CreateDataRequest(TbUpdateRequestDto request,
            ITrialBalanceEntity trialBalance, Guid wpGuid, IStaffEntity staff, string machineName, List<UpdateInputModel> dataList)
        {
            // BalanceColumnId is CurrentAmount for a CurrentYear trial balance and PriorYearAmount
            // for any other type. UseFundMask maps null to false. Each sanitized row becomes an
            // AccountData holding its account, description and balance, with every flag field,
            // CurrencySymbol included, set to "F" and no fund.
            var dataRequest = new AccountBulkInsertRequest
            {
                TrialBalanceGuid = request.TrialBalanceGuid,
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                WorkpaperGuid = new Infrastructure.WorkpaperGuid(wpGuid),
                BinderGuid = request.BinderGuid,
                FileRoomGuid = request.FileRoomGuid,
                BalanceColumnId = (trialBalance.TrialBalanceType ==
                                   Infrastructure.Enums.TrialBalanceType.CurrentYear)
                    ? ColumnId.CurrentAmount
                    : ColumnId.PriorYearAmount,
                GroupingListId = request.GroupingListId,
                GroupingListName = request.GroupingListName,
                Append = request.Append,
                LockOwnerName = staff.FirstName + " " + staff.LastName,
                TargetMachineName = machineName,
                UseFundMask = (request.UseFundMask != null) && (bool)(request.UseFundMask),
                Models = dataList.Select(a =>
                    new AccountData
                    {
                        TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                        AccountCharNo = a.Account,
                        Description = a.Description,
                        Balance = a.Balance,
                        IsRoundingAccount = "F",
                        AllowDeleteFlg = "F",
                        CurrencySymbol = "F",
                        SignFlg = "F",
                        FlipDisplayFlg = "F",
                        InactiveFlg = "F",
                        IsRetainedEarningAccountFlg = "F",
                        FundIntId = null
                    }).ToList()
            };
            return dataRequest;
        }

        private static BalanceBulkUpdateRequest CreateDataRequest(TbBalanceUpdateRequestDto request,
            ITrialBalanceEntity trialBalance, Guid wpGuid, IStaffEntity staff, string machineName, List<UpdateInputModel> dataList)
        {
            // The column id comes straight from the request and is written both on the batch and
            // on every row it contains.
            short colId = request.BalanceTypePeriodMappingIntId;

            // Each row names its account only by character number, with AccountId left at 0, and
            // carries the same trial balance guid and column id.
            var dataRequest = new BalanceBulkUpdateRequest
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                ColumnId = colId,
                Requests = dataList.Select(a => new BalanceUpdateRequest
                {
                    TrialBalanceGuid = request.TrialBalanceGuid,
                    AccountId = 0,
                    AccountCharId = a.Account,
                    ColumnId = colId,
                    Balance = a.Balance
                }).ToList(),
                FileRoomGuid = request.FileRoomGuid,
                BinderGuid = request.BinderGuid,
                WorkpaperGuid = new Infrastructure.WorkpaperGuid(wpGuid)
            };
            return dataRequest;
        }

        /// <summary>
        /// Checks run in this order: binder not finalized, trial balance exists, trial balance is a
        /// fund trial balance, account number exists, staff assigned, checkout state; the first
        /// failing check decides the exception.
        /// </summary>
        private void Validate(IApiContext apiContext, BL.IContext entityContext, IContext engEntityContext,
            AccountUpdateFundRequestDto request, ITrialBalanceEntity trialBalance)
        {
            // The binder is fetched and its finalized flag tested before the trial balance's
            // existence, so a finalized binder is reported even when the trial balance is missing.
            IBinderEntity binder = engEntityContext.GetBinder((Engagement.Infrastructure.Guids.FileRoomGuid)request.FileRoomGuid.Guid,
                (Engagement.Infrastructure.Guids.BinderGuid)request.BinderGuid.Guid);
            if (binder.Finalized)
                throw new UnauthorizedAccessException(Properties.Resource.TB_CANNOT_MODIFY_FINALIZED_BINDERS);
            
            if (trialBalance.DataModel == null)
                throw new ArgumentOutOfRangeException("TrialBalanceGuid", Properties.Resource.TB_TRIALBALANCE_DOES_NOT_EXIST);

            if (trialBalance.IsFund == false)
                throw new UnauthorizedAccessException(Properties.Resource.TB_MUST_BE_FUND_TRIALBALANCE);

            // The account must match exactly; CompareTo returning 0 is the match test, and
            // FirstOrDefault returning null means no account has that number.
            if (trialBalance.Accounts.FirstOrDefault(a =>
                a.AccountCharNo.CompareTo(request.AccountCharNumber) == 0) == null)
                throw new ArgumentOutOfRangeException("AccountCharNumber",
                    Properties.Resource.TB_ACCOUNT_NUMBER_MUST_EXIST);

            var userRights = new UserAccessRightsForApis(trialBalance, apiContext, engEntityContext);
            if (userRights.IsStaffAssigned == false)
                throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);

            // Central callers need the workpaper to be checked out by no one; other callers need
            // it to be checked out by the file room named in the request.
            if (apiContext.IsCentral)
            {
                if (getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid, request.BinderGuid, request.TrialBalanceGuid)?.CheckedOutBy != null)
                    throw new UnauthorizedAccessException(
                        Properties.Resource.TB_MUST_NOT_HAVE_CURRENT_EDITOR);
            }
            else
            {
                // If no workpaper is found, the null-conditional chain gives null, which never
                // equals the request's guid, so a non-central caller is rejected; a central caller
                // with no workpaper passes the check above.
                if (getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid, request.BinderGuid, request.TrialBalanceGuid)?.CheckedOutByFileRoom.FileRoomGuid.Guid !=
                    request.FileRoomGuid.Guid)
                    throw new UnauthorizedAccessException(
                        Properties.Resource.TB_MUST_BE_CURRENT_EDITOR);
            }
        }

        /// <summary>
        /// Same checks as the fund overload except that consolidated trial balances are rejected
        /// instead of requiring a fund trial balance, and no account number is checked; UseFundMask
        /// is then normalized and tested.
        /// </summary>
        private void Validate(IApiContext apiContext, BL.IContext entityContext, IContext engEntityContext,
            TbUpdateRequestDto request, ITrialBalanceEntity trialBalance)
        {
            IBinderEntity binder = engEntityContext.GetBinder((Engagement.Infrastructure.Guids.FileRoomGuid)request.FileRoomGuid.Guid,
                (Engagement.Infrastructure.Guids.BinderGuid)request.BinderGuid.Guid);
            if (binder.Finalized)
                throw new UnauthorizedAccessException(Properties.Resource.TB_CANNOT_MODIFY_FINALIZED_BINDERS);

            if (trialBalance.DataModel == null)
                throw new ArgumentOutOfRangeException("TrialBalanceGuid", Properties.Resource.TB_TRIALBALANCE_DOES_NOT_EXIST);
            
            if (trialBalance.IsConsolidated)
                throw new UnauthorizedAccessException(Properties.Resource.TB_CONSOLIDATED_NOT_ELIGIBLE);

            var userRights = new UserAccessRightsForApis(trialBalance, apiContext, engEntityContext);
            if (userRights.IsStaffAssigned == false)
                throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);

            if (apiContext.IsCentral)
            {
                if (getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid, request.BinderGuid, request.TrialBalanceGuid)?.CheckedOutBy != null)
                    throw new UnauthorizedAccessException(
                        Properties.Resource.TB_MUST_NOT_HAVE_CURRENT_EDITOR);
            }
            else
            {
                if (getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid, request.BinderGuid, request.TrialBalanceGuid)?.CheckedOutByFileRoom.FileRoomGuid.Guid !=
                    request.FileRoomGuid.Guid)
                    throw new UnauthorizedAccessException(
                        Properties.Resource.TB_MUST_BE_CURRENT_EDITOR);
            }

            // Normalizes the request in place so later code sees true or false; for example null
            // becomes false and the next check passes.
            if (request.UseFundMask == null)
                request.UseFundMask = false;

            // A fund mask is allowed only on fund trial balances: UseFundMask true on a non-fund
            // trial balance raises ArgumentException naming UseFundMask.
            if (request.UseFundMask == true && trialBalance.IsFund == false)
                throw new ArgumentException(Properties.Resource.TB_MUST_BE_FUND_TRIALBALANCE, "UseFundMask");
        }

        /// <summary>
        /// Identical to the bulk insert validation without the fund mask steps; balance updates
        /// carry no UseFundMask.
        /// </summary>
        private void Validate(IApiContext apiContext, BL.IContext entityContext, IContext engEntityContext,
            TbBalanceUpdateRequestDto request, ITrialBalanceEntity trialBalance)
        {
            IBinderEntity binder = engEntityContext.GetBinder((Engagement.Infrastructure.Guids.FileRoomGuid)request.FileRoomGuid.Guid,
                (Engagement.Infrastructure.Guids.BinderGuid)request.BinderGuid.Guid);
            if (binder.Finalized)
                throw new UnauthorizedAccessException(Properties.Resource.TB_CANNOT_MODIFY_FINALIZED_BINDERS);

            if (trialBalance.DataModel == null)
                throw new ArgumentOutOfRangeException("TrialBalanceGuid", Properties.Resource.TB_TRIALBALANCE_DOES_NOT_EXIST);
            
            if (trialBalance.IsConsolidated)
                throw new UnauthorizedAccessException(Properties.Resource.TB_CONSOLIDATED_NOT_ELIGIBLE);

            var userRights = new UserAccessRightsForApis(trialBalance, apiContext, engEntityContext);
            if (userRights.IsStaffAssigned == false)
                throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);

            if (apiContext.IsCentral)
            {
                if (getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid, request.BinderGuid, request.TrialBalanceGuid)?.CheckedOutBy != null)
                    throw new UnauthorizedAccessException(
                        Properties.Resource.TB_MUST_NOT_HAVE_CURRENT_EDITOR);
            }
            else
            {
                if (getTbWorkpaperEntity(engEntityContext, request.FileRoomGuid, request.BinderGuid, request.TrialBalanceGuid)?.CheckedOutByFileRoom.FileRoomGuid.Guid !=
                    request.FileRoomGuid.Guid)
                    throw new UnauthorizedAccessException(
                        Properties.Resource.TB_MUST_BE_CURRENT_EDITOR);
            }
        }

        /// <summary>
        /// Returns null when the binder cannot be found or has no workpapers; otherwise returns the
        /// first workpaper linked to this trial balance, or null if none is. It fetches the binder
        /// again on every call.
        /// </summary>
        private Engagement.BL.Entities.IWorkpaperEntity getTbWorkpaperEntity(IContext engEntityContext, FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid, TrialBalanceGuid tbGuid)
        {
            var binderEntity = engEntityContext.GetBinder((Engagement.Infrastructure.Guids.FileRoomGuid)fileRoomGuid.Guid,
                (Engagement.Infrastructure.Guids.BinderGuid)binderGuid.Guid);
            if (binderEntity == null || !binderEntity.Workpapers.Any())
                return null;

            // Workpapers with no trial balance are removed first so the guid comparison below
            // never reads Guid from a null TrialBalanceId.
            List<IWorkpaperEntity> tbWorkpapers = new List<IWorkpaperEntity>(binderEntity.Workpapers.FindAll(w => w.TrialBalanceId != null));
            return tbWorkpapers.Find(w => w.TrialBalanceId.Guid == tbGuid.Guid);
        }

        /// <summary>
        /// Filters out accounts which we are not allowed to import
        /// </summary>
        /// <param name="dataList"></param>
        /// <returns></returns>
        private List<UpdateInputModel> SanitizeInputList(List<UpdateInputModel> dataList)
        {
            // Rows that fail a rule are dropped without error and the kept rows stay in their
            // input order, so a request whose rows all fail still goes to the sink with an empty
            // list.
            List<UpdateInputModel> cleanList = new List<UpdateInputModel>();

            // Characters that disqualify an account number; the smaller set below applies to
            // descriptions.
            List<char> illegalChars1 = new List<char>("|:\",'()*?");
            List<char> illegalChars2 = new List<char>("*?");

            foreach (var dm in dataList)
            {
                // Both an account number and a description are required; a row lacking either is
                // skipped.
                if (string.IsNullOrEmpty(dm.Account))
                {
                    continue;
                }
                if (string.IsNullOrEmpty(dm.Description))
                {
                    continue;
                }
                // Length limits: an account of 65 characters or a description of 256 characters
                // drops the row, while exactly 64 and 255 are kept.
                if (dm.Account.Length > 64)
                {
                    continue;
                }
                if (dm.Description.Length > 255)
                {
                    continue;
                }
                var tmp = dm;
                // An account such as "1000*" is dropped here; "1000-1" passes because the hyphen
                // is not in the set.
                if (illegalChars1.Any(ic => tmp.Account.Contains(ic)))
                {
                    continue;
                }
                var tmp2 = dm;
                // A description such as "Cash?" is dropped, while one containing a comma or
                // parentheses passes, since only the account check rejects those.
                if (illegalChars2.Any(ic => tmp2.Description.Contains(ic)))
                {
                    continue;
                }
                // The original row object is kept, not a copy.
                cleanList.Add(dm);
            }

            return cleanList;
        }
    }
}
