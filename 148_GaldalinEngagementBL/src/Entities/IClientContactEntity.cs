/*
 * Read-only contact person for a client, with name, job, phone, email and personal fields plus a
 * Deleted flag.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IClientContactEntity : IComparable
    {
        ClientContactGuid ClientContactGuid { get; }
        /// <summary>
        /// The IEntityFactory.CreateClientContact overloads supply this owner, since each takes the
        /// IClientEntity alongside the guid or data model.
        /// </summary>
        IClientEntity Client { get; }
        string Title { get; }
        string LastName { get; }
        string FirstName { get; }
        string Position { get; }
        string Department { get; }
        string Phone { get; }
        string Extension { get; }
        string Fax { get; }
        string Email { get; }
        DateTime? Birthday { get; }
        string Spouse { get; }
        string Memo { get; }
        bool Deleted { get; }
    }
}
