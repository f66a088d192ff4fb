/*
 * Carries an industry type's short numeric id, name and description; its text form is the name.
 */
using System;

namespace Galdalin.Engagement.API.Client {
    public class ClientIndustryTypeResponseDto {
        public Int16 IndustryTypeId { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }

        /// <summary>
        /// Returns Name untouched, so an unset name yields null.
        /// </summary>
        public override string ToString() => Name;

    }
}
