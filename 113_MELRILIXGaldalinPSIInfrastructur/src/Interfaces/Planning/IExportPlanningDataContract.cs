namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Planning
{
	/// <summary>
	/// Client identity, spouse and address values for planning export, all held as strings.
	/// </summary>
	public interface IExportPlanningDataContract
	{
		/// <summary>
		/// Foundation ClientID
		/// </summary>
		/// <value>The client ID.</value>
		string ClientID { get; set; }
		/// <summary>
		/// EIN or SocialSecurityID
		/// </summary>
		/// <value>The ein or SSN.</value>
		string EinOrSsn { get; set; }
		/// <summary>
		/// Gets or sets the spouse ein or SSN.
		/// </summary>
		/// <value>The spouse ein or SSN.</value>
		string SpouseEinOrSsn { get; set; }
		/// <summary>
		/// Gets or sets the name of the first.
		/// </summary>
		/// <value>The name of the first.</value>
		string FirstName { get; set; }
		/// <summary>
		/// Gets or sets the name of the last.
		/// </summary>
		/// <value>The name of the last.</value>
		string LastName { get; set; }
		/// <summary>
		/// Gets or sets the name of the spouse first.
		/// </summary>
		/// <value>The name of the spouse first.</value>
		string SpouseFirstName { get; set; }
		/// <summary>
		/// Gets or sets the name of the spouse last.
		/// </summary>
		/// <value>The name of the spouse last.</value>
		string SpouseLastName { get; set; }
		/// <summary>
		/// Gets or sets the street.
		/// </summary>
		/// <value>The street.</value>
		string Street { get; set; }
		/// <summary>
		/// Gets or sets the city.
		/// </summary>
		/// <value>The city.</value>
		string City { get; set; }
		/// <summary>
		/// Gets or sets the preparer.
		/// </summary>
		/// <value>The preparer.</value>
		string Preparer { get; set; }
		/// <summary>
		/// Gets or sets the source year system.
		/// </summary>
		/// <value>The source year system.</value>
		string SourceYearSystem { get; set; }
	}
}
