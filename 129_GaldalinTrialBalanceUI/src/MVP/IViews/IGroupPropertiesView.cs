/*
 * Declares the properties dialog for one group. It holds the index and description text, account
 * class and ratio class ids, an option code and a send-to-tax flag. Each of these has its own
 * enable or show switch, and a warning can be shown.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using Presenters;
    using UIUtils;
    using BL.Models.VB6;

    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
        MessageId = "Classifications")]
    public interface IGroupPropertiesView : IGenericBaseView<GroupPropertiesPresenter>
    {
        string Text { get; set; }
        string IndexText { get; set; }
        string DescriptionText { get; set; }
        int AccountClassID { get; set; }
        int RatioClassID { get; set; }
        /// <summary>
        /// Read-only, unlike AccountClassID and RatioClassID, which can also be set.
        /// </summary>
        int RatioClass_AccountClassID { get; }
        string OptionCodeText { get; set; }
        bool SendToTax { get; set; }

        DataSet OptionCodeDataSource { set; }
        DataSet AccountClassDataSource { set; }
        DataSet RatioClassDataSource { set; }

        void EnableSendToTax(bool enable);
        void EnableOptionCode(bool enable);
        void EnableTextControls(bool enable);
        void EnableRatioClass(bool enable);
        void ShowOptionCode(bool visible);
        void ShowSendToTax(bool visible);
        /// <summary>
        /// Only toggles the warning's visibility; the warning's content belongs to the view.
        /// </summary>
        void ShowWarning(bool visible);
    }
}
