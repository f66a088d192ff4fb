/*
 * A list of BaseWorkpaperGroup objects that adds no members of its own.
 */
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseWorkpaperGroupList : List<BaseWorkpaperGroup>
    { }
}
