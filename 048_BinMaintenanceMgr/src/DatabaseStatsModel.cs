namespace BinMaintenanceMgr
{
    /// <summary>
    /// BR:5leGUOfjDE2my9DsHUUxkw
    ///     
    /// Purpose:        Enumerates the types of Database.
    /// </summary>
    public enum DatabaseType
    {        
        /// <summary>
        /// The member name appears in the failure message text, so renaming it changes what users
        /// see.
        /// </summary>
        WM,
        TB,
        KC
    }

    /// <summary>
    /// BR:CBDA5B528A314FE69BDD37F47D47CC01
    ///     
    /// Purpose:        Enumerates the location of Database.
    /// </summary>
    public enum DatabaseLocation
    {
        /// <summary>
        /// The member name appears in the failure message text. Central also selects the Central
        /// admin database names and limits the KC index rebuild to the active bin.
        /// </summary>
        Local,
        Central
    }   // end of enum DatabaseLocation
}
