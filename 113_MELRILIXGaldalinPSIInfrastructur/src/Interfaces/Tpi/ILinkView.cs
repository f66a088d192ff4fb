/*
 * Link view with left and right client attribute grids and a grid of mapped pairs.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface ILinkView : IView
    {
        IBaseDataGrid LeftClientAttributesGrid { get; }
        IBaseDataGrid RightClientAttributesGrid { get; }

        IBaseDataGrid MappedClientAttributesGrid { get; }
    }
}
