/*
 * List whose CreateObject override produces KTEntityTemplate items instead of base entities.
 */
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Model
{
    public class KTEntityTemplateList : KTEntityList
    {
        public override KTEntity CreateObject()
        {
            return new KTEntityTemplate();
        }
    }
}
