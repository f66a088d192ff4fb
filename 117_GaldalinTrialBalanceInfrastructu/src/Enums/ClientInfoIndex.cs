namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Client info index must not change!<br/> 
  /// will resolve mapping problems from table to constant
  /// <remarks>if you add element, add to mapping code too</remarks>
	/// </summary>
	public enum ClientInfoIndex
	{
    /// <summary>
    /// Undefined is -1, so zero is not a valid member and an unset field holds no named value.
    /// </summary>
    Undefined = -1, 
		CLIENTNAME = 1, 
    CLIENTADDRESS1 = 2, 
    CLIENTADDRESS2 = 3, 
    CLIENTCITY = 4, 
    CLIENTSTATE = 5, 
    CLIENTZIP = 6, 
    CLIENTPHONE = 7, 
    CLIENTFAX = 8, 
    CLIENTID = 9, 
    CLIENTTYPE = 10, 
    CLIENTURL = 11, 
    CLIENTINDUSTRY = 12, 
    CLIENTFEIN = 13, 
    CLIENTSTATEID = 14, 
    CLIENTCOUNTRY = 15, 
    CLIENTNAME2 = 16, 
    PRIMARYEMAIL = 17, 
    SECONDARYEMAIL = 18, 
    /// <summary>
    /// When adding a member, give it the next number and update the table mapping as the summary
    /// says.
    /// </summary>
    CLIENTABN = 19,
    // Alias by which 019's TBSummaryClient asks for the client id.
    ClientInfo_ID = CLIENTID,
    // Aliases by which 085's name/date query (NameDateQueryExcel_NOT_YET_REFACTORED) asks for the fields above.
    Name = CLIENTNAME,
    Line1 = CLIENTADDRESS1,
    Line2 = CLIENTADDRESS2,
    City = CLIENTCITY,
    State = CLIENTSTATE,
    ZipCode = CLIENTZIP,
    Phone = CLIENTPHONE,
    Fax = CLIENTFAX,
    Index = CLIENTID,
    Ledger = CLIENTTYPE,
    Web = CLIENTURL,
    SIC = CLIENTINDUSTRY,
    FederalId = CLIENTFEIN,
    StateId = CLIENTSTATEID,
    Country = CLIENTCOUNTRY,
    CoreClientField1 = CLIENTNAME2,
    CoreClientField2 = PRIMARYEMAIL,
    CoreClientField3 = SECONDARYEMAIL,
    Abn = CLIENTABN
	}
}
