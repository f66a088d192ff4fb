/*
 * Represents one entry of a context menu, filled from XML and tied to an Office command bar
 * control. Its Tag encodes the command it stands for. Command turns that tag into a
 * ContextMenuCommands value, and CheckState uses it to ask the Word facade whether the entry is
 * enabled. MenuItemClicked has the CommandBarButton Click signature and raises
 * ContextMenuItemClicked with this item, which the owning ContextMenu forwards. For a popup
 * control, WordCommandBarControl exposes its child controls.
 */
using System;
using System.Drawing;
using Microsoft.Office.Core;
using System.Xml.Serialization;

using Galdalin.KnowledgeCoach.Interface;
using stdole;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word  {
    public partial class ContextMenuItem : IWordCommandBar {

        private CommandBarControl _commandBarControl;
        private string _text;
        private int _faceId;
        private string _tag;
        private string _iconName;
        private string _clickCommandHandler;
        object missing = System.Type.Missing;

        #region Proeprties

        /// <summary>
        /// Left out of the XML; the owning ContextMenu assigns it before initializing the item.
        /// </summary>
        [XmlIgnore]
        public Galdalin.KnowledgeCoach.VstoFacade.FacadeWord Word {
            get;
            set;
        }

        public string Name { get; set; }
        public string Text {
            get { return _text; }
            set { _text = value; }
        }
        public int FaceId {
            get { return _faceId; }
            set { _faceId = value; }
        }
        public string Tag {
            get { return _tag; }
            set { _tag = value; }
        }
        public string IconName {
            get { return _iconName; }
            set { _iconName = value; }
        }
        public string ClickCommandHandler {
            get { return _clickCommandHandler; }
            set { _clickCommandHandler = value; }
        }
        public ContextMenuItem[] SubMenus {
            get;
            set;
        }
        public ContextMenuCommands Command {
            get {
                // Strips Name plus an underscore from the tag and parses the rest as a
                // ContextMenuCommands name, ignoring case; for example, Name X and Tag X_Open give
                // Open. Replace removes every occurrence, not just the prefix, and an unmatched
                // name makes Enum.Parse throw.
                string commandName = _tag.Replace(Name + "_", "");
                return (ContextMenuCommands)Enum.Parse(typeof(ContextMenuCommands), commandName, true);
            }
        }
        #endregion

        public void CheckState() {
            // Skipped until a command bar control exists; Word must be set, because it decides the
            // enabled state.
            if (_commandBarControl != null) {
                _commandBarControl.Enabled = Word.GetMenuCommandEnbledState(Command);
            }
        }

        void item_ContextMenuItemClicked(ContextMenuItem item) {
            using (new FunctionTimer(item.Text)) {
                try {
                    if (ContextMenuItemClicked != null) {
                        ContextMenuItemClicked(item);
                    }
                } catch (Exception ex) {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// CancelDefault is left unchanged, and the timer is labelled with the button caption.
        /// </summary>
        private void MenuItemClicked(CommandBarButton Ctrl, ref bool CancelDefault) {
            using (new FunctionTimer(Ctrl.Caption)) {
                try {
                    if (ContextMenuItemClicked != null) {
                        ContextMenuItemClicked(this);
                    }
                } catch (Exception ex) {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Predicate that compares a control's Tag with this item's tag using ordinal string
        /// equality.
        /// </summary>
        bool MatchesTag(CommandBarControl p) {
            return p.Tag == _tag;
        }

        bool MatchesPopupTag(CommandBarControl p) {
            return p.Tag == _tag;
        }

        #region GetImage Method
        /// <summary>
        /// Converts a resource image to IPictureDisp, the picture type Office command bar buttons
        /// take; a failure is traced and rethrown.
        /// </summary>
        private static IPictureDisp getImage(string iconName) {
            IPictureDisp picture = null;

            try {
                picture = VstoUtils.ImageToPictureDisp(ResourceHelper.GetImage(iconName));
            } catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return picture;
        }

        private Image GetImageFromResourceFile(string imageName) {
            try {
                return ResourceHelper.GetImage(imageName);
            } catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        public CommandBarControls WordCommandBarControl {
            get {
                // Only a popup control has child controls; a plain button yields null.
                if (_commandBarControl is CommandBarPopup)
                    return (_commandBarControl as CommandBarPopup).Controls;
                return null;
            }
        }

        public event MenuItemClickedEventHandler ContextMenuItemClicked;
    }
}
