using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// DTO for TB update request
    /// </summary>
    public class TbUpdateRequestDto
    {
        /// <summary>
        /// constructor
        /// </summary>
        public TbUpdateRequestDto()
        {
        }

        /// <summary>
        /// Tb Guid
        /// </summary>
        public TrialBalanceGuid TrialBalanceGuid { get; set; }

        /// <summary>
        /// Binder Guid
        /// </summary>
        public BinderGuid BinderGuid { get; set; }

        /// <summary>
        /// FileRoom Guid
        /// </summary>
        public FileRoomGuid FileRoomGuid { get; set; }

        /// <summary>
        /// Append or Overwrite flag
        /// </summary>
        public bool Append { get; set; }

        /// <summary>
        /// GroupingListName
        /// </summary>
        public string GroupingListName { get; set; }

        /// <summary>
        /// GroupingListId
        /// </summary>
        public int GroupingListId { get; set; }

        /// <summary>
        /// UseFundMask
        /// </summary>
        public bool? UseFundMask { get; set; }

        /// <summary>
        /// Data list
        /// </summary>
        public List<UpdateInputModel> DataList { get; set; }
    }
}
