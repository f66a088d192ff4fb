/*
 * Carries one staff position's id, name and description, and ToString shows it by its name alone.
 */
using System;

namespace Galdalin.Engagement.API.Staff
{
    public class StaffTitleResponseDto
    {
        public short StaffPositionId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }


        public override string ToString()
        {
            try
            {
                // Returns null when Name has not been set.
                return this.Name;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
