/*
 * Declares client operations: listing clients overall, by file room or by page; fetching one by
 * ClientGuid; adding and updating clients; and reading the entity-type and industry-type lookups
 * by short id.
 */
using System.Collections.Generic;

using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Client
{
    public interface IClientApi
    {
        List<ClientResponseDto> GetAll(IApiContext apiContext);

        List<ClientResponseDto> GetAll(IApiContext apiContext, FileRoomGuid fileroomGuid);

        ClientResponseDto Get(IApiContext apiContext, ClientGuid key);

        /// <summary>
        /// Add and Update take the same ClientRequestDto type.
        /// </summary>
        void Add(IApiContext apiContext, ClientRequestDto request);

        void Update(IApiContext apiContext, ClientRequestDto request);

        List<ClientEntityTypeResponseDto> GetAllClientEntityTypes(IApiContext apiContext);

        ClientEntityTypeResponseDto GetClientEntityType(IApiContext apiContext, short entityId);

        List<ClientIndustryTypeResponseDto> GetAllClientIndustryTypes(IApiContext apiContext);

        ClientIndustryTypeResponseDto GetClientIndustryType(IApiContext apiContext, short industryId);

        List<ClientResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize);
    }
}
