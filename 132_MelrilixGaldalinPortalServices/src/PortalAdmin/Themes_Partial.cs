/*
 * Supplies the public parameterless constructor for the generated Themes data contract.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    /// <summary>
    /// Themes 
    /// </summary>				
	public partial class Themes : EntityObject
	{
        public Themes()
		{		
		}
	}	
}
