using System;
using Galdalin.Engagement.Infrastructure.Guids;


namespace Galdalin.Engagement.BL.Entities
{
	/// <summary>
	/// 
	/// </summary>
	public class Constants
	{
        /// <summary>
        /// These two tab ids differ only in their first group; take care not to swap them when
        /// editing.
        /// </summary>
        public static readonly TabGuid PublishedTab = (TabGuid)new Guid("{D0AFCF63-7D0E-11D2-BAA8-0020AF740601}");
        public static readonly TabGuid UnfiledWorkpapersTab = (TabGuid)new Guid("{d0afcf60-7d0e-11d2-baa8-0020af740601}");

        /// <summary>
        /// Stands in for the default admin staff.
        /// </summary>
        /// <value>The admin staff.</value>
        public static readonly StaffGuid DefaultAdminStaffGuid = new StaffGuid("{420A97F0-7939-11D4-BD34-0050DAB66630}");
        /// <summary>
        /// Stands in for the default manager staff.
        /// </summary>
        /// <value>The manager staff.</value>
        public static readonly StaffGuid DefaultMManagerStaffGuid = new StaffGuid("{ABB122F7-F103-4D40-84FF-52443D2FDA7A}");
        /// <summary>
        /// Stands in for the default j partner staff.
        /// </summary>
        /// <value>The j partner staff.</value>
        public static readonly StaffGuid DefaultJPartnerStaffGuid = new StaffGuid("{1F952853-5139-46B2-A536-CCC03D403C35}");
        /// <summary>
        /// Stands in for the default s senior staff.
        /// </summary>
        /// <value>The s senior staff.</value>
        public static readonly StaffGuid DefaultSSeniorStaffGuid = new StaffGuid("{6394D21C-6A7D-4951-9992-4F734AA149DC}");
        /// <summary>
        /// Stands in for the default g staff.
        /// </summary>
        /// <value>The g staff.</value>
        public static readonly StaffGuid DefaultGStaffStaffGuid = new StaffGuid("{1F5B5891-B693-436D-8D10-8BA68856112D}");

        /// <summary>
        /// The administrative staff group rights identifier
        /// </summary>
        public static short AdminStaffGroupRightsId = 0;
	}
}
