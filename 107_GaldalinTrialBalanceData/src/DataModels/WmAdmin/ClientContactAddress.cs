using System;
using System.Data.Common;

// ReSharper disable All
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// Postal address owned by one client contact through clientcontactguid. This class does not
    /// check that only one address per contact has bdefault set.
    /// </summary>
    public class ClientContactAddress
    {
        /// <summary>
        /// The Address GUID 
        /// </summary>		
        public Guid addressguid { get; set; }
        /// <summary>
        /// The ClientContact GUID to associate this Address with
        /// </summary>		
        public Guid clientcontactguid { get; set; }
        /// <summary>
        /// The type of this address.  This is a reference to a ContactAddressType lookup.
        /// </summary>		
        public short addresstypeid { get; set; }
        /// <summary>
        /// Street address line 1
        /// </summary>		
        public string street1 { get; set; }
        /// <summary>
        /// Street address line 2
        /// </summary>		
        public string street2 { get; set; }
        /// <summary>
        /// Apartment #
        /// </summary>		
        public string aptnum { get; set; }
        public string city { get; set; }
        
        /// <summary>
        /// Province and state are separate properties; this class does not require that only one of
        /// them is filled.
        /// </summary>
        public string province { get; set; }
        
        public string state { get; set; }
        
        public string zip { get; set; }
        
        public string country { get; set; }
        /// <summary>
        /// If this address is the default address / main address for the clientcontactguid.
        /// </summary>		
        public bool bdefault { get; set; }
        /// <summary>
        /// Operation to perform on save, as on ClientGroup.DBFlag. It starts at 0 and nothing here
        /// checks its range, so the code that saves the record decides what each value means.
        /// </summary>
        public short dbflag { get; set; }
        public DateTime lastchangeddate { get; set; }

        /// <summary>
        /// Leaves every property at its default: Guids are Guid.Empty, strings are null, bdefault
        /// is false and lastchangeddate is DateTime.MinValue until set.
        /// </summary>
        public ClientContactAddress() { }
    }

    /// <summary>
    /// Phone number owned by one client contact. Nothing here keeps bdefault unique per contact.
    /// </summary>
    public class ClientContactPhone
    {
        /// <summary>
        /// ClientContactPhone GUID
        /// </summary>		
        public Guid phoneguid { get; set; }
        /// <summary>
        /// ClientContactPhoneType this ClientContactPhoneGuid refers to.
        /// </summary>		
        public short phonetypeid { get; set; }
        /// <summary>
        /// ClientContact that this Phone number is set at.
        /// </summary>		
        public Guid clientcontactguid { get; set; }
        /// <summary>
        /// ClientContact's Phone number.
        /// </summary>		
        public string phonenumber { get; set; }
        /// <summary>
        /// Extension for the phone number.
        /// </summary>		
        public string extension { get; set; }
        /// <summary>
        /// If this phone number is the default one for the clientcontactguid.
        /// </summary>		
        public bool bdefault { get; set; }
        /// <summary>
        /// Operation to perform on save; it starts at 0 and has no range check here.
        /// </summary>
        public short dbflag { get; set; }
        public DateTime lastchangeddate { get; set; }

        /// <summary>
        /// All properties keep their default values, including Guid.Empty for both identifiers.
        /// </summary>
        public ClientContactPhone() { }
    }

    public class ClientGroup
    {
        /// <summary>
        /// The underlying database id for the ClientGroup which uniquely identifies this record.  A GUID by nature is globally unique.  This becomes the primary key for this DataModel.
        /// </summary>		
        public Guid ClientGroupGuid { get; set; }
        /// <summary>
        /// ClientGroup full name
        /// </summary>		
        public string Name { get; set; }
        /// <summary>
        /// Description of the ClientGroup
        /// </summary>		
        public string Description { get; set; }
        /// <summary>
        /// Last modified datetime
        /// </summary>		
        public DateTime lastchangeddate { get; set; }
        /// <summary>
        /// Operation to perform on save
        /// </summary>		
        public short DBFlag { get; set; }

        /// <summary>
        /// ClientGroupGuid stays Guid.Empty until set, so a new group has no usable key until one
        /// is assigned.
        /// </summary>
        public ClientGroup() { }
    }
}
