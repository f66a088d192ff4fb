/*
 * Fixed caption and message texts shown to the user, among them the confirmations asked before a
 * risk is deleted.
 */
namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public class MessageConstants
    {
        public const string Cap_NoStepsLinked = "No steps have been linked";
        public const string Msg_DeleteFinding = "Changing the type of finding will delete the risk. Are you sure you want to permanently delete this risk?";
        public const string Msg_Risk_Delete_Ps_Link = "This risk is currently linked to one or more program steps. Are you sure you want to delete this risk and remove the link to all applicable program steps?";
        public const string Msg_Caption_Text = "Knowledge Coach";
    }
}
