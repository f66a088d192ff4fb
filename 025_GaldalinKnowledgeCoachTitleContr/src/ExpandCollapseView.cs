/*
 * Declares a callback passing an ExpandState together with an isExpandClick flag.
 */
using Galdalin.CommonControls;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public delegate void ExpandCollapseView(ExpandState isExpanded, bool isExpandClick);
}
