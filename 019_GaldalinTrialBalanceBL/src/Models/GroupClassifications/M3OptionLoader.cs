/*
 * Builds the filterable list of M3 option view models for one grouping list. It loads the
 * grouping, asks the grouping model whether M3 options apply to it, and only then fetches option
 * codes and descriptions for that grouping's tax entity number and creation year.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Tax;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class M3OptionLoader : ILoadM3Options
    {
        private readonly IWrapAOPTX _aoptx;
        private readonly IGroupingListModel _groupingListModel;

        public M3OptionLoader(IWrapAOPTX aoptx, IGroupingListModel groupingListModel)
        {
            _aoptx = aoptx;
            _groupingListModel = groupingListModel;
        }

        public FilterableBindingList<M3OptionViewModel> Load(int groupingListId)
        {
            var grouping = _groupingListModel.Load(groupingListId);
            var models = new List<M3OptionViewModel>();
            // When options don't apply, the empty list is still wrapped, so callers always get a
            // list with the filter attached.
            if (_groupingListModel.CanUseM3Option(grouping))
            {
                models = _aoptx.GetAllOptionCodeAndDesc(grouping.TaxEntityNumber, grouping.CreationYear);
            }
            var filterableModels = new FilterableBindingList<M3OptionViewModel>(models);

            // The "OptionCodeId" filter matches a row when it is not null and its Id equals the
            // given string exactly.
            var filter = new BindingListFilter<M3OptionViewModel>
            {
                FieldName = "OptionCodeId",
                Filter = (model, s) => model != null && model.Id == s
            };

            filterableModels.AddFilter(filter);

            return filterableModels;
        }
    }
}
