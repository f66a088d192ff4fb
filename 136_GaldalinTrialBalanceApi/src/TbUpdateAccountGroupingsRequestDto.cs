using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// DTO for UpdateAccountGroupings
    /// </summary>
    public class TbUpdateAccountGroupingsRequestDto
    {
        /// <summary>
        /// constructor
        /// </summary>
        public TbUpdateAccountGroupingsRequestDto()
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
        /// GroupingListId
        /// </summary>
        public int GroupingListId { get; set; }

        /// <summary>
        /// Data list
        /// </summary>
        public List<UpdateInputGroupingModel> DataList { get; set; }
    }


    /// <summary>
    /// DTO to update the Fund
    /// </summary>
    public class AccountUpdateFundRequestDto
    {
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
        /// accountCharNumber
        /// </summary>
        public string AccountCharNumber { get; set; }

        /// <summary>
        /// FundIndex Id
        /// </summary>
        public string FundIndex { get; set; }
    }
}
