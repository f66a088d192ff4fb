/*
 * Copies every view column of one trial balance view onto another view of the same trial balance.
 * Handle looks up the trial balance by binder and workpaper. UpdateContext then sends one bulk add
 * data request built from the source view's columns and refreshes the context timestamp.
 * UpdateEntity finally passes the request to the target view entity. A missing trial balance
 * returns an error result instead of throwing.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
        public class TbviewCopyAllColumnsRequestHandler : IRequestHandler
        {
                private readonly IContext _entityContext;

                public TbviewCopyAllColumnsRequestHandler(IContext entityContext)
                {
                        _entityContext = entityContext;
                }

                /// <summary>
                /// A request that is not a TbviewCopyAllColumnsRequest becomes null through the as
                /// cast, so it ends in the ArgumentOutOfRangeException below.
                /// </summary>
                public RequestResult Handle(object request)
                {
                        return Handle(request as TbviewCopyAllColumnsRequest);
                }

                private RequestResult Handle(TbviewCopyAllColumnsRequest request)
                {
                        if (request == null)
                                throw new ArgumentOutOfRangeException("request");

                        var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);

                        if (trialBalance == null)
                                return RequestResult.TrialBalanceNotFoundError;

                        // The data write runs before the entity update. If the target view is not
                        // found in the entity, the columns have still been sent to the data sink.
                        UpdateContext(trialBalance, request);
                        UpdateEntity(trialBalance, request);

                        return RequestResult.Success;
                }

                private void UpdateContext(Entities.ITrialBalanceEntity trialBalance, TbviewCopyAllColumnsRequest request)
                {
                        // First throws InvalidOperationException when no view has FromTbviewIntId,
                        // and this happens before anything is written.
                        var columns = trialBalance.Tbviews.First(tbv => tbv.Id == request.FromTbviewIntId).ViewColumns;

                        var dataRequest = new ViewColumnAddMultipleDataRequest()
                        {
                                ViewColumns = columns.Select(vc => new Data.DataModels.TbBin.ViewColumnDataModel()
                                {
                                        TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                                        TbviewIntId = request.ToTbviewIntId,
                                        ColumnId = vc.Column.Id,
                                        Sequence = vc.Sequence
                                }).ToList()
                        };

                        _entityContext.TBDataContext.RequestSink.Handle<ViewColumnAddMultipleDataRequest>(dataRequest);

                        _entityContext.UpdateTimeStamp();
                }

                private void UpdateEntity(Entities.ITrialBalanceEntity trialBalance, TbviewCopyAllColumnsRequest request)
                {
                        var tbview = trialBalance.Tbviews.FirstOrDefault(v => v.Id == request.ToTbviewIntId);

                        tbview?.Handle(request);
                }
        }
}
