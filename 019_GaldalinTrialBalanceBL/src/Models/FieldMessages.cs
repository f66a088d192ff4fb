using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models
{
    /// <summary>
    /// A class representing a list of field messages.
    /// </summary>
    public class FieldMessageList: List<FieldMessage>
    {
        public FieldMessageList()
        {
        }

        /// <summary>
        /// A list holding the given messages (ValidationResult hands out such copies).
        /// </summary>
        public FieldMessageList(IEnumerable<FieldMessage> messages) : base(messages)
        {
        }

        /// <summary>
        /// Returns a list of strings containing the messages registered for a given field.
        /// </summary>
        /// <param name="fieldName">The name of the fields to fetch messages for.</param>
        /// <returns></returns>
        public IEnumerable<string> MessagesFor(string fieldName)
        {
            // Matching is exact and case-sensitive. The result is materialised, so later additions
            // to this list do not change a list already returned. An unknown field yields an empty
            // list, not null.
            return this.Where(m => m.Field == fieldName)
                       .Select(m => m.Message)
                       .ToList();
        }
    }

    /// <summary>
    /// A class representing a field message
    /// </summary>
    public class FieldMessage
    {
        /// <summary>
        /// Gets or sets the name of the field related to the message.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets the message associated with the field.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; set; }
    }
}
