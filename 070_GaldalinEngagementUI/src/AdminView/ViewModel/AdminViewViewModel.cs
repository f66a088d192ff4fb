/*
 * Carries the data for one admin view screen: its content, caption overrides, grid layout as XML,
 * title and add-action settings.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Features.Reports;

namespace Galdalin.Engagement.UI.AdminView.ViewModel
{
    [Galdalin.Engagement.UI.AOP.InterfaceInterception]
    public class AdminViewViewModel
    {
        /// <summary>
        /// This is typed as object, so readers must cast it to the expected type.
        /// </summary>
        public object Content { get; set; }
        public Dictionary<string, string> CaptionOverrides { get; set; }
        public string GridXml { get; set; }
        public string Title { get; set; }

        public string AddSelect { get; set; }
        public DropdownActionModel AddDropdownActions { get; set; }
    }
}
