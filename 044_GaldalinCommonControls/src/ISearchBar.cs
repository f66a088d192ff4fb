using System.Windows.Forms;

namespace Galdalin.CommonControls
{
	#region Delegates

	/// <summary>
	/// Text changed event handler delegate
	/// </summary>
	public delegate void TextChangedEvent();

	/// <summary>
	/// Search Box clear button click event handler delegate
	/// </summary>
	public delegate void SearchClearClickEvent();

    #endregion Delegates
}
