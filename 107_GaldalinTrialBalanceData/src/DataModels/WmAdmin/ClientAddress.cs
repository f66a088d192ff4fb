/*
 * Holds one client address record as a mutable object: fourteen private fields, each exposed
 * through a public property whose getter returns the field and whose setter stores the incoming
 * value unchanged. There is no constructor, validation, normalization or change tracking, so every
 * property starts at its type's default and callers must fill in and check the values themselves.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
   public class ClientAddress
   {
      private System.Guid _clientaddressguid;
      /// <summary>
      /// Nullable, so a new instance holds null here until it is set, whereas the other value-type
      /// fields start at their type defaults.
      /// </summary>
      private short? _addresstypeid;
      private System.Guid _clientguid;
      /// <summary>
      /// Every string field starts as null rather than empty, and no setter trims input or replaces
      /// null.
      /// </summary>
      private string _street1;
      private string _street2;
      private string _aptnum;
      private string _city;
      /// <summary>
      /// Province and state are independent fields: writing one never clears or copies into the
      /// other, so both can hold values at the same time.
      /// </summary>
      private string _province;
      private string _state;
      private string _zip;
      private string _country;
      /// <summary>
      /// Starts as false; nothing in this class keeps this flag consistent across several
      /// addresses.
      /// </summary>
      private bool _defaultflag;
      private short _dbflag;
      /// <summary>
      /// Starts at DateTime.MinValue and is never stamped automatically.
      /// </summary>
      private System.DateTime _lastchangeddate;


      /// <value>
      /// Type: <c>System.Guid</c>
      /// </value>
      public System.Guid clientaddressguid
      {
         get
         {
             return this._clientaddressguid;
         }
         set
         {
             this._clientaddressguid = value;
         }
}

      /// <value>
      /// Type: <c>System.Nullable&lt;short&gt;</c>
      /// </value>
      public System.Nullable<short> addresstypeid
      {
         get
         {
             return this._addresstypeid;
         }
         // Accepts null as well as any short value.
         set
         {
             this._addresstypeid = value;
         }
}

      /// <value>
      /// Type: <c>System.Guid</c>
      /// </value>
      public System.Guid clientguid
      {
         get
         {
             return this._clientguid;
         }
         set
         {
             this._clientguid = value;
         }
}

      /// <value>
      /// Type: <c>string</c>
      /// </value>
      public string street1
      {
         get
         {
             return this._street1;
         }
         set
         {
             this._street1 = value;
         }
}

      /// <value>
      /// Type: <c>string</c>
      /// </value>
      public string street2
      {
         get
         {
             return this._street2;
         }
         set
         {
             this._street2 = value;
         }
}

      /// <value>
      /// Type: <c>string</c>
      /// </value>
      public string AptNum
      {
         // The property names mix casing (AptNum, City, Zip beside lowercase names) while all
         // backing fields are lowercase, so reflection by property name sees exactly these
         // casings.
         get
         {
             return this._aptnum;
         }
         set
         {
             this._aptnum = value;
         }
}

      /// <value>
      /// Type: <c>string</c>
      /// </value>
      public string City
      {
         get
         {
             return this._city;
         }
         set
         {
             this._city = value;
         }
}

      /// <value>
      /// Type: <c>string</c>
      /// </value>
      public string province
      {
         get
         {
             return this._province;
         }
         set
         {
             this._province = value;
         }
}

      /// <value>
      /// Type: <c>string</c>
      /// </value>
      public string state
      {
         get
         {
             return this._state;
         }
         set
         {
             this._state = value;
         }
}

      /// <value>
      /// Type: <c>string</c>
      /// </value>
      public string Zip
      {
         get
         {
             return this._zip;
         }
         set
         {
             this._zip = value;
         }
}

      /// <value>
      /// Type: <c>string</c>
      /// </value>
      public string country
      {
         get
         {
             return this._country;
         }
         set
         {
             this._country = value;
         }
}

      /// <value>
      /// Type: <c>bool</c>
      /// </value>
      public bool defaultflag
      {
         get
         {
             return this._defaultflag;
         }
         set
         {
             this._defaultflag = value;
         }
}

      /// <value>
      /// Type: <c>short</c>
      /// </value>
      public short dbflag
      {
         get
         {
             return this._dbflag;
         }
         // Any short value is stored, including negative numbers, because there is no range check.
         set
         {
             this._dbflag = value;
         }
}

      /// <value>
      /// Type: <c>System.DateTime</c>
      /// </value>
      public System.DateTime lastchangeddate
      {
         get
         {
             return this._lastchangeddate;
         }
         // Changing other properties does not refresh this value, and an assigned DateTime keeps
         // whatever Kind it already had.
         set
         {
             this._lastchangeddate = value;
         }
}
   }
}
