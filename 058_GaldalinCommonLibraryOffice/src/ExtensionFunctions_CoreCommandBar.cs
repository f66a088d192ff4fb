/*
 * Extension methods on an Office CommandBar that find, change, add and remove its controls without
 * letting a missing bar or control stop the caller. The three lookup methods catch every exception
 * and return null. Each other method builds on one of them: it returns early, or returns null,
 * when the bar is null or the control is not found, and otherwise sets the property. The add
 * methods first look up an existing control by caption, or by id for built-in buttons, and return
 * it if it has the expected type, so repeated calls do not add duplicates.
 */
using Microsoft.Office.Core;
using Galdalin.CommonLibrary.Drawing;
using Galdalin.CommonLibrary.IO;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Linq;

namespace Galdalin.CommonLibrary.Office
{
    /// <summary>
    /// Microsoft.Office.Core.CommandBar 功能增擴
    /// </summary>
    public static class ExtensionFunctions_CoreCommandBar
    {
        #region Safely

        /// <summary>
        /// 安全的取得 CommandBarControl
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        [Log]
        [LogIgnoreException]
        public static CommandBarControl GetCommandBarControlSafely(this CommandBar commandBar, string caption)
        {
            // A null bar and a caption that the Controls indexer rejects both end up as null, the
            // first through the explicit check and the second through the catch, so callers need
            // only a null test.
            try
            {
                if (commandBar == null)
                {
                    return null;
                }
                return commandBar.Controls[caption];
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 安全的取得 CommandBarControl
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        [Log]
        [LogIgnoreException]
        public static CommandBarControl GetCommandBarControlSafely(this CommandBar commandBar, int index)
        {
            // Unlike the caption overload there is no null check on the bar; a null bar throws
            // inside the try and the catch turns it into null, as it does for any index the
            // indexer rejects.
            try
            {
                return commandBar.Controls[index];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 安全的取得 CommandBarControl
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        [Log]
        [LogIgnoreException]
        public static CommandBarControl GetCommandBarControlByIdSafely(this CommandBar commandBar, int id)
        {
            try
            {
                // Returns the first control, in collection order, whose Id matches, or null when
                // none does; any failure while enumerating is caught and also gives null.
                return commandBar.Controls.OfType<CommandBarControl>().FirstOrDefault(c => c.Id == id);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 安全的啟用/禁用控制項
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <param name="enabled"></param>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static void EnableCommandBarControlSafely(this CommandBar commandBar, string caption, bool enabled)
        {
            if(commandBar == null)
            {
                return;
            }

            // The caption lookup swallows its own errors, so a caption that matches nothing
            // reaches the null check below and the method simply returns.
            var control = GetCommandBarControlSafely(commandBar, caption);
            if(control == null)
            {
                return;
            }

            // The property is written only when it differs, so a call that asks for the current
            // state makes no property set on the control.
            if(control.Enabled != enabled)
            {
                control.Enabled = enabled;
            }
        }

        /// <summary>
        /// 安全的顯示/隱藏控制項
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <param name="visible"></param>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static void ShowCommandBarControlSafely(this CommandBar commandBar, string caption, bool visible)
        {
            if (commandBar == null)
            {
                return;
            }

            // This follows the same steps as the enable method: look up by caption, return early
            // on a missing control, and write Visible only when it changes.
            var control = GetCommandBarControlSafely(commandBar, caption);
            if (control == null)
            {
                return;
            }

            if (control.Visible != visible)
            {
                control.Visible = visible;
            }
        }

        /// <summary>
        /// 安全的啟用/禁用控制項
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="index"></param>
        /// <param name="enabled"></param>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static void EnableCommandBarControlSafely(this CommandBar commandBar, int index, bool enabled)
        {
            if (commandBar == null)
            {
                return;
            }

            // The index lookup returns null for a bad index, which stops here without touching any
            // control.
            var control = GetCommandBarControlSafely(commandBar, index);
            if (control == null)
            {
                return;
            }

            if (control.Enabled != enabled)
            {
                control.Enabled = enabled;
            }
        }

        /// <summary>
        /// 安全的設定按鈕狀態
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <param name="state"></param>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static void SetCommandBarButtonStateSafely(this CommandBar commandBar, string caption, MsoButtonState state)
        {
            if (commandBar == null)
            {
                return;
            }

            // The cast filters out controls that are not buttons, so a caption that names a popup
            // or combo box is silently ignored.
            var btn = GetCommandBarControlSafely(commandBar, caption) as CommandBarButton;
            if(btn == null)
            {
                return;
            }

            // Unlike the enable and visible methods, State is assigned even when it already equals
            // the requested value.
            btn.State = state;
        }

        /// <summary>
        /// 安全的設定按鈕事件
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <param name="onAction"></param>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static void SetCommandBarControlOnActionSafely(this CommandBar commandBar, string caption, string onAction)
        {
            if (commandBar == null)
            {
                return;
            }

            var control = GetCommandBarControlSafely(commandBar, caption);
            if (control == null)
            {
                return;
            }

            // The name is compared first so that an unchanged OnAction value is not written again.
            if(control.OnAction != onAction)
            {
                control.OnAction = onAction;
            }
        }

        /// <summary>
        /// 安全的新增 CommandBarButton
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <param name="onAction"></param>
        /// <param name="parameter"></param>
        /// <param name="toolTip"></param>
        /// <param name="buttonStyle"></param>
        /// <param name="picturePath"></param>
        /// <param name="maskPath"></param>
        /// <param name="beginGroup"></param>
        /// <returns></returns>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static CommandBarButton AddCommandBarButtonSafely(this CommandBar commandBar, string caption, string onAction = "", string parameter = "", string toolTip = "", MsoButtonStyle buttonStyle = MsoButtonStyle.msoButtonCaption, string picturePath = null, string maskPath = null, bool beginGroup = false)
        {
            if (commandBar == null)
            {
                return null;
            }

            // If a control with this caption exists but is not a button, the cast gives null and a
            // second control with the same caption is added below.
            var command = GetCommandBarControlSafely(commandBar, caption) as CommandBarButton;
            if(command != null)
            {
                return command;
            }

            // Controls.Add with only a type creates a new button on this bar, and every property
            // below is then set on that new control.
            command = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton);
            command.Caption = caption;
            command.TooltipText = toolTip;
            command.OnAction = onAction;
            command.Parameter = parameter;
            command.BeginGroup = beginGroup;
            // A picture is used only when its path is non-empty and the file exists; a missing
            // file falls through to the else branch without an error.
            if (!string.IsNullOrEmpty(picturePath)
                && System.IO.File.Exists(picturePath))
            { 
                command.Picture = ImageHelper.FromPathThroughMemoryStream(picturePath).GetIPictureDisp();
                // The mask is considered only once a picture is loaded, so a mask path without a
                // valid picture path is ignored.
                if(!string.IsNullOrEmpty(maskPath)
                    && System.IO.File.Exists(maskPath))
                {
                    command.Mask = ImageHelper.FromPathThroughMemoryStream(maskPath).GetIPictureDisp();
                }
                // With a picture present, the default caption-only style is promoted so the image
                // shows: a valid picturePath with buttonStyle left at msoButtonCaption gives
                // msoButtonIconAndCaption, while an explicit msoButtonIcon is kept as it is.
                command.Style = buttonStyle == MsoButtonStyle.msoButtonCaption ? MsoButtonStyle.msoButtonIconAndCaption : buttonStyle;
            }
            else
            {
                // Without a usable picture, the requested style is applied unchanged, even if it
                // is an icon style.
                command.Style = buttonStyle;
            }

            return command;
        }

        /// <summary>
        /// 安全的新增 CommandBarPopup
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <param name="onAction"></param>
        /// <param name="parameter"></param>
        /// <param name="toolTip"></param>
        /// <param name="beginGroup"></param>
        /// <returns></returns>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static CommandBarPopup AddCommandBarPopupSafely(this CommandBar commandBar, string caption, string onAction = "", string parameter = "", string toolTip = "", bool beginGroup = false)
        {
            if (commandBar == null)
            {
                return null;
            }

            // Only an existing popup is reused; a button with the same caption fails the cast, and
            // a new popup is created next to it.
            var command = GetCommandBarControlSafely(commandBar, caption) as CommandBarPopup;
            if (command != null)
            {
                return command;
            }

            command = (CommandBarPopup)commandBar.Controls.Add(MsoControlType.msoControlPopup);
            command.Caption = caption;
            command.TooltipText = toolTip;
            command.OnAction = onAction;
            command.Parameter = parameter;
            command.BeginGroup = beginGroup;

            return command;
        }

        /// <summary>
        /// 安全的新增 CommandBarComboBox 給 TextBox 使用
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <param name="toolTip"></param>
        /// <param name="beginGroup"></param>
        /// <returns></returns>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static CommandBarComboBox AddCommandBarTextBoxSafely(this CommandBar commandBar, string caption, string toolTip = "", bool beginGroup = false)
        {
            if (commandBar == null)
            {
                return null;
            }

            // 取出目前的控制項
            var control = GetCommandBarControlSafely(commandBar, caption) as CommandBarComboBox;
            // Edit boxes and dropdowns both come back as CommandBarComboBox, so an existing
            // dropdown with this caption is returned here as if it were the text box.
            if (control != null)
            {
                return control;
            }

            // An msoControlEdit control is reached through the CommandBarComboBox interface, which
            // is why a text box is cast to that type.
            control = (CommandBarComboBox)commandBar.Controls.Add(MsoControlType.msoControlEdit);
            control.Caption = caption;
            control.TooltipText = toolTip;
            control.BeginGroup = beginGroup;

            return control;
        }

        /// <summary>
        /// 安全的新增 CommandBarComboBox 給 DropdownBox 使用
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        /// <param name="onAction"></param>
        /// <param name="toolTip"></param>
        /// <param name="beginGroup"></param>
        /// <returns></returns>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static CommandBarComboBox AddCommandBarComboBoxSafely(this CommandBar commandBar, string caption, string onAction = "", string toolTip = "", bool beginGroup = false)
        {
            if (commandBar == null)
            {
                return null;
            }

            // 取出目前的控制項
            var control = GetCommandBarControlSafely(commandBar, caption) as CommandBarComboBox;
            // The reverse also holds: an edit box that AddCommandBarTextBoxSafely added with the
            // same caption is returned instead of a new dropdown.
            if (control != null)
            {
                return control;
            }

            control = (CommandBarComboBox)commandBar.Controls.Add(MsoControlType.msoControlDropdown);
            control.Caption = caption;
            // Unlike the text box variant, the dropdown is given the OnAction value.
            control.OnAction = onAction;
            control.TooltipText = toolTip;
            control.BeginGroup = beginGroup;

            return control;
        }

        /// <summary>
        /// 安全的新增 BuiltIn Button
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="id"></param>
        /// <param name="parameter"></param>
        /// <param name="beginGroup"></param>
        /// <returns></returns>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static CommandBarButton AddCommandBarButtonByIdSafely(this CommandBar commandBar, int id, string parameter, bool beginGroup = false)
        {
            if (commandBar == null)
            {
                return null;
            }

            // A built-in control is matched by id rather than caption; an existing match that is
            // not a button fails the cast, and a new one is added.
            var command = GetCommandBarControlByIdSafely(commandBar, id) as CommandBarButton;
            if (command != null)
            {
                return command;
            }

            // Passing the id creates the built-in control with that id; parameter fills the
            // Parameter argument, and Type.Missing leaves Before and Temporary at their defaults.
            command = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton, id, parameter, Type.Missing, Type.Missing);
            command.BeginGroup = beginGroup;

            return command;
        }

        /// <summary>
        /// 安全的刪除控制項
        /// </summary>
        /// <param name="commandBar"></param>
        /// <param name="caption"></param>
        [Log]
        [LogException]
        [LogIgnoreException]
        public static void DeleteCommandBarControlSafely(this CommandBar commandBar, string caption)
        {
            if (commandBar == null)
            {
                return;
            }

            var control = GetCommandBarControlSafely(commandBar, caption);
            if (control == null)
            {
                return;
            }

            // Each call deletes only the single control that the caption lookup returned.
            control.Delete();
        }

        #endregion
    }
}
