/*
 * Adds helpers to the Word automation application object that tolerate a null or failing
 * application: they read the active document and the open-document count, quit without saving,
 * switch the customization context to the Normal template, set field shading, and find, add, show,
 * enable, reset or delete command bars. Most methods swallow exceptions and return null, false or
 * zero, so callers must check results instead of relying on exceptions. Every command-bar method
 * first looks the bar up through a lookup helper, so a missing bar becomes a no-op. Reading the
 * active document calls the open-document check, which calls the count method, and that traces the
 * count on each call.
 */
using System;
using Microsoft.Office.Core;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Office
{
	public static class ExtensionFunctions_WordApplication
	{
		public static Microsoft.Office.Interop.Word.Document GetActiveDocumentSafely(this Microsoft.Office.Interop.Word._Application appWord)
		{
			Microsoft.Office.Interop.Word.Document wordDocument = null;
			try
			{
				// ActiveDocument is read only when the count is above zero; any failure, including
				// from that read, leaves the result null.
				if (appWord.IsAnyDocumentOpen())
				{
					wordDocument = appWord.ActiveDocument;
				}
			}
			catch (Exception)
			{
			}
			return wordDocument;
		}

		public static bool IsAnyDocumentOpen(this Microsoft.Office.Interop.Word._Application appWord)
		{
			bool result = false;
			try
			{
				// An exception from the count call yields false.
				result = appWord.GetDocumentsCount() > 0;
			}
			catch (Exception)
			{
			}
			return result;
		}

		public static int GetDocumentsCount(this Microsoft.Office.Interop.Word._Application appWord)
		{
			int documentCount = 0;
			// A null application or a null collection gives 0 without throwing; Documents is read
			// twice here, once for the null check and once for Count.
			if (appWord != null && appWord.Documents != null)
			{
				documentCount = appWord.Documents.Count;
			}
			GaldalinTrace.WriteLine(5u, "Word.Application.Documents.Count=" + documentCount);
			return documentCount;
		}

		public static void QuitCleanly(this Microsoft.Office.Interop.Word._Application appWord)
		{
			if (appWord == null)
			{
				return;
			}
			// The timer is disposed after Quit returns or throws, because the catch sits inside
			// the using block.
			using (new FunctionTimer())
			{
				try
				{
					// Unsaved edits in every open document are discarded; the arguments are boxed
					// into object locals because Quit takes them by ref.
					object saveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
					object originalFormat = Microsoft.Office.Interop.Word.WdOriginalFormat.wdWordDocument;
					object routeDocument = false;
					appWord.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}
		}

		public static Microsoft.Office.Interop.Word.Template SetNormalCustomizationContext(this Microsoft.Office.Interop.Word._Application wordApp)
		{
			Microsoft.Office.Interop.Word.Template result = null;
			try
			{
				// The object cast makes this a reference comparison; when the context already is
				// the Normal template, null is returned, so a caller restoring the returned
				// template must skip null.
				if ((object)wordApp.CustomizationContext != wordApp.NormalTemplate)
				{
					result = (Microsoft.Office.Interop.Word.Template)wordApp.CustomizationContext;
					wordApp.CustomizationContext = wordApp.NormalTemplate;
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				// If the failure came after result was read, that template is still returned; if
				// this assignment also throws, the exception leaves the method.
				wordApp.CustomizationContext = wordApp.NormalTemplate;
			}
			return result;
		}

		public static void SetFieldShadingSafely(this Microsoft.Office.Interop.Word._Application wordApp, Microsoft.Office.Interop.Word.WdFieldShading shading)
		{
			try
			{
				// Field shading is left unchanged in print preview and in reading layout, and any
				// error is ignored.
				if (wordApp.ActiveWindow.View.Type != Microsoft.Office.Interop.Word.WdViewType.wdPrintPreview && !wordApp.ActiveWindow.View.ReadingLayout)
				{
					wordApp.ActiveWindow.View.FieldShading = shading;
				}
			}
			catch (Exception)
			{
			}
		}

		public static bool IsFrenchLanguageID(this Microsoft.Office.Interop.Word._Application wordApp)
		{
			return wordApp.LanguageSettings.IsFrenchLanguageID();
		}

		public static CommandBar GetCommandBarSafely(this Microsoft.Office.Interop.Word._Application application, string name)
		{
			CommandBar result = null;
			try
			{
				// Any exception from the indexer yields null.
				result = application.CommandBars[name];
			}
			catch (Exception)
			{
			}
			return result;
		}

		public static CommandBar GetCommandBarSafely(this Microsoft.Office.Interop.Word._Application application, int index)
		{
			CommandBar result = null;
			try
			{
				result = application.CommandBars[index];
			}
			catch (Exception)
			{
			}
			return result;
		}

		public static void EnableCommandBarSafely(this Microsoft.Office.Interop.Word._Application application, string caption, bool enabled)
		{
			try
			{
				if (application != null)
				{
					CommandBar commandBarSafely = application.GetCommandBarSafely(caption);
					// Enabled is written only when it differs from the requested value.
					if (commandBarSafely != null && commandBarSafely.Enabled != enabled)
					{
						commandBarSafely.Enabled = enabled;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public static void ShowCommandBarSafely(this Microsoft.Office.Interop.Word._Application application, string caption, bool show)
		{
			try
			{
				if (application != null)
				{
					CommandBar commandBarSafely = application.GetCommandBarSafely(caption);
					if (commandBarSafely != null)
					{
						commandBarSafely.Visible = show;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public static void ResetCommandBarSafely(this Microsoft.Office.Interop.Word._Application application, string caption)
		{
			try
			{
				if (application != null)
				{
					CommandBar commandBarSafely = application.GetCommandBarSafely(caption);
					if (commandBarSafely != null)
					{
						GaldalinTrace.WriteLineWithContext(5u, "Resetting CommandBar " + caption);
						commandBarSafely.Reset();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public static void ResetCommandBarSafely(this Microsoft.Office.Interop.Word._Application application, int index)
		{
			try
			{
				if (application == null)
				{
					return;
				}
				CommandBar commandBarSafely = application.GetCommandBarSafely(index);
				if (commandBarSafely != null)
				{
					// The name for the trace is read from the bar, since only its index was given.
					GaldalinTrace.WriteLineWithContext(5u, "Resetting CommandBar " + commandBarSafely.Name);
					commandBarSafely.Reset();
				}
			}
			catch (Exception)
			{
			}
		}

		public static CommandBar AddCommandBarSafely(this Microsoft.Office.Interop.Word._Application application, string caption)
		{
			CommandBar result = null;
			try
			{
				if (application != null)
				{
					// An existing bar with this caption is returned instead of adding a duplicate;
					// Type.Missing leaves the other optional Add arguments at their defaults.
					result = (application.GetCommandBarSafely(caption) ?? application.CommandBars.Add(caption, Type.Missing, Type.Missing, Type.Missing));
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

		public static void DeleteCommandBarSafely(this Microsoft.Office.Interop.Word._Application application, string caption)
		{
			try
			{
				if (application != null)
				{
					CommandBar commandBarSafely = application.GetCommandBarSafely(caption);
					if (commandBarSafely != null)
					{
						// This trace call passes no level number, unlike the other trace calls
						// here.
						GaldalinTrace.WriteLineWithContext("Deleting CommandBar: " + caption);
						commandBarSafely.Delete();
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
