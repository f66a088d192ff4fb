/*
 * Exposes read access to the groups of a trial balance's grouping lists, their mapped accounts and
 * their balances per column, plus one write that re-maps accounts to groups in bulk. Every public
 * method runs its body through the injected invoker, opens a trial balance context and a
 * FileRoomBL context, loads the trial balance by guid and checks that the caller's staff is
 * assigned. Reads turn entities into DTOs with Translate and TranslateAccount. Update runs
 * Validate first, then filters the rows, resolves the trial balance workpaper and hands one
 * BulkMapAccountGroupingRequest to the context's request sink.
 */
namespace Galdalin.TrialBalance.Api
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Api.Properties;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.BL.Requests;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Infrastructure;
    using FileRoomBL = Galdalin.Engagement.BL;

    /// <summary>
    /// Holds no state besides the invoker; each method opens and disposes its own contexts inside
    /// the delegate it passes to the invoker.
    /// </summary>
    internal class GroupingApi : IGroupingApi
    {
        /// <summary>
        /// Wraps every operation; the read methods pass true as its last argument and Update passes
        /// false.
        /// </summary>
        private readonly IApiInvoker _apiInvoker;

        public GroupingApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        /// <summary>
        /// Returns every group of one grouping list as DTOs, found by integer id. A missing trial
        /// balance gives ArgumentOutOfRangeException, an unassigned caller
        /// UnauthorizedAccessException, and a missing list or a null Groups collection
        /// ArgumentException. An empty Groups list yields an empty result.
        /// </summary>
        public List<GroupingDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId)
        {
            return _apiInvoker.Invoke<List<GroupingDto>>(apiContext, () =>
            {
                // Both contexts are disposed when the delegate returns or throws; the FileRoomBL
                // context serves only the staff assignment check here.
                using (IContext entityContext = Context.Instance)
                using (var fileRoomContext = FileRoomBL.Context.Instance)
                {
                    // Existence is judged by a null DataModel on the returned entity, not by a
                    // null entity.
                    ITrialBalanceEntity trialBalance = entityContext.GetTrialBalance(tbGuid);
                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }

                    // The assignment check comes after the existence check because it is built
                    // from the loaded trial balance.
                    var userAccessRights = new UserAccessRightsForApis(trialBalance, apiContext, fileRoomContext);

                    if (!userAccessRights.IsStaffAssigned)
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    // If two lists share an id, the first one wins.
                    IGroupingListEntity groupingListEntity = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", "groupingList");
                    }

                    if (groupingListEntity.Groups == null)
                    {
                        throw new ArgumentException("The requested Groups do not exist", "groupingList.Groups");
                    }

                    // Translate throws ArgumentNullException for a null element, so a single null
                    // entry in Groups fails the whole call.
                    return groupingListEntity.Groups.Select(this.Translate).ToList();
                }
            }, true);
        }

        /// <summary>
        /// Runs the same checks as GetAll, then returns the single group whose Id equals
        /// groupingId.
        /// </summary>
        public GroupingDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupinglistIntId, int groupingId)
        {
            return _apiInvoker.Invoke<GroupingDto>(apiContext, () =>
            {
                using (IContext entityContext = Context.Instance)
                using (var fileRoomContext = FileRoomBL.Context.Instance)
                {
                    ITrialBalanceEntity trialBalance = entityContext.GetTrialBalance(tbGuid);
                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }

                    var userAccessRights = new UserAccessRightsForApis(trialBalance, apiContext, fileRoomContext);

                    if (!userAccessRights.IsStaffAssigned)
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    IGroupingListEntity groupingListEntity = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupinglistIntId);
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", "groupingList");
                    }

                    List<IGroupEntity> groupEntityList = groupingListEntity.Groups;
                    if (groupEntityList == null)
                    {
                        throw new ArgumentException("The requested Group does not exist", "groupEntityList");
                    }

                    // When no group has groupingId, FirstOrDefault yields null and Translate
                    // throws ArgumentNullException for "groupEntity". The caller therefore sees a
                    // missing group as an exception and never as a null result.
                    return Translate(groupEntityList.FirstOrDefault(ge => ge.Id == groupingId));
                }
            }, true);
        }

        /// <summary>
        /// Returns the accounts mapped to one group, translated with TranslateAccount. A missing
        /// group gives ArgumentException with parameter name "group".
        /// </summary>
        public List<AccountDto> GetAccountsInGroup(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId, int groupingId)
        {
            return _apiInvoker.Invoke<List<AccountDto>>(apiContext, () =>
            {
                using (IContext entityContext = Context.Instance)
                using (var fileRoomContext = FileRoomBL.Context.Instance)
                {
                    ITrialBalanceEntity trialBalance = entityContext.GetTrialBalance(tbGuid);
                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }

                    var userAccessRights = new UserAccessRightsForApis(trialBalance, apiContext, fileRoomContext);

                    if (!userAccessRights.IsStaffAssigned)
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    IGroupingListEntity groupingListEntity = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", "groupingList");
                    }

                    IGroupEntity groupingEntity = groupingListEntity.Groups.FirstOrDefault(g => g.Id == groupingId);
                    if (groupingEntity == null)
                    {
                        throw new ArgumentException("The requested Group does not exist", "group");
                    }

                    // A null entry in MappedAccounts makes TranslateAccount throw
                    // ArgumentNullException for the whole call.
                    return groupingEntity.MappedAccounts.Select(this.TranslateAccount).ToList();
                }
            }, true);
        }

        /// <summary>
        /// Flattens a group entity and its DataModel into a GroupingDto. It is virtual so a
        /// subclass can change the mapping, and it throws ArgumentNullException for null input.
        /// </summary>
        protected virtual GroupingDto Translate(IGroupEntity groupEntity)
        {
            if (groupEntity == null)
            {
                throw new ArgumentNullException("groupEntity", "Group does not exist");
            }

            // Text flags become true only when they are exactly "T". Null, "F" or "t" all map to
            // false, because string.Equals is ordinal and case-sensitive. A group with no
            // AccountClass gets AccountClassIntId -1. Id, Name, FirstLevelIndex, OptionCode and
            // LineNumInTaxReturn come from the entity, and the remaining values come from its
            // DataModel.
            return new GroupingDto
            {
                GroupingIntId = groupEntity.Id,
                Name = groupEntity.Name,
                GroupingListIntId = groupEntity.DataModel.GroupingListId,
                FirstLevelIndex = groupEntity.FirstLevelIndex,
                SecondLevelIndex = groupEntity.DataModel.SecondLevelIndex,
                GroupingIndex = groupEntity.DataModel.GroupingIndex,
                GroupingLevel = groupEntity.DataModel.GroupingLevel,
                Sequence = groupEntity.DataModel.Sequence,
                RatioClassIntId = groupEntity.DataModel.RatioClassId,
                FlipTypeIntId = groupEntity.DataModel.FlipTypeId,
                FlipToGroupingIntId = groupEntity.DataModel.FlipToGroupingId,
                OptionCode = groupEntity.OptionCode,
                AccountClassIntId = groupEntity.AccountClass == null ? -1 : groupEntity.AccountClass.AccountClassIntId,
                CompanyOrFundCodez = groupEntity.DataModel.CompanyOrFundCode,
                DisplayAsLineItemInFinancialStatementFlg = groupEntity.DataModel.DisplayAsLineItemInFinancialStatementFlag != null && groupEntity.DataModel.DisplayAsLineItemInFinancialStatementFlag.Equals("T"),
                DisabledFlg = groupEntity.DataModel.DisabledFlag != null && groupEntity.DataModel.DisabledFlag.Equals("T"),
                DoNotModifyFlag = groupEntity.DataModel.DoNotModifyFlag != null && groupEntity.DataModel.DoNotModifyFlag.Equals("T"),
                MappingTypeIntId = groupEntity.DataModel.MappingTypeId,
                FinancialStatementItemFlg = groupEntity.DataModel.FinancialStatementItemFlag != null && groupEntity.DataModel.FinancialStatementItemFlag.Equals("T"),
                SendDataToTaxFlg = groupEntity.DataModel.SendDataToTaxFlag != null && groupEntity.DataModel.SendDataToTaxFlag.Equals("T"),
                TaxCodeIsOverrideFlg = groupEntity.DataModel.TaxCodeIsOverrideFlag != null && groupEntity.DataModel.TaxCodeIsOverrideFlag.Equals("T"),
                TaxCodeSupportDetailsFlg = groupEntity.DataModel.TaxCodeSupportDetailsFlag != null && groupEntity.DataModel.TaxCodeSupportDetailsFlag.Equals("T"),
                PropertyNum = groupEntity.DataModel.PropertyNum,
                PageNumInTaxReturn = groupEntity.DataModel.PageNumInTaxReturn,
                LineNumInTaxReturn = groupEntity.LineNumInTaxReturn,
                VendorTypeIntID = groupEntity.DataModel.VendorTypeId,
                TaxSuffix = groupEntity.DataModel.TaxSuffix,
                WorkpaperReferenceLink = groupEntity.DataModel.WorkpaperReferenceLink,
                TaxGroup = groupEntity.DataModel.TaxGroup
            };
        }

        /// <summary>
        /// Flattens an account entity into an AccountDto and throws ArgumentNullException for null
        /// input.
        /// </summary>
        protected virtual AccountDto TranslateAccount(IAccountEntity accountEntity)
        {
            if (accountEntity == null)
            {
                throw new ArgumentNullException("accountEntity", "Account does not exist");
            }

            // An account without a Fund gets FundIntId 0. CurrencySymbol is filled from the
            // entity's CurrentSymbol property.
            return new AccountDto
            {
                AccountIntId = accountEntity.AccountIntId,
                AccountCharNo = accountEntity.AccountCharNo,
                AllowDeleteFlg = accountEntity.AllowDeleteFlg,
                CurrencySymbol = accountEntity.CurrentSymbol,
                Description = accountEntity.Description,
                FlipDisplayFlg = accountEntity.FlipDisplayFlg,
                FundIntId = accountEntity.Fund == null ? 0 : accountEntity.Fund.FundIntId,
                IsRoundingAccount = accountEntity.IsRoundingAccount,
                SignFlg = accountEntity.SignFlg,
                InactiveFlg = accountEntity.InactiveFlg,
                IsRetainedEarningAccountFlg = accountEntity.IsRetainedEarningAccountFlg
            };
        }

        /// <summary>
        /// Returns one group's balance for the column whose Id equals periodBalanceType.Id. The
        /// nullable result is whatever the balance table holds. A missing list, Groups collection,
        /// column or group each raise ArgumentException naming the missing piece.
        /// </summary>
        public decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupinglistIntId, int groupingId)
        {
            return _apiInvoker.Invoke<decimal?>(apiContext, () =>
            {
                using (IContext entityContext = Context.Instance)
                using (var fileRoomContext = FileRoomBL.Context.Instance)
                {
                    ITrialBalanceEntity trialBalance = entityContext.GetTrialBalance(tbGuid);
                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }

                    var userAccessRights = new UserAccessRightsForApis(trialBalance, apiContext, fileRoomContext);

                    if (!userAccessRights.IsStaffAssigned)
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    IGroupingListEntity groupingListEntity = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupinglistIntId);
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested Grouping List Entity does not exist", "groupingListEntity");
                    }

                    List<IGroupEntity> groupEntityList = groupingListEntity.Groups;

                    // Columns are matched on Id only, so the DTO needs only its Id set.
                    IColumnEntity columnEntity = trialBalance.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);

                    if (groupEntityList == null)
                    {
                        throw new ArgumentException("The requested Group Entity List does not exist", "groupEntityList");
                    }

                    if (columnEntity == null)
                    {
                        throw new ArgumentException("The requested Column does not exist", "columnEntity");
                    }

                    IGroupEntity groupEntity = groupEntityList.FirstOrDefault(ge => ge.Id == groupingId);
                    if (groupEntity == null)
                    {
                        throw new ArgumentException("The requested Grouping Entity does not exist", "groupEntity");
                    }

                    // GroupBalances is indexed first by column, then by group.
                    return trialBalance.GroupBalances[columnEntity][groupEntity].Balance;
                }
            }, true);
        }

        /// <summary>
        /// Builds a map from each group's DTO to its balance in the chosen column, covering every
        /// group of the list.
        /// </summary>
        public Dictionary<GroupingDto, decimal?> GetAllBalances(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupinglistIntId, PeriodBalanceTypeDto periodBalanceType)
        {
            return _apiInvoker.Invoke<Dictionary<GroupingDto, decimal?>>(apiContext, () =>
            {
                using (IContext entityContext = Context.Instance)
                using (var fileRoomContext = FileRoomBL.Context.Instance)
                {
                    ITrialBalanceEntity trialBalance = entityContext.GetTrialBalance(tbGuid);
                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }

                    var userAccessRights = new UserAccessRightsForApis(trialBalance, apiContext, fileRoomContext);

                    if (!userAccessRights.IsStaffAssigned)
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    // The column is looked up here but tested only after the list and its groups
                    // are known to exist. An unknown list is therefore reported ahead of an
                    // unknown column.
                    IColumnEntity columnEntity = trialBalance.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);

                    IGroupingListEntity groupingListEntity = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupinglistIntId);
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested Grouping List Entity does not exist", "groupingListEntity");
                    }

                    List<IGroupEntity> groupEntityList = groupingListEntity.Groups;
                    if (groupEntityList == null)
                    {
                        throw new ArgumentException("The requested Group Entity List does not exist", "groupEntityList");
                    }

                    if (columnEntity == null)
                    {
                        throw new ArgumentException("The requested Column does not exist", "columnEntity");
                    }

                    // Translate runs once per group to make each key, and ToDictionary throws
                    // ArgumentException if two keys compare equal. An empty group list gives an
                    // empty dictionary.
                    return groupEntityList.ToDictionary(this.Translate, g => trialBalance.GroupBalances[columnEntity][g].Balance);
                }
            }, true);
        }

        /// <summary>
        /// Works like GetBalance but reads from GroupSubgroupNoneBalances instead of GroupBalances.
        /// Here the group is checked before the column.
        /// </summary>
        public decimal? GetBalanceNonSubgroup(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupinglistIntId, int groupingId)
        {
            return _apiInvoker.Invoke<decimal?>(apiContext, () =>
            {
                using (IContext entityContext = Context.Instance)
                using (var fileRoomContext = FileRoomBL.Context.Instance)
                {
                    ITrialBalanceEntity trialBalance = entityContext.GetTrialBalance(tbGuid);
                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }

                    var userAccessRights = new UserAccessRightsForApis(trialBalance, apiContext, fileRoomContext);

                    if (!userAccessRights.IsStaffAssigned)
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    IGroupingListEntity groupingListEntity = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupinglistIntId);
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested Grouping List Entity does not exist", "groupingListEntity");
                    }

                    IGroupEntity groupEntity = groupingListEntity.Groups.FirstOrDefault(ge => ge.Id == groupingId);

                    IColumnEntity columnEntity = trialBalance.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);
                    if (groupEntity == null)
                    {
                        throw new ArgumentException("The requested Group Entity does not exist", "groupEntity");
                    }

                    if (columnEntity == null)
                    {
                        throw new ArgumentException("The requested Column does not exist", "columnEntity");
                    }

                    // Uses the same indexing as GroupBalances: column first, then group.
                    return trialBalance.GroupSubgroupNoneBalances[columnEntity][groupEntity].Balance;
                }
            }, true);
        }

        /// <summary>
        /// Applies a batch of account-to-group mappings, and the order of steps matters. Validate
        /// rejects the call before any input is touched. The staff record then supplies the lock
        /// owner name, and the data list is filtered in place on the request. Only after that is
        /// the bulk request built and handled. The sink's RequestResult is returned as is.
        /// </summary>
        public RequestResult Update(IApiContext apiContext, TbUpdateAccountGroupingsRequestDto request)
        {
            return _apiInvoker.Invoke<RequestResult>(apiContext, () =>
            {
                using (IContext entityContext = Context.Instance)
                using (var fileRoomContext = FileRoomBL.Context.Instance)
                {
                    // Loaded without a DataModel test here; Validate performs that check.
                    ITrialBalanceEntity trialBalance = entityContext.GetTrialBalance(request.TrialBalanceGuid);

                    Validate(apiContext, entityContext, fileRoomContext, request, trialBalance);

                    // Looked up by the caller's staff guid, only to build the lock owner name.
                    FileRoomBL.Entities.IStaffEntity staff = fileRoomContext.GetStaff(apiContext.StaffGuid);

                    // Replaces the request's own list, so rows dropped here are also gone from the
                    // caller's request object.
                    request.DataList = SanitizeInputList(request.DataList);

                    // The workpaper is resolved again after Validate. The cast requires a match:
                    // when the lookup yields null, casting the null Guid? throws
                    // InvalidOperationException.
                    Guid wpGuid = (Guid)this.getTbWorkpaperEntity(entityContext, fileRoomContext, request)?.WorkpaperGuid;

                    var bulkRequest = CreateDataRequest(request, trialBalance, staff, apiContext.MachineName, wpGuid, request.DataList);

                    // The sink performs the actual mapping; this method writes nothing itself.
                    return entityContext.RequestSink.Handle(bulkRequest);
                }
            }, false);
        }

        /// <summary>
        /// Copies the routing ids from the request and the trial balance's integer id onto a bulk
        /// request, with one UpdateInputMapGroupingDataModel per sanitized row.
        /// </summary>
        private BulkMapAccountGroupingRequest CreateDataRequest(TbUpdateAccountGroupingsRequestDto request, ITrialBalanceEntity trialBalance, FileRoomBL.Entities.IStaffEntity staff, string machineName,
                                                                Guid wpGuid, List<UpdateInputGroupingModel> requestDataList)
        {
            // LockOwnerName joins first and last name with one space, so "Ann" and "Lee" give "Ann
            // Lee". Each model repeats the trial balance int id and copies Account, Group and
            // SubGroup unchanged. An empty list gives a request with no models.
            BulkMapAccountGroupingRequest BulkRequest = new BulkMapAccountGroupingRequest
            {
                BinderGuid = request.BinderGuid,
                FileRoomGuid = request.FileRoomGuid,
                GroupingListId = request.GroupingListId,
                TrialBalanceGuid = request.TrialBalanceGuid,
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                LockOwnerName = staff.FirstName + " " + staff.LastName,
                TargetMachineName = machineName,
                WorkpaperGuid = (WorkpaperGuid)wpGuid,

                Models = requestDataList.Select(g => new UpdateInputMapGroupingDataModel
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    Account = g.Account,
                    Group = g.Group,
                    SubGroup = g.SubGroup
                }).ToList()
            };

            return BulkRequest;
        }

        /// <summary>
        /// Throws on the first rule that fails, in this order: finalized binder, missing trial
        /// balance, consolidated type, unassigned staff, missing license, then the checkout rule.
        /// It returns normally only if every rule passes.
        /// </summary>
        private void Validate(IApiContext apiContext, IContext entityContext, FileRoomBL.IContext engEntityContext, TbUpdateAccountGroupingsRequestDto request, ITrialBalanceEntity trialBalance)
        {
            // The binder is fetched with the file room and binder guids carried in the request,
            // not derived from the trial balance.
            var binder = engEntityContext.GetBinder(request.FileRoomGuid.Guid, request.BinderGuid.Guid);

            if (binder.Finalized)
            {
                throw new UnauthorizedAccessException(Resource.TB_CANNOT_MODIFY_FINALIZED_BINDERS);
            }

            if (trialBalance.DataModel == null)
            {
                throw new ArgumentOutOfRangeException("TrialBalanceGuid", "The requested TrialBalance does not exist.");
            }

            // A null type id passes this rule; only the Consolidated value is refused.
            if (trialBalance.DataModel.TrialBalanceTypeIntId != null && trialBalance.DataModel.TrialBalanceTypeIntId == (int)TrialBalanceTypeEnum.Consolidated)
            {
                throw new UnauthorizedAccessException(Resource.TB_CONSOLIDATED_NOT_ELIGIBLE);
            }

            var userAccessRights = new UserAccessRightsForApis(trialBalance, apiContext, engEntityContext);

            if (!userAccessRights.IsStaffAssigned)
            {
                throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
            }

            // The license is checked after assignment, so an unassigned caller sees the assignment
            // error even when a license is also missing.
            if (!apiContext.HasTbLicense)
            {
                throw new UnauthorizedAccessException(Resource.TB_LICENSE_REQUIRED);
            }

            // The checkout rule depends on the call's origin. A central call needs the workpaper
            // to be checked out by nobody. Any other call needs the request's file room to be the
            // one holding the checkout.
            if (apiContext.IsCentral)
            {
                // A missing workpaper also passes this test, since ?. yields null.
                if (this.getTbWorkpaperEntity(entityContext, engEntityContext, request)?.CheckedOutBy != null)
                {
                    throw new UnauthorizedAccessException(Resource.TB_MUST_NOT_HAVE_CURRENT_EDITOR);
                }
            }
            else
            {
                // Compares the request's file room guid with the guid of the file room holding the
                // checkout. A missing workpaper yields null, which never equals a Guid, so such a
                // call is refused.
                if (request.FileRoomGuid.Guid != this.getTbWorkpaperEntity(entityContext, engEntityContext, request)?.CheckedOutByFileRoom.FileRoomGuid.Guid)
                {
                    throw new UnauthorizedAccessException(Resource.TB_MUST_BE_CURRENT_EDITOR);
                }
            }

        }

        /// <summary>
        /// Returns the binder's workpaper tied to the request's trial balance. It returns null when
        /// the binder or such a workpaper is missing, and it fetches the binder anew on each call.
        /// </summary>
        private FileRoomBL.Entities.IWorkpaperEntity getTbWorkpaperEntity(IContext entityContext, FileRoomBL.IContext engEntityContext, TbUpdateAccountGroupingsRequestDto request)
        {
            var binder = engEntityContext.GetBinder(request.FileRoomGuid.Guid, request.BinderGuid.Guid);

            if (binder == null)
            {
                return null;
            }

            // Workpapers without a trial balance id are dropped first, so the Guid comparison
            // never dereferences a null TrialBalanceId. Find returns the first match.
            return binder.Workpapers.FindAll(w => w.TrialBalanceId != null).Find(w => w.TrialBalanceId.Guid == request.TrialBalanceGuid.Guid);
        }

        /// <summary>
        /// Keeps only rows whose Account is non-empty, at most 64 characters long and free of the
        /// listed characters, in their original order. For example, "1000" stays, while "10(0)" and
        /// a 65-character account are dropped. An empty input returns an empty list.
        /// </summary>
        private List<UpdateInputGroupingModel> SanitizeInputList(List<UpdateInputGroupingModel> dataList)
        {
            List<UpdateInputGroupingModel> cleanDataList = new List<UpdateInputGroupingModel>();
            foreach (var item in dataList)
            {
                // A row is disqualified if any of these characters appears anywhere in its
                // Account.
                List<char> illegalChars = "|:\",'()*?".ToList();

                // Each pass filters the whole dataList. The empty test runs before the Length and
                // Contains tests, so neither reads a null Account.
                cleanDataList = dataList.Where(dm => !string.IsNullOrEmpty(dm.Account))
                                         .Where(dm => dm.Account.Length <= 64)
                                         .Where(dm => !illegalChars.Any((e) => dm.Account.Contains(e)))
                                         .ToList();
            }
            // Rows left out here are discarded without any error being reported.
            return cleanDataList;
        }
    }
}
