/*
 * Declares an empty model class that has no fields, properties or methods.
 */
namespace Galdalin.Engagement.BL.Models
{
    public class AdminViewModel
    {
	}
}
