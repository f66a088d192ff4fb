namespace Galdalin.TrialBalance.Infrastructure.Interfaces
{
	/// <summary>
	/// Progress bar interface.
	/// </summary>
	public interface IProgressBar
	{
		/// <summary>
		/// Shows the bar.
		/// </summary>
		void ShowBar();
		/// <summary>
		/// Updates the bar.
		/// </summary>
		/// <param name="percent">Percent.</param>
		void UpdateBar(int percent);
		/// <summary>
		/// Unload The Bar.
		/// </summary>
		void UnloadBar();
    /// <summary>
    /// Resets the progress range.
    /// </summary>
    /// <param name="maxItems">Maximum Items</param>
    void ResetRange(int maxItems = 1);
    /// <summary>
    /// Increments the value by the defined step size i.e., 1.
    /// </summary>
    void Increment();
  }
}
