using MELRILIX.Galdalin.PSI.Infrastructure.Common;
using MELRILIX.Galdalin.PSI.LinkEntities.BusinessEntities;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.LinkEntities
{
    /// <summary>
    /// Add and update report through ErrorInfo, while lookup and delete return the link contract.
    /// </summary>
    public interface ILinkEntitiesServiceContract
    {
        /// <summary>
        /// Method to add link
        /// </summary> 
        ErrorInfo AddLink(LinkBaseDataContract linkBaseDC);

        /// <summary>
        /// Method to update link
        /// </summary> 
        ErrorInfo UpdateLink(UpdateLinkDataContract updateLinkDC);

        /// <summary>
        /// Method to look-up entity from link
        /// </summary>
        LinkBaseDataContract LookupEntity(LinkBaseDataContract linkBaseDC);

        /// <summary>
        /// Method to get entity's details from link
        /// </summary>
        LinkBaseOutputCollectionDC GetEntityDetails(LinkBaseDataContract linkBaseDC);

        /// <summary>
        /// Method to delete link
        /// </summary>
        LinkBaseDataContract DeleteLink(LinkBaseDataContract linkBaseDC);

        /// <summary>
        /// Method to get entity's details from link with paging
        /// </summary>
        LinkBaseOutputCollectionDC GetEntityDetailsWithPaging(LinkBaseDataContract linkBaseDC, string sortColumn, string sortOrder, int pageIndex, int pageSize);

        /// <summary>
        /// Method to get entity's details from link with paging and search
        /// </summary>
        LinkBaseOutputCollectionDC GetEntityDetailsWithSearchandPaging(LinkBaseDataContract linkBaseDC, string sortColumn, string sortOrder, int pageIndex, int pageSize, EntityDetailsSearchParameter searchParam);
    }
}
