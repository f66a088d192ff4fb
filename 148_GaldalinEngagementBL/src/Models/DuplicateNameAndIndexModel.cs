using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Models
{
    /// <summary>
    /// Describes a workpaper whose name or index clashes with another one in a binder tab, and
    /// whether the caller may overwrite it.
    /// </summary>
    public class DuplicateNameAndIndexModel
    {
        public FileRoomGuid LfrGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public TabGuid TabGuid { get; set; }
        public WorkpaperGuid FoundWorkpaperGuid { get; set; }
        public WorkpaperType FoundWorkpaperType { get; set; }
        public string Name { get; set; }
        public string Index { get; set; }
        /// <summary>
        /// False by default, so an overwrite happens only when a caller sets it.
        /// </summary>
        public bool Overwrite { get; set; }
    }

    /// <summary>
    /// One validation message tied to the name of the field it refers to.
    /// </summary>
    public class FieldMessage
    {
        public string Field { get; set; }
        public string Message { get; set; }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(5000);
            sb.AppendLine("Field Message");
            sb.AppendLine("-------------");
            sb.AppendLine($"Field: {Field}");
            sb.AppendLine($"Message: {Message}");
            sb.AppendLine();

            string description = sb.ToString();
            sb.Clear();
            sb.Length = 0;

            return description;
        }
    }

    public class FieldMessageList : List<FieldMessage>
    {
        /// <summary>
        /// The result is made into a list at once, so later changes to this list don't alter what
        /// was returned.
        /// </summary>
        public IEnumerable<string> MessagesFor(string fieldName)
        {
            // The match is exact and case-sensitive; a null fieldName matches only messages whose
            // Field is null.
            return this
                .Where(m => m.Field == fieldName)
                .Select(m => m.Message)
                .ToList();
        }
    }

    /// <summary>
    /// Collects field messages with the strictest suggested action; adding any message makes the
    /// result invalid.
    /// </summary>
    public class ValidationResult
    {
        // Kept private, exposed as a copy through Messages
        private readonly FieldMessageList _messages;

        public DuplicateNameAndIndexModel DuplicateNameAndIndexModel;

        /// <summary>
        /// A new result holds no messages and is valid; Action stays at the enum's default value
        /// until a message or merge raises it.
        /// </summary>
        public ValidationResult()
        {
            _messages = new FieldMessageList();
            // Always present so callers can fill in duplicate details without a null check.
            DuplicateNameAndIndexModel = new DuplicateNameAndIndexModel();
            IsValid = true;
        }


        /// <summary>
        /// Starts invalid with one message at Block severity.
        /// </summary>
        public ValidationResult(string fieldName, string errorMessage) : this()
        {
            Add(fieldName, errorMessage);
        }

        /// <summary>
        /// Gets or sets an arbitrary object related to this ValidationResult
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Gets a boolean value that indicates if validation was successful or not
        /// </summary>
        public bool IsValid
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a <see cref="ValidationAction"/> enumeration value representing the suggested
        /// <para>
        /// action following this validation result. If not specifically provided on introduction,
        /// the highest severity value for all validation messages will be returned.
        /// </para>
        /// </summary>
        public ValidationAction Action
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a new ICollection containing all <see cref="FieldMessage"/> in this <see cref="ValidationResult"/>
        /// </summary>
        /// <remarks>
        /// This property returns a copy of the collection used to store messages to
        /// avoid accidental modification of this instance.
        /// If you need to add messages to this instance, use the Add and Merge methods.
        /// </remarks>
        public FieldMessageList Messages
        {
            // Each read builds a new list, so callers may change it freely, but calls in a loop
            // copy every message again; the FieldMessage objects inside are still shared.
            get
            {
                FieldMessageList l = new FieldMessageList();
                l.AddRange(_messages);
                return l;
            }
        }

        #region Operators

        /// <summary>
        /// Converts a ValidationResult to a bool by evaluating ValidationResult.IsValid.
        /// If ValidationResult instance is null, returns false
        /// </summary>
        /// <param name="vr">ValidationResult instance</param>
        public static implicit operator bool(ValidationResult vr)
        {
            // A null result converts to false, so "if (result)" treats a missing result as failed
            // validation.
            if (vr == null)
            {
                return false;
            }

            return vr.IsValid;
        }

        #endregion

        #region Add / Merge methods

        /// <summary>
        /// Adds a new <see cref="FieldMessage"/> to this <see cref="ValidationResult"/>
        /// </summary>
        /// <param name="message">The <see cref="FieldMessage"/> being added</param>
        public void Add(FieldMessage message)
        {
            // With no action given, a message counts as Block.
            Add(message, ValidationAction.Block);
        }

        /// <summary>
        /// Adds a new <see cref="FieldMessage"/> to this <see cref="ValidationResult"/>
        /// </summary>
        /// <param name="message">The <see cref="FieldMessage"/> being added</param>
        /// <param name="action">Suggested validation action policy following validation failure</param>
        public void Add(FieldMessage message, ValidationAction action)
        {
            // A null message is rejected before any state changes, so a failed call leaves
            // IsValid, Action and the list untouched.
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            // If we got a validation message, IsValid is always false
            IsValid = false;

            this.MergeAction(action);

            _messages.Add(message);
        }

        /// <summary>
        /// Keeps the highest action seen so far, which relies on the enum's numeric order ranking
        /// severity; setting Action directly can still lower it.
        /// </summary>
        private void MergeAction(ValidationAction action)
        {
            if (action > this.Action)
            {
                Action = action;
            }
        }

        /// <summary>
        /// Convenience method to create a new <see cref="FieldMessage"/> from the
        /// given <paramref name="fieldName"/> and <paramref name="message"/>
        /// </summary>
        /// <param name="fieldName">The <see cref="FieldMessage.Field"/> to use for the new message</param>
        /// <param name="message">The <see cref="FieldMessage.Message"/> to use for the new message</param>
        public void Add(string fieldName, string message)
        {
            FieldMessage m = new FieldMessage { Field = fieldName, Message = message };
            Add(m);
        }

        /// <summary>
        /// Convenience method to create a new <see cref="FieldMessage"/> from the
        /// given <paramref name="fieldName"/> and <paramref name="message"/>
        /// </summary>
        /// <param name="fieldName">The <see cref="FieldMessage.Field"/> to use for the new message</param>
        /// <param name="message">The <see cref="FieldMessage.Message"/> to use for the new message</param>
        /// <param name="action">Suggested validation action policy following validation failure</param>
        public void Add(string fieldName, string message, ValidationAction action)
        {
            FieldMessage m = new FieldMessage { Field = fieldName, Message = message };
            Add(m, action);
        }

        /// <summary>
        /// Merges two ValidationResult instances by copying any and all <see cref="FieldMessage"/>
        /// present in the <paramref name="result"/> parameter inside the current instance
        /// </summary>
        /// <param name="result"><see cref="ValidationResult"/> to merge current instance with</param>
        public void Merge(ValidationResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            // Both sides must be valid for the merged result to stay valid; a merge never turns an
            // invalid result back to valid.
            this.IsValid = this.IsValid && result.IsValid;
            // The action only rises to the higher of the two, so merging a lower-severity result
            // never lowers an action set earlier.
            this.MergeAction(result.Action);

            // Reads the other result's private list directly rather than through Messages, which
            // saves one copy; the FieldMessage objects are shared, not cloned.
            foreach (FieldMessage m in result._messages)
            {
                this._messages.Add(m);
            }
        }

        #endregion

        #region Accumulate methods

        /// <summary>
        /// Accumulates all validation messages in this <see cref="ValidationResult"/> instance
        /// into a single string
        /// </summary>
        /// <param name="separator">Separator between messages, default is Environment.NewLine</param>
        /// <returns>Returns a string containing all field messages</returns>
        public string AccumulateMessages(string separator)
        {
            // Null falls back to a new line, but an empty string is kept, so the messages join
            // with nothing between them.
            if (separator == null)
                separator = Environment.NewLine;

            // With no messages this returns an empty string, never null.
            return string.Join(
                separator,
                this.Messages.Select(m => m.Message));
        }

        /// <summary>
        /// Accumulates all validation messages in this <see cref="ValidationResult"/> instance
        /// into a single string, using Environment.NewLine as separator
        /// </summary>
        /// <returns>Returns a string containing all field messages</returns>
        public string AccumulateMessages()
        {
            return AccumulateMessages(Environment.NewLine);
        }

        /// <summary>
        /// Accumulates all validation messages in this <see cref="ValidationResult"/> instance
        /// that are related to the given <paramref name="fieldName"/> into a single string
        /// </summary>
        /// <param name="fieldName">The <see cref="FieldMessage.Field"/> for which we're accumulating messages</param>
        /// <param name="separator">Separator between messages, default is Environment.NewLine</param>
        /// <returns>Returns a string containing all field messages</returns>
        public string AccumulateFieldMessages(string fieldName, string separator)
        {
            if (separator == null)
                separator = Environment.NewLine;

            // Field names match exactly and case-sensitively; a field with no messages gives an
            // empty string.
            return string.Join(
                separator,
                this.Messages.Where(m => m.Field == fieldName).Select(m => m.Message));
        }

        /// <summary>
        /// Accumulates all validation messages in this <see cref="ValidationResult"/> instance
        /// that are related to the given <paramref name="fieldName"/> into a single string,
        /// using Environment.NewLine as separator
        /// </summary>
        /// <param name="fieldName">The <see cref="FieldMessage.Field"/> for which we're accumulating messages</param>
        /// <returns>Returns a string containing all field messages</returns>
        public string AccumulateFieldMessages(string fieldName)
        {
            return AccumulateFieldMessages(fieldName, Environment.NewLine);
        }

        #endregion

        #region ToString method

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(5000);

            sb.AppendLine("Validation Result");
            sb.AppendLine("-----------------");
            sb.AppendLine($"Is Valid: {IsValid}");
            sb.AppendLine($"Action: {Action}");
            sb.AppendLine("Messages: ");

            // Each message block ends with a blank line of its own, and AppendLine adds one more
            // line break after it.
            foreach (FieldMessage message in this.Messages)
            {
                sb.AppendLine(message.ToString());
            }

            sb.AppendLine();

            // The builder is only used locally, so clearing it after ToString changes nothing the
            // caller sees.
            string description = sb.ToString();
            sb.Clear();
            sb.Length = 0;

            return description;
        }
        #endregion
    }
}
