using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// TB balance dto with validations
    /// </summary>
    public class TbBalanceUpdateRequestDto
    {
        /// <summary>
        /// constructor
        /// </summary>
        public TbBalanceUpdateRequestDto()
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
        /// BalanceTypePeriodMappingInt Id
        /// </summary>
        public short BalanceTypePeriodMappingIntId { get; set; }

        /// <summary>
        /// Data list
        /// </summary>
        public List<UpdateInputModel> DataList { get; set; }
    }
}
