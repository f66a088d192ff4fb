/*
 * List whose CreateObject override produces KTEntityCategory items instead of base entities.
 */
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Model
{
    public class KTEntityCategoryList : KTEntityList
    {
        public override KTEntity CreateObject()
        {
            return new KTEntityCategory();
        }
    }
}
