namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Firm info index must not change!<br/>
  /// will resolve mapping problems from table to constant
	/// <remarks>If you add enum items, add to mapping code</remarks>
	/// </summary>
	public enum FirmInfoIndex
	{
    /// <summary>
    /// The undefined
    /// </summary>
    Undefined = -1, 
		/// <summary>
		/// Starts at 1 with -1 for undefined; an unset field holds zero, which matches no member.
		/// </summary>
		FIRMNAME = 1, 
    FIRMADDRESS1 = 2, 
    FIRMADDRESS2 = 3, 
    FIRMCITY = 4, 
    FIRMSTATE = 5, 
    FIRMZIP = 6, 
    FIRMPHONE = 7, 
    FIRMFAX = 8, 
    FIRMURL = 9, 
    FIRMCOUNTRY = 10,
    // Aliases by which 085's name/date query (NameDateQueryExcel_NOT_YET_REFACTORED) asks for the fields above.
    Name = FIRMNAME,
    Line1 = FIRMADDRESS1,
    Line2 = FIRMADDRESS2,
    City = FIRMCITY,
    State = FIRMSTATE,
    ZipCode = FIRMZIP,
    Phone = FIRMPHONE,
    Fax = FIRMFAX,
    Web = FIRMURL,
    Country = FIRMCOUNTRY
	}
}
