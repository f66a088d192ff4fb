using System.Collections.Generic;

namespace Galdalin.Engagement.API.Tab
{
    /// <summary>
    /// Contract for tab operations. Unlike the other interfaces, it reads through a request object
    /// instead of an id, and even Get returns a list. Add, update and delete each take their own
    /// request type.
    /// </summary>
    public interface ITabApi
    {
        /// <summary>
        /// Returns list of all tab
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        List<TabResponseDto> Get(IApiContext apiContext, TabRequestDto request);

        /// <summary>
        /// Adds tab
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void Add(IApiContext apiContext, TabAddRequestDto request);

        /// <summary>
        /// Updates tab
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void Update(IApiContext apiContext, TabUpdateRequestDto request);

        /// <summary>
        /// Deletes tab
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void Delete(IApiContext apiContext, TabDeleteRequestDto request);

    }
}
