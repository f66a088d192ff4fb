using System.Linq;
using Microsoft.Office.Core;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

namespace Galdalin.KnowledgeCoach.Word
{
    public partial class ContextMenuItem
    {
        /// <summary>
        /// Puts the item on its parent's command bar (declared nowhere in the tree): the control of the item's tag is
        /// reused when the bar already has it, else a button (a popup when the item has sub-menus) is added with the
        /// item's caption, face, picture and tag; a click raises ContextMenuItemClicked; sub-menus go on the popup.
        /// </summary>
        public void Initialize(IWordCommandBar parent)
        {
            bool hasSubMenus = SubMenus != null && SubMenus.Length > 0;
            _commandBarControl = parent.WordCommandBarControl.OfType<CommandBarControl>().FirstOrDefault(MatchesTag);
            if (_commandBarControl == null)
            {
                _commandBarControl = parent.WordCommandBarControl.Add(hasSubMenus ? MsoControlType.msoControlPopup : MsoControlType.msoControlButton,
                    System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
                _commandBarControl.Caption = Text;
                _commandBarControl.Tag = Tag;
                CommandBarButton button = _commandBarControl as CommandBarButton;
                if (button != null)
                {
                    if (FaceId != 0)
                        button.FaceId = FaceId;
                    if (!string.IsNullOrEmpty(IconName))
                        button.Picture = getImage(IconName);
                }
            }
            CommandBarButton clickable = _commandBarControl as CommandBarButton;
            if (clickable != null)
                clickable.Click += new _CommandBarButtonEvents_ClickEventHandler(MenuItemClicked);
            if (hasSubMenus)
            {
                foreach (ContextMenuItem item in SubMenus)
                {
                    item.Word = Word;
                    item.Initialize(this);
                    item.ContextMenuItemClicked += new MenuItemClickedEventHandler(item_ContextMenuItemClicked);
                }
            }
        }
    }
}
