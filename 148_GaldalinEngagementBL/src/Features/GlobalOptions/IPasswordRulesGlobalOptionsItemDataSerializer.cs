/*
 * Converts password rules option data to text and back; deserializing returns a result object, not
 * the data itself.
 */
namespace Galdalin.Engagement.BL.Features.GlobalOptions
{
    public interface IPasswordRulesGlobalOptionsItemDataSerializer
    {
        PasswordRulesGlobalOptionsItemDataDeserializeResult Deserialize(string text);
        string Serialize(PasswordRulesGlobalOptionsItemData data);
    }
}
