using System.ComponentModel.DataAnnotations;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// TB balance dto with validations
    /// </summary>
    public class UpdateInputModel
    {
        /// <summary>
        /// Account Name
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [MinLength(length: 1)]
        [MaxLength(length: 64)]
        public string Account { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [MinLength(length: 1)]
        [MaxLength(length: 255)]
        public string Description { get; set; }

        /// <summary>
        /// Balance
        /// </summary>
        public decimal Balance { get; set; }
    }
}
