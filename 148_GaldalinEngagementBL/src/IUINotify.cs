namespace Galdalin.Engagement.BL
{
	/// <summary>
	/// Marks the user interface's notifier (070's UINotify); it has no members.
	/// </summary>
	public interface IUINotify
	{
	}
}
