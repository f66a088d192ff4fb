/*
 * Declares building new PasswordData from a CreatePasswordContext.
 */
using Galdalin.Engagement.Services;


namespace Galdalin.Engagement.BL.Features.Passwords
{
    public interface IPasswordDataBuilder
    {
        PasswordData CreateNewPasswordData(CreatePasswordContext passwordContext);
    }
}
