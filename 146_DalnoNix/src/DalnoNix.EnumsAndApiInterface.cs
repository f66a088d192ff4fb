/*
 * Declares three enums whose members map to option or list entries by their integer position, plus
 * a COM-visible interface. Each enum relies on implicit numbering, so each member's value is its
 * declaration index.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoNix
{
    /// <summary>
    /// Members take implicit values 0 to 7 in declaration order, with the unknown entry as 0.
    /// Inserting or reordering a member shifts every later value.
    /// </summary>
    public enum eBinderPropertiesPages
    {
        // not to change the order of these items
        eCTRL_CHECKED_LIST_ITEM_UNKNOWN,
        eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_GENERAL,
        eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_PERIODS,
        eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_DATES,
        eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_INFORMATION,
        eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_BINDER_STAFF,
        eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_HISTORY,
        eCTRL_CHEKCKED_LIST_ITEM_BINDER_PROPERTIES_OTHER_PROPERTIES,
    }
    /// <summary>
    /// Values run from 0 for the unknown entry to 3 for the last checkbox.
    /// </summary>
    public enum eBinderAndWorkpaperOptions
    {
        // not to change the order of these items
        eCTRL_CHECKED_LIST_ITEM_UNKNOWN,
        eCTRL_CHECKBOX_REFRESH_WORKPAPERS,
        eCTRL_CHECKBOX_INCLUDE_TICKMARK,
        eCTRL_CHECKBOX_INCLUDE_CUSTOM_SHEETS,
    }

    // not to change the order of these items
    public enum eBinderViewColumns
    {
        /// <summary>
        /// The unknown entry is 0 and the general-information entry is 13. Any reorder renumbers
        /// the columns in between.
        /// </summary>
        eCTRL_CHECKED_LIST_ITEM_UNKNOWN,
        eCTRL_CHECKED_LIST_ITEM_LOCKED,
        eCTRL_CHECKED_LIST_ITEM_FROZEN,
        eCTRL_CHECKED_LIST_ITEM_NOTE,
        eCTRL_CHECKED_LIST_ITEM_MODIFIED_AFTER,
        eCTRL_CHECKED_LIST_ITEM_PREPARED,
        eCTRL_CHECKED_LIST_ITEM_REVIEWED,
        eCTRL_CHECKED_LIST_ITEM_2ND_REVIEWED,
        eCTRL_CHECKED_LIST_ITEM_3RD_REVIEWED,
        eCTRL_CHECKED_LIST_ITEM_4TH_REVIEWED,
        eCTRL_CHECKED_LIST_ITEM_FILE_MOD_DATE,
        eCTRL_CHECKED_LIST_ITEM_EDITOR_STATUS,
        eCTRL_CHECKED_LIST_ITEM_DIAGNOSTICS,
        eCTRL_CHECKED_LIST_GENERAL_INFORMATION
    }

    /// <summary>
    /// The fixed GUID gives COM clients a stable interface ID. Changing the GUID, or the order or
    /// signatures of the members, breaks callers already bound to this interface.
    /// </summary>
    [ComVisible(true), Guid("1AA74EF3-5D42-40f7-ACF1-0AE20CD5947F")]
    public interface IGaldalinCreatePDFBinderPkgAPI
    {
        void Testing1(object dummy);
        void SetMagicWord(string magicWord);
        void SetWizardInitialData(string binderInfoXml);
        object LaunchTheWizard(object parent);
        void CloseTheWizard(object parent);
    }
}
