/*
 * Named client group identified by ClientGroupGuid; unlike most entities here it does not
 * implement IComparable.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IClientGroupEntity
    {
        ClientGroupGuid Id { get; }
        string Name { get; }
        string Description { get; }
        DateTime LastChangedDate { get; }
    }
}
