// DataConstants: named by 028's queries ([Log(AttributePriority = DataConstants.LogPriority)]); declared nowhere in
// the tree. The priority only orders aspects, which are not woven here.
namespace Galdalin.Engagement.Data
{
    internal static class DataConstants
    {
        public const int LogPriority = 1;
    }
}
