// The consolidate dialog's row and rounding view models: their source is not in the tree. Built from what the
// translator, request builder, presenter and view read and write of them.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.Consolidate;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    /// <summary>One subsidiary row of the consolidate grid; its errors are shown on the row's columns.</summary>
    public class SubsidiaryViewModel : IDataErrorInfo
    {
        private readonly Dictionary<string, string> _fieldErrors = new Dictionary<string, string>();

        public System.Guid? SubsidiaryDocId { get; set; }
        public string Abbreviation { get; set; }
        public bool OverridingList { get; set; }
        public short Sequence { get; set; }
        public string SubsidiaryColumnSurrogateKey { get; set; }
        public short? SubsidiaryColumnId { get; set; }
        public string GroupingListSurrogateKey { get; set; }
        public int? SubsidiaryGroupingListId { get; set; }
        public short? ConsolidatedColumnId { get; set; }

        /// <summary>Adds a validation message to the field it names (several messages of one field are joined).</summary>
        public void NotifyError(FieldMessage message)
        {
            var field = message.Field ?? string.Empty;
            _fieldErrors[field] = _fieldErrors.TryGetValue(field, out var text) ? text + " " + message.Message : message.Message;
        }

        public void ClearErrors()
        {
            _fieldErrors.Clear();
        }

        public string this[string columnName] => _fieldErrors.TryGetValue(columnName, out var text) ? text : string.Empty;

        public string Error => string.Join(" ", _fieldErrors.Values.Where(v => !string.IsNullOrEmpty(v)));
    }

    /// <summary>One choice of the balance rounding combo.</summary>
    public class RoundingViewModel
    {
        public ConsolidationRoundingOptions RoundingOptions { get; set; }
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
