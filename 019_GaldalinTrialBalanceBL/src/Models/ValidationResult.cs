using System;
using System.Linq;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Models
{
    /// <summary>
    /// Модель для представления результата валидации.
    /// </summary>
    [Log(AttributePriority = 2)]
    public class ValidationResult
    {
        #region Fields

        /// <summary>
        /// Сообщения.
        /// </summary>
        private readonly FieldMessageList _messages;

        #endregion

        #region Constructors

        public ValidationResult()
        {
            _messages = new FieldMessageList();
            // An empty result counts as valid; any Add clears this and nothing sets it back to
            // true.
            IsValid = true;
        }

        /// <summary>
        /// Creates an already invalid result with one message and the Block action.
        /// </summary>
        public ValidationResult(string fieldName, string errorMessage)
        {
            _messages = new FieldMessageList();
            Add(fieldName, errorMessage);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Результат проверки.
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Действие вслучае возникновения ошибки.
        /// </summary>
        public ValidationAction Action { get; set; }

        /// <summary>
        /// Сообщения.
        /// </summary>
        public FieldMessageList Messages
        {
            get
            {
                // Returns a copy, so callers cannot change this result's messages; only Add and
                // Merge do.
                return new FieldMessageList(_messages);
            }
        }
        #endregion

        #region Operators

        public static implicit operator bool(ValidationResult vr)
        {
            // A null result converts to false, so a missing result never passes an if check.
            if (vr == null)
            {
                return false;
            }
            return vr.IsValid;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Добавить сообщение.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        public void Add(FieldMessage message)
        {
            // Without an explicit action the message is treated as blocking.
            Add(message, ValidationAction.Block);
        }

        /// <summary>
        /// Добавить сообщение с указанным действием.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="action">Действие.</param>
        public void Add(FieldMessage message, ValidationAction action)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // Adding any message marks the result invalid, whatever the action given.
            IsValid = false;
            MergeAction(action);
            _messages.Add(message);
        }

        /// <summary>
        /// Keeps the highest action seen, comparing the enum values, so a lower action never
        /// downgrades it. For example, Block added after a lower action stays Block, whichever
        /// comes first.
        /// </summary>
        private void MergeAction(ValidationAction action)
        {
            if (action > Action)
            {
                Action = action;
            }
        }

        /// <summary>
        /// Добавить сообщение по указанному полю.
        /// </summary>
        /// <param name="fieldName">Имя поля.</param>
        /// <param name="message">Сообщение.</param>
        public void Add(string fieldName, string message)
        {
            var m = new FieldMessage
            {
                Field = fieldName,
                Message = message
            };
            Add(m);
        }

        /// <summary>
        /// Добавить сообщение по указанному полю с заданным действием.
        /// </summary>
        /// <param name="fieldName">Имя поля.</param>
        /// <param name="message">Сообщение.</param>
        /// <param name="action">Действие.</param>
        public void Add(string fieldName, string message, ValidationAction action)
        {
            var m = new FieldMessage
            {
                Field = fieldName,
                Message = message
            };
            Add(m, action);
        }

        /// <summary>
        /// Добавить сообщения результата проверки текущему результату.
        /// </summary>
        /// <param name="result">Результат для добавления.</param>
        public void Merge(ValidationResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            // Valid only when both results are valid; the messages and the higher action are taken
            // from the other result as well.
            IsValid = IsValid && result.IsValid;
            MergeAction(result.Action);
            // Reads the other result's field directly, avoiding the copy the Messages getter
            // makes.
            foreach (var m in result._messages)
            {
                _messages.Add(m);
            }
        }

        /// <summary>
        /// Объединить сообщения в строку по указанному разделителю.
        /// </summary>
        /// <param name="separator">Разделитель. Если параметр не указан - используется Environment.NewLine.</param>
        /// <returns>Строка, склеенных с помощью указанного разделителя сообщений.</returns>
        public string AccumulateMessages(string separator)
        {
            // A null separator falls back to the line break; an empty string is kept and joins the
            // messages with nothing between them.
            if (separator == null)
            {
                separator = Environment.NewLine;
            }
            // With no messages this returns an empty string.
            return string.Join(separator, Messages.Select(m => m.Message));
        }

        /// <summary>
        /// Объединить сообщения в строку, используя в качестве разделителя - Environment.NewLine.
        /// </summary>
        /// <returns>Строка, склеенных с помощью указанного разделителя сообщений.</returns>
        public string AccumulateMessages()
        {
            return AccumulateMessages(Environment.NewLine);
        }
        #endregion
    }
}
