/*
 * Adds the public parameterless constructor to the generated Firm data contract class.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    /// <summary>
    /// Firm 
    /// </summary>				
	public partial class Firm : EntityObject
	{
        public Firm()
		{		
		}
	}	
}
