using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Types;
using Microsoft.Office.Interop.Word;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Office.Word
{
	/// <summary>
	/// Unprotects a Word document when constructed and hands WordProtection.Reprotect to the base
	/// scope, so protection is restored when the scope ends. Each public constructor creates its
	/// own WordProtection, so Reprotect acts on the same instance that did the unprotecting.
	/// </summary>
	public class ScopeWordProtection : ScopeAction
	{
		/// <summary>
		/// Basic constructor, unprotects file and then returns a scope for resetting the protection mode of the document.
		/// </summary>
		/// <param name="document">The document to unprotect.</param>
		/// <param name="checkLockedField">If true, check only if document is locked for protection mode.</param>
		public ScopeWordProtection(_Document document, bool checkLockedField = false) : this(new WordProtection(), document, checkLockedField)
		{
		}

		/// <summary>
		/// Normal constructor (manages its own file controller). Unprotects file and then returns a scope for resetting the protection mode of the document.
		/// </summary>
		/// <param name="fileController">Our own file controller for us to use.</param>
		/// <param name="document">The document to unprotect.</param>
		/// <param name="checkLockedField">If true, check only if document is locked for protection mode.</param>
		private ScopeWordProtection(WordProtection fileController, _Document document, bool checkLockedField = false) : base(fileController.Reprotect)
		{
			try
			{
				// If this throws, the constructor fails and the caller gets no scope to dispose,
				// so Reprotect is not run through it.
				fileController.Unprotect(document, checkLockedField);
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Basic constructor, unprotects file and then returns a scope for resetting the protection mode of the document.
		/// </summary>
		/// <param name="document">The document to unprotect.</param>
		/// <param name="protectionStatus">Returns with information about the original unprotection status of the document.</param>
		/// <param name="checkLockedField">If true, check only if document is locked for protection mode.</param>
		public ScopeWordProtection(_Document document, out ProtectionStatus protectionStatus, bool checkLockedField = false) : this(new WordProtection(), document, out protectionStatus, checkLockedField)
		{
		}

		/// <summary>
		/// Normal constructor (manages its own file controller). Unprotects file and then returns a scope for resetting the protection mode of the document.
		/// </summary>
		/// <param name="fileController">Our own file controller for us to use.</param>
		/// <param name="document">The document to unprotect.</param>
		/// <param name="protectionStatus">Returns with information about the original unprotection status of the document.</param>
		/// <param name="checkLockedField">If true, check only if document is locked for protection mode.</param>
		private ScopeWordProtection(WordProtection fileController, _Document document, out ProtectionStatus protectionStatus, bool checkLockedField = false) : base(fileController.Reprotect)
		{
			try
			{
				// The status returned here describes the document's protection before this scope
				// changed it, and is handed back to the caller through the out parameter.
				protectionStatus = fileController.Unprotect(document, checkLockedField);
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}
	}
}
