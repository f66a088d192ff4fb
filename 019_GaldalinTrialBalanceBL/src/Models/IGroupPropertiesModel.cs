/*
 * Backs a group properties form, holding one group's index, description, account and ratio
 * classes, option code, tax year, grouping list id and send-to-tax state. Account classes, ratio
 * classes and option codes are looked up as DataSets. ValidateInput returns a bool, and separate
 * add and update calls handle groups and subgroups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdalin.TrialBalance.BL.Models.GroupModel;
using static Galdalin.TrialBalance.BL.Tax.AOPTX;

namespace Galdalin.TrialBalance.BL.Models
{
    public interface IGroupPropertiesModel : IDisposable
    {
        GroupPropertiesModel.GroupPropertyOption GroupOption { get; set; }
        SendToTaxOption SendToTaxOption { get; set; }
        bool ParentSendToTax { get; set; }
        bool IsTaxGrouping { get; }
        bool IsMELRILIX04PlusOrAusOrCan { get; }
        bool IsZGroup { get; }
        bool IsM3Eligible { get; }
        bool SendToTax { get; set; }
        string Index { get; set; }
        string Description { get; set; }
        int AccountClassID { get; set; }
        int RatioClassID { get; set; }
        string OptionCode { get; set; }
        int TaxYear { get; set; }
        int GroupingListID { get; set; }
        /// <summary>
        /// Read-only change flags beside the settable send-to-tax and option code values.
        /// </summary>
        bool SendToTaxChanged { get; }
        bool OptionCodeChanged { get; }
        int GroupID { get; set; }
        /// <summary>
        /// Binder and workpaper guids are plain strings here, not the typed guids used elsewhere.
        /// </summary>
        string BinderGuid { get; set; }
        string WorkpaperGuid { get; set; }
        DataSet GetAccountClasses();
        DataSet GetRatioClasses(int accountClassId);
        DataSet GetOptionCodes();
        bool ValidateInput();
        void AddGroup();
        void AddSubGroup();
        void UpdateGroupWithTax();
        /// <summary>
        /// Returns a list of ints, while the other add and update calls return nothing.
        /// </summary>
        List<int> UpdateSubGroupSendToTax();
        void UpdateGroup();
        void UpdateSubGroup();
    }
}
