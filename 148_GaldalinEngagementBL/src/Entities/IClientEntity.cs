/*
 * Read-only client record holding identification, address and contact fields. It also has entity
 * and industry type lookups, audit staff and dates, and the client's contacts and binders. The raw
 * client, address and phone data models are exposed as well, and input arrives through Reset and
 * the untyped Handle(object request).
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IClientEntity : IComparable
    {
        ClientGuid ClientGuid { get; }
        string ClientId { get; }
        string Name { get; }
        string Name2 { get; }
        string Address { get; }
        string Address2 { get; }
        string City { get; }
        string State { get; }
        string ZipCode { get; }
        string Country { get; }
        string Phone { get; }
        string Fax { get; }
        string Url { get; }
        string PrimaryEmail { get; }
        string SecondaryEmail { get; }
        string FederalId { get; }
        string StateId { get; }

        IEntityTypeEntity EntityType { get; }
        IIndustryTypeEntity IndustryType { get; }

        IStaffEntity CreatedBy { get; }
        DateTime? CreatedDate { get; }
        IStaffEntity LastChangedBy { get; }
        DateTime? LastChangedDate { get; }

        List<IClientContactEntity> Contacts { get; }
        List<IBinderEntity> Binders { get; }

        void Reset();

        void Handle(object request);

        /// <summary>
        /// Phones come as a list of data models, so one client can have several phone rows
        /// alongside the single Phone string.
        /// </summary>
        ClientDataModel DataModel { get; }
        ClientAddressDataModel AddressDataModel { get; }
        List<ClientPhoneDataModel> PhoneDataModels { get; }
    }
}
