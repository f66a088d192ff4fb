/*
 * Holds the two team drop-down command strings, each equal to its name.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class OpenTeamDropDownCommands
    {
        public const string TEAMGENERAL = "TEAMGENERAL";
        public const string TEAMASSIGNMENT = "TEAMASSIGNMENT";
    }
}
