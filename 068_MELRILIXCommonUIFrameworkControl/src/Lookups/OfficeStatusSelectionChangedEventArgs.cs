/*
 * Event data for an office and status selection change. It carries the chosen offices and statuses
 * as two string lists, plus a flag for each saying whether every office or every status is
 * selected. Both flags start true and both lists start null, so a handler should expect null lists
 * when the raising code sets none.
 */
namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;

    #endregion

    public class OfficeStatusSelectionChangedEventArgs : EventArgs
    {
        private List<string> m_SelectedOffices;
        private List<string> m_SelectedStatuses;
        public List<string> SelectedOffices
        {
            get { return m_SelectedOffices; }
            set { m_SelectedOffices = value; }
        }

        public List<string> SelectedStatuses
        {
            get { return m_SelectedStatuses; }
            set { m_SelectedStatuses = value; }
        }

        public bool m_IsAllOfficeSelected=true;
        public bool IsAllOfficeSelected
        {
            get { return m_IsAllOfficeSelected; }
            set { m_IsAllOfficeSelected = value; }
        }
        public bool m_IsAllStatusSelected = true;
        public bool IsAllStatusSelected
        {
            get { return m_IsAllStatusSelected; }
            set { m_IsAllStatusSelected = value; }
        }

    }

}
