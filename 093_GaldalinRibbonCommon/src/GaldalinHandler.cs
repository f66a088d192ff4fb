using Microsoft.Office.Core;

namespace Galdalin.Ribbon.Common
{
	/// <summary>
	/// Ribbon UI event handler callback delegate.
	/// </summary>
	/// <param name="ribbonControl">Ribbon control associated with the event.</param>
	/// <param name="ribbonData">Ribbon item data associated with the event.</param>
	/// <param name="ribbonManager">The Ribbon manager associated with the event.</param>
	public delegate void ButtonEventHandler(RibbonData ribbonData, IRibbonControl ribbonControl, RibbonManager ribbonManager);

	/// <summary>
	/// Ribbon UI event handler callback for the Combo Box ribbon item.
	/// </summary>
	/// <param name="ribbonData">Ribbon item data associated with the event.</param>
	/// <param name="ribbonControl">Ribbon control associated with the event.</param>
	/// <param name="ribbonManager">The Ribbon manager associated with the event.</param>
	/// <param name="ribbonComboData">ComboBox Ribbon item's data associated with the event.</param>
	/// <param name="ribbonItemIndex">Ribbon item's index of the ribbon data associated with the event.</param>
	public delegate void ComboEventHandler(RibbonData ribbonData, IRibbonControl ribbonControl, RibbonManager ribbonManager, ComboData ribbonComboData, int ribbonItemIndex);

	/// <summary>
	/// Ribbon UI event handler callback for the Gallery ribbon item.
	/// </summary>
	/// <param name="ribbonData">Ribbon item data associated with the event.</param>
	/// <param name="ribbonControl">Ribbon control associated with the event.</param>
	/// <param name="ribbonManager">The Ribbon manager associated with the event.</param>
	/// <param name="rGalleryItemID">The Gallery item's ID associated with the event.</param>
	/// <param name="rGalleryItemIndex">The Gallery item's index associated with the event</param>
	public delegate void GalleryEventHandler(RibbonData ribbonData, IRibbonControl ribbonControl, RibbonManager ribbonManager, string rGalleryItemID, int rGalleryItemIndex);

	/// <summary>
	/// Ribbon UI event handler callback for the Tick Marks ribbon item.
	/// </summary>
	/// <param name="ribbonData">Ribbon item data associated with the event.</param>
	/// <param name="ribbonControl">Ribbon control associated with the event.</param>
	/// <param name="ribbonManager">The Ribbon manager associated with the event.</param>
	public delegate void TickMarkEventHandler(TickData ribbonData, IRibbonControl ribbonControl, RibbonManager ribbonManager);

	/// <summary>
	/// Ribbon UI event handler callback for the Period items.
	/// </summary>
	/// <param name="ribbonData">Ribbon item data associated with the event.</param>
	/// <param name="ribbonControl">Ribbon control associated with the event.</param>
	/// <param name="ribbonManager">The Ribbon manager associated with the event.</param>
	/// <param name="period">Period index item selected.</param>
	public delegate void PeriodEventHandler(RibbonData ribbonData, IRibbonControl ribbonControl, RibbonManager ribbonManager, int period);

	/// <summary>
	/// Callback for a toggle ribbon item; state is the toggle's pressed state after the click,
	/// passed with the same ribbon data, control and manager as the other handlers.
	/// </summary>
	public delegate void ToggleEventHandler(RibbonData ribbonData, IRibbonControl ribbonControl, RibbonManager ribbonManager, bool state);
}
