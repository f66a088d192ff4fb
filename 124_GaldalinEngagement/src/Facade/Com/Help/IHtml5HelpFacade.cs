/*
 * Declares two COM-visible help calls, each taking an integer topic id and returning nothing.
 */
namespace Galdalin.Engagement.Facade.Com.Help {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("55BB02D9-BA29-43B2-AC64-BE9EB53F112C")]
    public interface IHtml5HelpFacade {
        void GetAdminHelpTopic(int helpTopicId);
        void GetWmHelpTopic(int helpTopicId);
    }
}
