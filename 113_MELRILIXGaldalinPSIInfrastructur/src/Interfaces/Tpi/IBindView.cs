/*
 * Exposes the selected worksheet name as a read-only string.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IBindView : IView
    {
        string SelectedWorkSheet { get;}
    }
}
