/*
 * Enumerations naming title operations, installed or released title states, and title kinds.
 */
using UserRights;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public enum Operation { None, Install, Release, Unrelease, Deleted };
    public enum TitleStatus { Installed, Released, None };
    public enum TitleType { None, Financial, SingleAudit };       
}
