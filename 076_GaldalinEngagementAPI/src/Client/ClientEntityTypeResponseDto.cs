/*
 * Carries an entity type's short numeric id, name and description; its text form is the name.
 */
using System;

namespace Galdalin.Engagement.API.Client {

    public class ClientEntityTypeResponseDto {

        public Int16 EntityTypeId { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }

        /// <summary>
        /// Returns Name as is, so an unset name shows as null.
        /// </summary>
        public override string ToString() => Name;

    }
}
