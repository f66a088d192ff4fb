/*
 * Callback signatures; OnExpandClick receives a panel's new height and whether its data panel is
 * visible.
 */
namespace Galdalin.CommonControls
{
	public delegate void linkClick();
	public delegate void linkDescClick();
	public delegate void OnExpandClick(int controlHeight, bool bvisible);
}
