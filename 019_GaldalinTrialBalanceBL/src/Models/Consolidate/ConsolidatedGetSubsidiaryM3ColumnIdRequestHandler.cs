/*
 * Finds which column of a subsidiary trial balance holds its M3 booked balance and writes that
 * column id into the request's results. The trial balance is looked up by binder and document id.
 * ESTB trial balances get a fixed id. Other types read the id from the formula of column 9 through
 * the formula helper. Every path returns OK, so callers tell outcomes apart by the id alone.
 */
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Infrastructure.Services;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Helpers.Constants;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Extensions;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGetSubsidiaryM3ColumnIdRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly IFormulaHelper _formulaHelper;

        public ConsolidatedGetSubsidiaryM3ColumnIdRequestHandler(IContext context, IFormulaHelper formulaHelper)
        {
            _context = context;
            _formulaHelper = formulaHelper;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedGetSubsidiaryM3ColumnIdRequest);
        }

        public RequestResult Handle(ConsolidatedGetSubsidiaryM3ColumnIdRequest request)
        {
            // Resetting first keeps a reused request from holding an earlier id when the trial
            // balance isn't found.
            request.Results.M3BookedBalanceColumnId = 0;

            var subsidiaryTrialBalance =
                        _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceDocId);

            if(subsidiaryTrialBalance == null)
            {
                return RequestResult.OK;
            }

            // -1 stays in place if column 9 is missing or its formula is empty or whitespace.
            request.Results.M3BookedBalanceColumnId = -1;

            if (subsidiaryTrialBalance.TrialBalanceType == TrialBalanceType.ESTB)
            {
                request.Results.M3BookedBalanceColumnId = 18;

                return RequestResult.OK;
            }

            var column =
                subsidiaryTrialBalance.Columns.FirstOrDefault(c => c.Id == 9);
            if (column == null)
            {
                return RequestResult.OK;
            }
            var formula = column.Formula;
            if (string.IsNullOrWhiteSpace(formula))
            {
                return RequestResult.OK;
            }

            // The helper reads the formula's parameter at index 1 as an integer; this value is
            // taken as the column id and narrowed to short.
            request.Results.M3BookedBalanceColumnId = (short)_formulaHelper.GetParameterAsInt(formula, 1);

            return RequestResult.OK;
        }
    }
}
