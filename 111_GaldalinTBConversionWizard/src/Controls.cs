/*
 * Names six controls with fixed integers 0 to 5; the default value is Status.
 */
namespace Galdalin.TB.Conversion.Wizard
{
	public enum Controls
	{
		Status =0,
		Type =1,
		LeadPartner =2,
		FileRoom =3,
		ClientGroup =4,
		Client =5
	}
}
