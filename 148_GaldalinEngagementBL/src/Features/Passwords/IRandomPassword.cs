/*
 * Declares generating a random password string of a length the caller chooses.
 */
using System.Security.Cryptography;


namespace Galdalin.Engagement.BL.Features.Passwords
{
    public interface IRandomPassword
    {
        string GeneratePassword(int length);
    }
}
