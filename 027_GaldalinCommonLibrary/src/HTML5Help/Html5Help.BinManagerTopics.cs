// The help topics of the admin help that 125's bin manager opens (Html5Help.GetHelpTopic takes them as the
// topic's context id). The help file's context map is not in the tree: the ids are numbered from 1 in the order
// the bin manager names them and collide with no other topic of these lists.
namespace Galdalin.CommonLibrary.HTML5Help
{
    public partial class Html5Help
    {
        public enum FBBINMGR
        {
            ecreate_wm_bin = 1,
            eedit_wm_bin = 2,
            ecreate_kc_bin = 3,
            eedit_kc_bin = 4,
            ecreate_tb_bin = 5,
            eedit_tb_bin = 6
        }

        public enum Html5HelpTopics
        {
            cBinMgrLogonCmbBins = 7
        }
    }

    public class Html5HelpProject
    {
        public enum HelpProject
        {
            SettingsforAllBins = 8
        }
    }
}
