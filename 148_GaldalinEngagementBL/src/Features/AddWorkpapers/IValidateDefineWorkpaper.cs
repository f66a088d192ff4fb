namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    /// <summary>
    /// Validate the workpaper fields
    /// </summary>
    public interface IValidateDefineWorkpaper
    {
        /// <summary>
        /// Validate every workpaper field.
        /// </summary>
        /// <param name="request">Request own all the fields and properties requried for the validation</param>
        void Validate(ValidateDefineWorkpaperRequest request);

        /// <summary>
        /// Validate a single workpaper field.
        /// </summary>
        /// <param name="request">Holds the field to validate</param>
        void ValidateField(ValidateDefineWorkpaperFieldRequest request);
    }
}
