/*
 * Adds icon buttons to Word command bars and popups, keeps the Freeze and Unfreeze buttons'
 * pressed states matched to a workpaper's frozen flag, and finds a command bar's index by name.
 * AddTickmarkButton and both AddCommandBarControl overloads pair a picture with a mask from
 * GlobalPaths.GraphicsPath, falling back to Blank_mask.bmp, and then call
 * AddCommandBarButtonSafely. The refresh path first resolves the engagement tools bar and the
 * Engagement popup on "Menu Bar", then sets opposite states on both. The tickmark and refresh
 * methods swallow every exception.
 */
using System;
using System.CodeDom;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Office.Core;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Tracing;

using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Office
{
    public static class CommandBarHelper
    {
        /// <summary>
        /// Takes pictureFilePath as a full path, yet looks for its mask only in the graphics
        /// folder; if the picture is empty or missing, the mask stays empty while the path is still
        /// passed on.
        /// </summary>
        [Trace]
        public static void AddTickmarkButton(CommandBar commandBar, string pictureFilePath, string toolTip,
            string onAction, int parameter = 0)
        {
            try
            {
                string mask = string.Empty;
                if (!string.IsNullOrEmpty(pictureFilePath))
                {
                    if (System.IO.File.Exists(pictureFilePath))
                    {
                        // The mask name is the picture's name without extension, then "_mask.",
                        // then whatever Path.GetExtension returns.
                        mask = System.IO.Path.Combine(GlobalPaths.GraphicsPath,
                            string.Format("{0}_mask.{1}",
                                System.IO.Path.GetFileNameWithoutExtension(pictureFilePath),
                                System.IO.Path.GetExtension(pictureFilePath)));
                        if (!System.IO.File.Exists(mask))
                        {
                            // An existing picture with no mask of its own gets the shared blank
                            // mask, so it is never sent without one.
                            mask = System.IO.Path.Combine(GlobalPaths.GraphicsPath, "Blank_mask.bmp");
                        }
                    }
                }

                // The first argument joins the tooltip and the parameter text, so "Tick" with
                // parameter 3 gives "Tick3" and buttons sharing a tooltip still differ there.
                commandBar.AddCommandBarButtonSafely(
                    toolTip + parameter.ToString(), onAction, parameter.ToString(), toolTip, MsoButtonStyle.msoButtonIcon,
                    pictureFilePath, mask);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Resolves pictureFileName under GlobalPaths.GraphicsPath; a missing file still passes its
        /// combined path but leaves the mask empty. The caption doubles as the tooltip.
        /// </summary>
        [Trace]
        public static void AddCommandBarControl(this CommandBar commandBar, string caption, MsoButtonStyle buttonStyle, string pictureFileName,
            string onAction, string parameter = "", bool beginGroup = false)
        {
            string picture = string.Empty;
            string voidMask = string.Empty;
            if (!String.IsNullOrEmpty(pictureFileName))
            {
                picture = System.IO.Path.Combine(GlobalPaths.GraphicsPath, pictureFileName);
                if (System.IO.File.Exists(picture))
                {
                    voidMask = System.IO.Path.Combine(GlobalPaths.GraphicsPath, string.Format("{0}_mask.{1}",
                                System.IO.Path.GetFileNameWithoutExtension(pictureFileName),
                                System.IO.Path.GetExtension(pictureFileName)));
                    if (!System.IO.File.Exists(voidMask))
                    {
                        voidMask = System.IO.Path.Combine(GlobalPaths.GraphicsPath, "Blank_mask.bmp");
                    }
                }
            }
            commandBar.AddCommandBarButtonSafely(caption, onAction, parameter, caption, buttonStyle, picture, voidMask, beginGroup);
        }

        /// <summary>
        /// Same picture and mask resolution as the CommandBar overload, but the button goes into a
        /// popup menu.
        /// </summary>
        [Trace]
        public static void AddCommandBarControl(this CommandBarPopup popup, string caption, MsoButtonStyle buttonStyle, string pictureFileName,
            string onAction, string parameter = "", bool beginGroup = false)
        {
            string picture = string.Empty;
            string voidMask = string.Empty;
            if (!String.IsNullOrEmpty(pictureFileName))
            {
                picture = System.IO.Path.Combine(GlobalPaths.GraphicsPath, pictureFileName);
                if (System.IO.File.Exists(picture))
                {
                    voidMask = System.IO.Path.Combine(GlobalPaths.GraphicsPath, string.Format("{0}_mask.{1}",
                                System.IO.Path.GetFileNameWithoutExtension(pictureFileName),
                                System.IO.Path.GetExtension(pictureFileName)));
                    if (!System.IO.File.Exists(voidMask))
                    {
                        voidMask = System.IO.Path.Combine(GlobalPaths.GraphicsPath, "Blank_mask.bmp");
                    }
                }
            }
            popup.AddCommandBarButtonSafely(caption, onAction, parameter, caption, buttonStyle, picture, voidMask, beginGroup);
        }

        // refreshes the state of the FREEZE/UNFREEZE buttons appropriately
        // based on the workpaper's current state
        [Trace]
        public static void RefreshFreezeUnfreezeButtons(ICommandContextWord commandContext)
        {
            RefreshFreezeUnfreezeButtons(commandContext.WordApp,
                commandContext.Workpaper.IsFrozen);
        }

        /// <summary>
        /// Both bars are fetched before any state is set, so a failed lookup changes nothing, while
        /// a later failure can leave earlier buttons already updated.
        /// </summary>
        [Trace]
        public static void RefreshFreezeUnfreezeButtons(Microsoft.Office.Interop.Word._Application wordApp, 
            bool workpaperIsFrozen)
        {
            try
            {
                CommandBar engagementToolsCommandBar = GetEngagementToolsCommandBar(wordApp);
                CommandBarPopup subMenu = GetEngagementCommandBarPopup(wordApp);

                // The states are always opposite: frozen gives Freeze down and Unfreeze up,
                // otherwise the reverse, so exactly one looks pressed in each place.
                MsoButtonState freezeState = workpaperIsFrozen ? MsoButtonState.msoButtonDown :
                    MsoButtonState.msoButtonUp;
                MsoButtonState unfreezeState = workpaperIsFrozen ? MsoButtonState.msoButtonUp :
                    MsoButtonState.msoButtonDown;

                engagementToolsCommandBar.SetCommandBarButtonStateSafely(Localizer.MenuItem.FreezeLink,
                    freezeState);
                engagementToolsCommandBar.SetCommandBarButtonStateSafely(Localizer.MenuItem.UnfreezeLink,
                    unfreezeState);

                subMenu.SetCommandBarButtonStateSafely(Localizer.MenuItem.FreezeLink,
                    freezeState);
                subMenu.SetCommandBarButtonStateSafely(Localizer.MenuItem.UnfreezeLink,
                    unfreezeState);
            }
            catch
            {
                // show no error if this procedure raises an error
            }
        }

        [Trace]
        private static CommandBar GetEngagementToolsCommandBar(Microsoft.Office.Interop.Word._Application wordApp)
        {
            return wordApp.GetCommandBarSafely(Localizer.MenuItem.EngagementToolsCommandBar);
        }

        [Trace]
        private static CommandBarPopup GetEngagementCommandBarPopup(Microsoft.Office.Interop.Word._Application wordApp)
        {
            // The as-cast yields null when the Engagement control exists but is not a popup.
            return wordApp.GetCommandBarSafely("Menu Bar").GetCommandBarControlSafely(Localizer.MenuItem.Engagement) 
                as CommandBarPopup;
        }

        /// <summary>
        /// Returns the named bar's Index, or -1 when it is absent; both paths trace the name and
        /// the result.
        /// </summary>
        [Trace]
        public static int IsToolExist(string name, CommandBars commandBars)
        {
            int index = 0;
            try
            {
                // Set before anything can throw, so the catch also returns -1 when no name
                // matches; here a bar with no controls counts as absent.
                index = -1;
                CommandBar commandBar = commandBars[name];
                if (commandBar != null && commandBar.Controls != null && commandBar.Controls.Count > 0)
                {
                    index = Convert.ToInt32(commandBars[name].Index);
                }
                GaldalinTrace.WriteFunctionCall((uint)TraceTags.AnalyticsUtil, name, index.ToString(), 0);
                return index;
            }
            catch
            {
                // Runs when the name lookup throws: a linear scan by Name that, unlike the path
                // above, returns a match even when it has no controls.
                foreach (CommandBar commandBar in commandBars)
                {
                    if (commandBar.Name == name)
                    {
                        index = commandBar.Index;
                        break;
                    }
                }
                GaldalinTrace.WriteFunctionCall((uint)TraceTags.AnalyticsUtil, name, index.ToString(), 0);
                return index;
            }
        }
    }
}
