/*
 * Extension methods on a CommandBarPopup that find, change, add and remove its child controls by
 * caption. GetCommandBarControlSafely is the shared lookup: every other method calls it first and
 * returns quietly when the popup is null or no matching control comes back, so callers need not
 * check beforehand. The two Add methods reuse an existing child of the wanted type with that
 * caption instead of adding another. Outside the lookup, exceptions are passed to Logger.Log and
 * rethrown with throw;, which keeps the original stack trace.
 */
using Microsoft.Office.Core;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Drawing;
using Galdalin.CommonLibrary.IO;
using System;
using System.IO;

namespace Galdalin.CommonLibrary.Office
{
    public static class ExtensionFunctions_CoreCommandBarPopup
    {
        [LogException]
        public static CommandBarControl GetCommandBarControlSafely(this CommandBarPopup commandBarPopup, string caption)
        {
            try
            {
                // The null-conditional gives null for a null popup, and the caption is used as the
                // indexer key; any exception the lookup throws is swallowed below, so a failed
                // lookup also yields null instead of an error.
                return commandBarPopup?.Controls[caption];
            }
            catch (Exception)
            {
                return null;
            }
            
        }

        [LogException]
        public static void EnableCommandBarControlSafely(this CommandBarPopup commandBarPopup, string caption, bool enabled)
        {
            try
            {
                if (commandBarPopup == null)
                {
                    return;
                }
                var control = commandBarPopup.GetCommandBarControlSafely(caption);
                if (control == null)
                {
                    return;
                }
                // The property is written only when it differs, so repeated calls with the same
                // value cause no COM property write.
                if (control.Enabled != enabled)
                {
                    control.Enabled = enabled;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                throw;
            }
        }

        [LogException]
        public static void ShowCommandBarControlSafely(this CommandBarPopup commandBarPopup, string caption, bool visible)
        {
            try
            {
                if (commandBarPopup == null)
                {
                    return;
                }
                var control = commandBarPopup.GetCommandBarControlSafely(caption);
                if (control == null)
                {
                    return;
                }
                // Same change-only rule as for Enabled: an already matching Visible value is left
                // untouched.
                if (control.Visible != visible)
                {
                    control.Visible = visible;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                throw;
            }
        }

        [LogException]
        public static void SetCommandBarButtonStateSafely(this CommandBarPopup commandBarPopup, string caption, MsoButtonState state)
        {
            try
            {
                if (commandBarPopup == null)
                {
                    return;
                }
                // The as cast turns a control that is not a button, such as a popup with this
                // caption, into null, so State is only ever set on a CommandBarButton.
                var control = commandBarPopup.GetCommandBarControlSafely(caption) as CommandBarButton;
                if (control == null)
                {
                    return;
                }
                control.State = state;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                throw;
            }
        }

        [LogException]
        public static void SetCommandBarControlOnActionSafely(this CommandBarPopup commandBarPopup, string caption, string onAction)
        {
            try
            {
                if (commandBarPopup == null)
                {
                    return;
                }
                var control = commandBarPopup.GetCommandBarControlSafely(caption);
                if (control == null)
                {
                    return;
                }
                if (control.OnAction != onAction)
                {
                    control.OnAction = onAction;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                throw;
            }
        }

        [LogException]
        public static CommandBarButton AddCommandBarButtonSafely(this CommandBarPopup commandBarPopup, string caption,
            string onAction = "", string parameter = "", string toolTip = "", MsoButtonStyle buttonStyle = MsoButtonStyle.msoButtonCaption,
            string picturePath = null, string maskPath = null, bool beginGroup = false)
        {
            try
            {
                if (commandBarPopup == null)
                {
                    return null;
                }
                // An existing button with this caption is returned as is, and the other arguments
                // are ignored; a non-button control with the same caption fails the pattern, so a
                // second control with that caption is then added.
                if (commandBarPopup.GetCommandBarControlSafely(caption) is CommandBarButton commandBarButton)
                {
                    return commandBarButton;
                }
                // Type.Missing leaves the optional COM arguments of Add at their defaults; the
                // cast is needed because Add returns a general CommandBarControl.
                commandBarButton = (CommandBarButton)commandBarPopup.Controls
                    .Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                commandBarButton.Caption = caption;
                commandBarButton.TooltipText = toolTip;
                commandBarButton.OnAction = onAction;
                commandBarButton.Parameter = parameter;
                commandBarButton.BeginGroup = beginGroup;
                // Apend picture to button.
                if (!string.IsNullOrEmpty(picturePath) && File.Exists(picturePath))
                {
                    commandBarButton.Picture = ImageHelper.FromPathThroughMemoryStream(picturePath).GetIPictureDisp();
                    if (!string.IsNullOrEmpty(maskPath) && File.Exists(maskPath))
                    {
                        commandBarButton.Mask = ImageHelper.FromPathThroughMemoryStream(maskPath).GetIPictureDisp();
                    }
                    // With a picture, the caption-only default is raised so the image shows: the
                    // default msoButtonCaption becomes msoButtonIconAndCaption, while a style such
                    // as msoButtonIcon is kept as given.
                    commandBarButton.Style = buttonStyle == MsoButtonStyle.msoButtonCaption ? MsoButtonStyle.msoButtonIconAndCaption : buttonStyle;
                }
                return commandBarButton;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                throw;
            }
            
        }

        [LogException]
        public static CommandBarPopup AddCommandBarPopupSafely(this CommandBarPopup commandBarPopup, string caption, string onAction = "",
            string parameter = "", string toolTip = "", bool beginGroup = false)
        {
            try
            {
                if (commandBarPopup == null)
                {
                    return null;
                }
                // Only an existing popup is reused; a button with the same caption fails this
                // pattern, so a new popup is added next to it.
                if (commandBarPopup.GetCommandBarControlSafely(caption) is CommandBarPopup capPopup)
                {
                    return capPopup;
                }
                capPopup = (CommandBarPopup)commandBarPopup.Controls.Add(MsoControlType.msoControlPopup,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                capPopup.Caption = caption;
                capPopup.TooltipText = toolTip;
                capPopup.OnAction = onAction;
                capPopup.Parameter = parameter;
                capPopup.BeginGroup = beginGroup;
                return capPopup;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                throw;
            }
        }

        [LogException]
        public static void DeleteCommandBarControlSafely(this CommandBarPopup commandBarPopup, string caption)
        {
            try
            {
                if (commandBarPopup == null)
                {
                    return;
                }   
                var control = commandBarPopup.GetCommandBarControlSafely(caption);
                if (control == null)
                {
                    return;
                }
                // When several controls share the caption, only the one returned by the lookup is
                // removed.
                control.Delete();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                throw;
            }
        }
    }
}
