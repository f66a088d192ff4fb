/*
 * Unprotects a Word document inside a ScopeWordProtection and throws an ErrorMessageException with
 * the given message when its status shows it cannot be unprotected.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Office.Word
{
	public class WordDocumentValidator
	{

		public static void ValidateFileIsOrCanBeUnprotected(_Document doc, MessageId messageId = MessageId.ErrMsgFileProtectedPasswordRequired)
		{
			try
			{
				ProtectionStatus protectionStatus;

				// The scope unprotects on construction and is disposed even when the throw below
				// leaves the block.
				using (new ScopeWordProtection(doc, out protectionStatus))
				{
					if (protectionStatus == ProtectionStatus.ProtectedCannotUnprotect)
					{
						throw new ErrorMessageException(messageId, MsgBoxStyle.Critical);
					}
				}
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}
	}
}
