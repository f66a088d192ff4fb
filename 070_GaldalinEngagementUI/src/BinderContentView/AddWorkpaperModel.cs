/*
 * Pairs a TabGuid with a list of file strings as a plain mutable holder, with no null checks on
 * either property.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.UI.BinderContentView
{
    public class AddWorkpaperModel
    {
        private TabGuid tabId;

        public TabGuid TabId
        {
            get
            {
                return tabId;                
            }
            set
            {
                tabId = value;
            }        
        }

        private List<string> files;

        /// <summary>
        /// The getter returns the list it was given, not a copy, so changes through any reference
        /// to that list are seen by every holder.
        /// </summary>
        public List<string> Files
        {
            get
            {
                return files;                
            }
            set
            {
                files = value;
            }
        }
    }
}
