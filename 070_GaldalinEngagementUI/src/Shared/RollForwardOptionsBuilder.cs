/*
 * Builds the roll-forward choices offered to the user, each pairing a RollForward value with a
 * label whose ampersand marks a keyboard hotkey. Both overloads build four fixed entries, drop any
 * entry whose value is not in the whitelist, and then strip the ampersands if hotkeys are not
 * wanted. A null or empty whitelist allows every RollForward value.
 */
using System.Collections.Generic;
using System.Linq;
using PostSharp.Aspects;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.UI.Shared
{
    public class RollForwardOptionsBuilder : IRollForwardOptionsBuilder
    {
        public List<RollForwardOptionViewModel> GetRollForwardOptions(bool includeHotKey)
        {
            // A null whitelist is widened to every enum value, so this overload keeps all four
            // entries.
            return GetRollForwardOptions(null, includeHotKey);
        }

        public List<RollForwardOptionViewModel> GetRollForwardOptions(List<RollForward> whiteList, bool includeHotKey)
        {
            // A non-null empty list is filled in place, so the caller's own list gains every
            // RollForward value.
            whiteList = SetNullOrEmtpyWhiteListToAllValues(whiteList);
            var fullList = new List<RollForwardOptionViewModel>
            {
                new RollForwardOptionViewModel{Id = RollForward.IncludeInRollForward, Description = "&Include in the roll forward"},
                new RollForwardOptionViewModel{Id = RollForward.DoNotIncludeInRollForward, Description = "&Do Not include in the roll forward"},
                new RollForwardOptionViewModel{Id = RollForward.ReplaceInRollForwardWithFile, Description = "&Replace in the roll forward"},
                new RollForwardOptionViewModel{Id = RollForward.ReplaceWithPlaceholderInRollForward, Description = "R&eplace with placeholder in the roll forward"},
            };

            AddKTValues(fullList); 
            AddKCViewModels(fullList);

            RemoveNotWhitelisted(whiteList, fullList);
            RemoveHotKeys(includeHotKey, fullList);
            return fullList;
        }

        private void RemoveHotKeys(bool includeHotKey, List<RollForwardOptionViewModel> fullList)
        {
            if (includeHotKey)
                return;

            foreach (var model in fullList)
            {
                // For example "R&eplace with placeholder in the roll forward" becomes "Replace
                // with placeholder in the roll forward"; every ampersand in a label is removed,
                // not only the first.
                model.Description = model.Description.Replace("&", string.Empty);
            }
        }

        private static void RemoveNotWhitelisted(List<RollForward> whiteList, List<RollForwardOptionViewModel> fullList)
        {
            // Entries to drop are gathered first and removed afterwards, because removing from
            // fullList while a foreach is enumerating it would throw.
            var removeList = new List<RollForwardOptionViewModel>();
            foreach (var value in fullList)
            {
                if (!whiteList.Contains(value.Id))
                    removeList.Add(value);
            }

            foreach (var value in removeList)
            {
                fullList.Remove(value);
            }
        }

        private static void AddKCViewModels(List<RollForwardOptionViewModel> fullList)
        {
        }

        private static void AddKTValues(List<RollForwardOptionViewModel> fullList)
        {
        }

        private List<RollForward> SetNullOrEmtpyWhiteListToAllValues(List<RollForward> whiteList)
        {
            if (whiteList == null)
                whiteList = new List<RollForward>();
            if (whiteList.Any())
                return whiteList;

            // GetEnumValues yields every defined RollForward value, so each of the four fixed Ids
            // passes the filter.
            foreach (var value in typeof(RollForward).GetEnumValues())
            {
                whiteList.Add((RollForward)value);
            }
            return whiteList;
        }
    }
}
