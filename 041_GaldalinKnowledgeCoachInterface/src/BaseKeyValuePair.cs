/*
 * Plain holder for a string key and a string value, both null until set.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseKeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public BaseKeyValuePair()
        {
        }
    }
}
