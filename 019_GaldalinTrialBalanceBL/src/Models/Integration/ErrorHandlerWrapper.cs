/*
 * Passes message-box and message-text requests to the static ErrorHandler so callers can work
 * against IWrapErrorHandler. The three DisplayMessageBox overloads differ only in how much they
 * pass on: style, extra text and caption.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    using Galdalin.TrialBalance.Infrastructure;
    using System;

    [Log(AttributeExclude = true)]
    public class ErrorHandlerWrapper : IWrapErrorHandler
    {
        public int DisplayMessageBox(MessageId id)
        {
            return ErrorHandler.DisplayMessageBox(id);
        }

        public int DisplayMessageBox(MessageId messageId, Microsoft.VisualBasic.MsgBoxStyle messageBoxStyle)
        {
            return ErrorHandler.DisplayMessageBox(messageId, messageBoxStyle);
        }

        public int DisplayMessageBox(MessageId messageId, Microsoft.VisualBasic.MsgBoxStyle messageBoxStyle, string additionalInfo, string caption)
        {
            return ErrorHandler.DisplayMessageBox(messageId, messageBoxStyle, additionalInfo, caption);
        }

        /// <summary>
        /// Unlike the DisplayMessageBox overloads, this returns a string instead of an int, and it
        /// passes additionalInfo on unchanged.
        /// </summary>
        public string GetMessage(MessageId messageId, String additionalInfo)
        {
            return ErrorHandler.GetMessage(messageId, additionalInfo);
        }
    }
}
