/*
 * Declares a small dialog that edits one sheet name, read and written through SheetName.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Diagnostics.CodeAnalysis;
    using Presenters;
    
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
        MessageId = "Classifications")]
    public interface ICustomSheetNameView : IGenericBaseView<CustomSheetNamePresenter>
    {
        string SheetName { get; set; }
    }
}
