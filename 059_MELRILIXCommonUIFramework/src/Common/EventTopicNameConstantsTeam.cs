/*
 * Holds one string constant, COPYTEAM, whose value equals its name.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class EventTopicNameConstantsTeam
    {
        public const string COPYTEAM = "COPYTEAM";
    }

}
