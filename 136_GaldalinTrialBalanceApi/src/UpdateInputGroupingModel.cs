using System.ComponentModel.DataAnnotations;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// TB balance dto with validations
    /// </summary>
    public class UpdateInputGroupingModel
    {
        /// <summary>
        /// Account Name
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [MinLength(length: 1)]
        [MaxLength(length: 64)]
        public string Account { get; set; }

        /// <summary>
        /// Group Id
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [MinLength(length: 1)]
        [MaxLength(length: 32)]
        public string Group { get; set; }

        /// <summary>
        /// Sub Group Id
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [MinLength(length: 1)]
        [MaxLength(length: 32)]
        public string SubGroup { get; set; }
    }
}
