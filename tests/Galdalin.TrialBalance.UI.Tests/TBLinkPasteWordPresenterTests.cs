using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.PasteTBLink;
using Xunit;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class TBLinkPasteWordPresenterTests
    {
        // The Word paste dialog as its presenter sees it.
        private sealed class DialogView : ITBLinkPasteWordView
        {
            public IList<TBLinkTruncateOptionsViewModel> Choices;
            public NumericStyle NumericStyle { get; set; }
            public SignOptions SignOption { get; set; }
            public NegativeStyle NegativeStyle { get; set; }
            public ZeroStyle ZeroStyle { get; set; }
            public IList<TBLinkTruncateOptionsViewModel> TruncateDataSource { set { Choices = value; } }
            public TBLinkTruncateOptionsViewModel Truncate { get; set; }
            public TruncateOptions TruncateOptionReset { set { } }
            public PasteOptions PasteOption => PasteOptions.Paste;
            public int DecimalPlaces { get; set; }
            public bool UseRange => false;
            public void AttachToPresenter(TBLinkPasteWordPresenter presenter) { }
        }

        [Fact]
        public void Truncate_list_offers_each_divisor_once_starts_at_none_and_a_pick_sets_the_digits_truncated()
        {
            var view = new DialogView();
            // The model's constructor reads the decimal places from the host application, which is absent here.
            var model = (TBLinkPasteWordModel)FormatterServices.GetUninitializedObject(typeof(TBLinkPasteWordModel));
            // Truncate6 is one of the offered choices, yet the refresh still resets both the view
            // and the model to Truncate0.
            model.Truncate = TruncateOptions.Truncate6;
            // The constructor was skipped, so Truncate is the only model value set. Everything
            // else the presenter reads has its type's default.
            var presenter = new TBLinkPasteWordPresenter(null, model, view, null);

            presenter.RefreshView_TruncateDataSource();

            Assert.Equal(new[] { "[None]", "10", "1,000", "1,000,000", "1,000,000,000" }, view.Choices.Select(c => c.Display));
            Assert.Equal(TruncateOptions.Truncate0, view.Truncate.Value);
            Assert.Equal(TruncateOptions.Truncate0, model.Truncate);

            view.Truncate = view.Choices.Single(c => c.Display == "1,000");
            presenter.HandleChange_Truncate();
            // "1,000" truncates three digits, so the enum value is the count of digits.
            Assert.Equal(3, (int)model.Truncate);
        }
    }
}
