/*
 * Adds the public parameterless constructor to the generated UserNotLoggedIn contract class.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    /// <summary>
    /// UserNotLoggedIn 
    /// </summary>				
	public partial class UserNotLoggedIn : EntityObject
	{
        public UserNotLoggedIn()
		{		
		}
	}	
}
