/*
 * Carries the values for one workpaper in a bulk edit. Data-annotation attributes on its
 * properties state the limits a validator can enforce. CreatedWorkpaperId carries no attribute, so
 * validation never checks it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.AddWorkpapers.CustomAttributes;

namespace Galdalin.Engagement.API.Workpaper
{
    public class BulkEditWorkpaper
    {
        private string _index;

        private string _name;

        private TabGuid _tabGuid;

        private RollForward _rollForward;

        private string _replaceFileWith;

        private string _sourceFilePath;

        private WorkpaperGuid _createdWorkpaperId;

        /// <summary>
        /// Null fails, but an empty string passes. For example, "" and "A-100" are valid, while
        /// "123456789", at nine characters, exceeds the limit.
        /// </summary>
        [MaxLength(8)]
        [Required(AllowEmptyStrings = true)]
        public string Index
        {
            get { return this._index; }
            set { this._index = value; }
        }

        /// <summary>
        /// Between 1 and 64 characters. An empty or whitespace-only name fails the Required check.
        /// </summary>
        [MinLength(1)]
        [MaxLength(64)]
        [Required(AllowEmptyStrings = false)]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        [Required]
        public TabGuid Tab 
        {
            get { return this._tabGuid; }
            set { this._tabGuid = value; }
        }

        [Required]
        public RollForward RollForward
        {
            get { return this._rollForward; }
            set { this._rollForward = value; }
        }

        /// <summary>
        /// Checked only by its custom attribute; it carries no length or Required rule.
        /// </summary>
        [RequiredRollFowardReplaceFileWith]
        public string ReplaceFileWith
        {
            get { return this._replaceFileWith; }
            set { this._replaceFileWith = value; }
        }

        /// <summary>
        /// Must be non-null and not empty or whitespace.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string SourceFilePath
        {
            get { return this._sourceFilePath; }
            set { this._sourceFilePath = value; }
        }

        public WorkpaperGuid CreatedWorkpaperId
        {
            get { return this._createdWorkpaperId; }
            set { this._createdWorkpaperId = value; }
        }
    }
}
