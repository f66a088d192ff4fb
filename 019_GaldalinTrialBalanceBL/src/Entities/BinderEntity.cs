/*
 * Presents one binder's stored record and related data through the IBinderEntity interface. Simple
 * fields come from the AdminBinder record in the binder data models, which are either handed to
 * the second constructor or fetched on first use through DataModels by local file room guid and
 * binder guid. Client, rights, status name, sync date and the two workpaper lists come from
 * injected query objects, BinderEntityQueries or AutoAppProxy, each requested through a holder's
 * Get call with a delegate, so a query runs only when Get invokes it. GetInfo turns these values
 * into strings keyed by BinderInfoIndex, and GetWorkpaper searches the regular list before the
 * conflict list. Every property, constructor and method wraps its body in try/catch that logs
 * through Log.Error and rethrows with throw;, keeping the original stack trace.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.EntityLists;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Fenmevio.iNodeX.Infrastructure.Logging;
using PostSharp;
using IClientEntityQueries = Galdalin.TrialBalance.BL.Queries.IClientEntityQueries;

#endregion


namespace Galdalin.TrialBalance.BL.Entities
{
    public class BinderEntity : LazyEntity<BinderGuid>, IBinderEntity, ILazyEntity
    {
        /// <summary>
        /// Holds the binder's data models, which nearly every property reads. The second
        /// constructor fills it through Initialize; otherwise the DataModels getter supplies a
        /// GetDataModels delegate.
        /// </summary>
        private readonly SemiEagerProperty<Data.DataModels.BinderDataModels> _dataModels =
            new SemiEagerProperty<Data.DataModels.BinderDataModels>();

        /// <summary>
        /// Query objects assigned by both constructors without null checks, so a null one surfaces
        /// only when a getter that uses it runs.
        /// </summary>
        private readonly IBinderEntityQueries _binderEntityQueries;
        private readonly IClientEntityQueries _clientEntityQueries;
        private readonly IWorkpaperEntityQueries _workpaperEntityQueries;
        private readonly IConflictWorkpaperEntityQueries _conflictWorkpaperEntityQueries;

        /// <summary>
        /// Per-value holders, each read through Get with a delegate and a second argument; no
        /// member of this class resets or reinitializes them.
        /// </summary>
        private readonly LazyProperty<IClientEntity> _client = new LazyProperty<IClientEntity>();
        private readonly LazyProperty<PeriodType> _periodSequenceType = new LazyProperty<PeriodType>();
        private readonly LazyProperty<bool> _hasAccessRights = new LazyProperty<bool>();
        private readonly LazyProperty<bool> _hasFreezeRight = new LazyProperty<bool>();
        private readonly LazyProperty<bool> _hasUnFreezeRight = new LazyProperty<bool>();
        private readonly LazyProperty<DateTime?> _lastSyncDate = new LazyProperty<DateTime?>();
        /// <summary>
        /// Owning local file room; its LocalFileRoomGuid, paired with this binder's Guid, keys the
        /// data-model query, and LocalFileRoom returns it as given.
        /// </summary>
        private readonly ILocalFileRoomEntity _lfr;
        private readonly LazyProperty<string> _statusName = new LazyProperty<string>();
        private readonly ITrialBalanceEntityQueries _trialBalanceQueries;
        private readonly LazyProperty<List<ITrialBalanceEntity>> _trialBalances =
            new LazyProperty<List<ITrialBalanceEntity>>();
        private readonly LazyProperty<List<IWorkpaperEntity>> _workpapers =
            new LazyProperty<List<IWorkpaperEntity>>();

        /// <summary>
        /// Kept apart from _workpapers so GetWorkpaper can search the regular list before the
        /// conflict list.
        /// </summary>
        private readonly LazyProperty<List<IWorkpaperEntity>> _conflictWorkpapers =
            new LazyProperty<List<IWorkpaperEntity>>();

        #region IBinderEntity MethodsProperties

        /// <summary>
        /// Builds the entity from the guid alone: no query runs here, and the data models are
        /// fetched the first time DataModels is read.
        /// </summary>
        public BinderEntity(ILocalFileRoomEntity localFileRoom, BinderGuid binderGuid,
            IBinderEntityQueries binderEntityQueries, IClientEntityQueries clientEntityQueries,
            IWorkpaperEntityQueries workpaperEntityQueries, ITrialBalanceEntityQueries trialBalanceQueries,
            IConflictWorkpaperEntityQueries conflictWorkpaperEntityQueries) : base(binderGuid)
        {
            try
            {
                _lfr = localFileRoom;
                _binderEntityQueries = binderEntityQueries;
                _clientEntityQueries = clientEntityQueries;
                _workpaperEntityQueries = workpaperEntityQueries;
                _trialBalanceQueries = trialBalanceQueries;
                _conflictWorkpaperEntityQueries = conflictWorkpaperEntityQueries;
            }
            catch (Exception e)
            {
                Log.Error(e);

                throw;
            }
        }

        /// <summary>
        /// Builds the entity from data models already in hand, taking the base key from
        /// AdminBinder.BinderId. That argument is evaluated before the constructor body, so a null
        /// dataModels or AdminBinder fails before the try block and is not logged by this catch.
        /// </summary>
        public BinderEntity(ILocalFileRoomEntity localFileRoom, Data.DataModels.BinderDataModels dataModels,
            IBinderEntityQueries binderEntityQueries, IClientEntityQueries clientEntityQueries,
            IWorkpaperEntityQueries workpaperEntityQueries, ITrialBalanceEntityQueries trialBalanceQueries,
            IConflictWorkpaperEntityQueries conflictWorkpaperEntityQueries) :
            base((BinderGuid) dataModels.AdminBinder.BinderId)
        {
            try
            {
                _lfr = localFileRoom;
                _binderEntityQueries = binderEntityQueries;
                _clientEntityQueries = clientEntityQueries;
                _workpaperEntityQueries = workpaperEntityQueries;
                _trialBalanceQueries = trialBalanceQueries;
                _conflictWorkpaperEntityQueries = conflictWorkpaperEntityQueries;
                // Hands _dataModels, the holder DataModels reads, the same object the base key was
                // taken from, rather than leaving it for GetDataModels to fill.
                _dataModels.Initialize(dataModels);
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Single source of the AdminBinder record behind Index, Name, Description, the dates,
        /// ChargeCode, Status and the client id. The query is wrapped in a lambda, so GetDataModels
        /// with the local file room guid and this Guid runs only if _dataModels.Get invokes it.
        /// </summary>
        private Data.DataModels.BinderDataModels DataModels
        {
            get
            {
                try
                {
                    return
                        _dataModels.Get(
                            () =>
                                _binderEntityQueries.GetDataModels(_lfr.LocalFileRoomGuid, Guid),
                            null);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Exposes the key inherited from LazyEntity under the interface name. It is the guid given
        /// to the first constructor or the cast BinderId in the second.
        /// </summary>
        public BinderGuid BinderGuid
        {
            get
            {
                try
                {
                    return Guid;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Index, Name and Description are direct AdminBinder reads. On a guid-only instance,
        /// whichever of these is read first triggers the data-model query through DataModels.
        /// </summary>
        public string Index
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.bndindex;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public string Name
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.name;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public string Description
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.title;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public ILocalFileRoomEntity LocalFileRoom
        {
            get
            {
                try
                {
                    return _lfr;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Casts AdminBinder.ClientId to ClientGuid and asks _clientEntityQueries.Get for the
        /// client. DataModels is read inside the delegate, so it is touched only when _client.Get
        /// invokes it.
        /// </summary>
        public IClientEntity Client
        {
            get
            {
                try
                {
                    return
                        _client.Get(
                            () =>
                                _clientEntityQueries.Get((ClientGuid) DataModels.AdminBinder.ClientId),
                            null);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Each rights flag has its own holder and its own BinderEntityQueries call keyed by this
        /// Guid. Reading HasAccessRights does not evaluate the freeze or unfreeze queries.
        /// </summary>
        public bool HasAccessRights
        {
            get
            {
                try
                {
                    return _hasAccessRights.Get(() => BinderEntityQueries.HasAccessRights(Guid), false);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public bool UserFreezeRight
        {
            get
            {
                try
                {
                    return _hasFreezeRight.Get(() => BinderEntityQueries.GetUserFreezeRight(Guid), false);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public bool UserUnFreezeRight
        {
            get
            {
                try
                {
                    return _hasUnFreezeRight.Get(() => BinderEntityQueries.GetUserUnFreezeRight(Guid), false);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// C# enum casts do not validate, so a stored periodseqtypeid with no named PeriodType
        /// member passes through as that raw value. PeriodSequenceTypeName then maps it to the
        /// empty-string default.
        /// </summary>
        public PeriodType PeriodSequenceType
        {
            get
            {
                try
                {
                    return
                        _periodSequenceType.Get(() => (PeriodType) DataModels.AdminBinder.periodseqtypeid,
                            PeriodType.Unknown);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Unknown and any unnamed value give string.Empty. Example: PeriodType.Semiannual yields
        /// "Semi - annually", with spaces around the hyphen.
        /// </summary>
        public string PeriodSequenceTypeName
        {
            get
            {
                try
                {
                    switch (PeriodSequenceType)
                    {
                        case PeriodType.Annual:
                            return "Annually";

                        case PeriodType.Semiannual:
                            return "Semi - annually";

                        case PeriodType.Quarterly:
                            return "Quarterly";

                        case PeriodType.Monthly:
                            return "Monthly";

                        default:
                            return string.Empty;
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// CpbDate, CpeDate, CyeDate and CreatedDate pass the stored nullable values through
        /// unchanged. They have no year check, unlike the delivery, release and report dates below.
        /// </summary>
        public DateTime? CpbDate
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.begdate;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public DateTime? CpeDate
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.enddate;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public DateTime? CyeDate
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.yedate;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public DateTime? CreatedDate
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.dtcreated;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// A missing dtdeliv, or one whose year is 1901 or earlier, is reported as null, so GetInfo
        /// prints an empty string. Example: a stored year of 1900 gives null, and a year of 1902
        /// returns the value. The || short-circuits, so .Value is read only when a value exists.
        /// </summary>
        public DateTime? BinderDeliveryDate
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.dtdeliv == null || DataModels.AdminBinder.dtdeliv.Value.Year <= 1901
                        ? null
                        : DataModels.AdminBinder.dtdeliv;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// The stored ReportReleaseDate is not nullable here, so the year test alone decides. A
        /// year of 1901 or earlier becomes null, and any later year is wrapped in a DateTime?.
        /// </summary>
        public DateTime? ReportReleaseDate
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.ReportReleaseDate.Year <= 1901
                        ? null
                        : new DateTime?(DataModels.AdminBinder.ReportReleaseDate);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Same year rule as ReportReleaseDate, applied to the stored DateOfReport.
        /// </summary>
        public DateTime? DateOfReport
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.DateOfReport.Year <= 1901
                        ? null
                        : new DateTime?(DataModels.AdminBinder.DateOfReport);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// True only for BinderStatus.SignedOff. FinalizedDate relies on this to hide dtfinalized
        /// for every other status.
        /// </summary>
        public bool IsFinalized
        {
            get
            {
                try
                {
                    return Status == BinderStatus.SignedOff;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Even when dtfinalized holds a value, it is returned only while Status is SignedOff. Any
        /// other status reports no finalized date.
        /// </summary>
        public DateTime? FinalizedDate
        {
            get
            {
                try
                {
                    return IsFinalized ? DataModels.AdminBinder.dtfinalized : null;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Same gating as FinalizedDate: dtarchived is exposed only when Status is Archived.
        /// </summary>
        public DateTime? ArchivedDate
        {
            get
            {
                try
                {
                    return Status == BinderStatus.Archived ? DataModels.AdminBinder.dtarchived : null;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Casts the stored status to BinderStatus and reads DataModels on each call rather than
        /// going through a holder. GetInfo's BindersStatus case returns its integer code.
        /// </summary>
        public BinderStatus Status
        {
            get
            {
                try
                {
                    return (BinderStatus) DataModels.AdminBinder.status;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// The display name is not derived from Status. It is requested from
        /// AutoAppProxy.GetBinderInfo with BindersStatusName and this binder's guid.
        /// </summary>
        public string StatusName
        {
            get
            {
                try
                {
                    return _statusName.Get(() => AutoAppProxy.GetBinderInfo(BinderGuid, BinderInfoIndex.BindersStatusName),
                        null);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public string ChargeCode
        {
            get
            {
                try
                {
                    return DataModels.AdminBinder.chrgcode;
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Asked of BinderEntityQueries.GetLastSyncDate by BinderGuid; this class never derives it
        /// from the data models.
        /// </summary>
        public DateTime? LastSyncDate
        {
            get
            {
                try
                {
                    return
                        _lastSyncDate.Get(
                            () =>
                                BinderEntityQueries.GetLastSyncDate(BinderGuid),
                            null);
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Turns a BinderInfoIndex into text. Dates use Localizer.DateFormatLong and become
        /// string.Empty when null, and indexes not listed also give string.Empty.
        /// </summary>
        public string GetInfo(BinderInfoIndex binderInfoIndex)
        {
            try
            {
                switch (binderInfoIndex)
                {
                    case BinderInfoIndex.BindersName:
                        return Name;

                    // Both the full and the short index request return the same Index value; no
                    // shortening happens here.
                    case BinderInfoIndex.BindersIndex:
                    case BinderInfoIndex.BindersShortIndex:
                        return Index;

                    case BinderInfoIndex.BindersDescription:
                        return Description;

                    // Each client case reads Client, so the first one resolves the client entity
                    // through _clientEntityQueries when _client.Get invokes its delegate.
                    case BinderInfoIndex.BindersClientGuid:
                        return Client.ClientGuid;

                    case BinderInfoIndex.BindersClientIndex:
                        return Client.Index;

                    case BinderInfoIndex.BindersClientName:
                        return Client.Name;

                    case BinderInfoIndex.BindersPeriodSequenceType:
                        return PeriodSequenceType.ToString();

                    case BinderInfoIndex.BindersCpbDate:
                        return CpbDate == null ? string.Empty : CpbDate.Value.ToString(Localizer.DateFormatLong);

                    case BinderInfoIndex.BindersCpeDate:
                        return CpeDate == null ? string.Empty : CpeDate.Value.ToString(Localizer.DateFormatLong);

                    case BinderInfoIndex.BindersCyeDate:
                        return CyeDate == null ? string.Empty : CyeDate.Value.ToString(Localizer.DateFormatLong);

                    case BinderInfoIndex.BindersChargeCode:
                        return ChargeCode;

                    // Answered by extension methods on this entity; bool.ToString turns the result
                    // into "True" or "False".
                    case BinderInfoIndex.BindersIsConsolidated:
                        return this.HasConsolidatedTrialBalanceNotInTrashOrConflict().ToString();

                    case BinderInfoIndex.BindersIsReviewed:
                        return this.HasWriteUpTrialBalanceNotInTrashOrConflict().ToString();

                    case BinderInfoIndex.BindersCreated:
                        return CreatedDate == null ? string.Empty : CreatedDate.Value.ToString(Localizer.DateFormatLong);

                    case BinderInfoIndex.BindersDelivered:
                        return BinderDeliveryDate == null
                            ? string.Empty
                            : BinderDeliveryDate.Value.ToString(Localizer.DateFormatLong);

                    case BinderInfoIndex.BindersDateOfReport:
                        return DateOfReport == null
                            ? string.Empty
                            : DateOfReport.Value.ToString(Localizer.DateFormatLong);

                    case BinderInfoIndex.BindersReportReleaseDate:
                        return ReportReleaseDate == null
                            ? string.Empty
                            : ReportReleaseDate.Value.ToString(Localizer.DateFormatLong);

                    case BinderInfoIndex.BindersFinalized:
                        return FinalizedDate == null ? string.Empty : FinalizedDate.Value.ToString(Localizer.DateFormatLong);

                    case BinderInfoIndex.BindersArchived:
                        return ArchivedDate == null ? string.Empty : ArchivedDate.Value.ToString(Localizer.DateFormatLong);

                    // Returns the numeric status code as text, for example "3" for a status stored
                    // as 3. BindersStatusName gives the display text instead.
                    case BinderInfoIndex.BindersStatus:
                        return ((int) Status).ToString();

                    case BinderInfoIndex.BindersStatusName:
                        return StatusName;

                    // These five are not read from this entity: the caller's index is forwarded
                    // unchanged to AutoAppProxy.GetBinderInfo with this binder's guid.
                    case BinderInfoIndex.BindersOwnerName:
                    case BinderInfoIndex.BindersSourceLib:
                    case BinderInfoIndex.BindersFreezeUser:
                    case BinderInfoIndex.BindersUnfreezeUser:
                    case BinderInfoIndex.BindersWhereToSend:
                        return AutoAppProxy.GetBinderInfo(BinderGuid, binderInfoIndex);

                    default:
                        return string.Empty;
                }
            }
            catch (Exception e)
            {
                Log.Error(e);

                throw;
            }
        }

        /// <summary>
        /// Lists workpapers by handing this entity to _workpaperEntityQueries.GetAll.
        /// ConflictWorkpapers uses a separate query object and holder.
        /// </summary>
        public List<IWorkpaperEntity> Workpapers
        {
            get
            {
                try
                {
                    return _workpapers.Get(
                        () => _workpaperEntityQueries.GetAll(this),
                        new List<IWorkpaperEntity>());
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        public List<IWorkpaperEntity> ConflictWorkpapers
        {
            get
            {
                try
                {
                    return _conflictWorkpapers.Get(
                        () => _conflictWorkpaperEntityQueries.GetAll(this),
                        new List<IWorkpaperEntity>());
                }
                catch (Exception e)
                {
                    Log.Error(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Returns a NullWorkpaperEntity rather than null on a miss. For invalid input it carries
        /// no guid, and for a valid guid that is not found it keeps the requested guid.
        /// </summary>
        public IWorkpaperEntity GetWorkpaper(WorkpaperGuid workpaperGuid)
        {
            try
            {
                // These checks run before any list is read, so a null or invalid workpaper guid,
                // or an invalid binder guid, never triggers the workpaper queries. The null test
                // comes first so IsValid is not read on a null reference.
                if (workpaperGuid == null || !workpaperGuid.IsValid || !BinderGuid.IsValid)
                    return new NullWorkpaperEntity();

                // ConflictWorkpapers is reached only when no regular workpaper matches, so a guid
                // present in both lists resolves to the regular one.
                return Workpapers.FirstOrDefault(w => w.WorkpaperGuid == workpaperGuid)
                       ?? ConflictWorkpapers.FirstOrDefault(w => w.WorkpaperGuid == workpaperGuid)
                       ?? new NullWorkpaperEntity(workpaperGuid);
            }
            catch (Exception e)
            {
                Log.Error(e);

                throw;
            }
        }

        #endregion
    }
}
