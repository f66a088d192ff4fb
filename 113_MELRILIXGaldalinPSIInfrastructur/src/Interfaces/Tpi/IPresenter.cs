namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for the PSI infrastructure
    /// </summary>
    public interface IPresenter
    {
        /// <summary>
        /// Gets Property the view
        /// </summary>
        IView View { get; set; }
    }
}
