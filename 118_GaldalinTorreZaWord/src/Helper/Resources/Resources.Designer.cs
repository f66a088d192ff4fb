using System.Drawing;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Galdalin.TorreZa.Word.Helper.Resources
{
	[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					ResourceManager resourceManager = new ResourceManager("Galdalin.TorreZa.Word.Helper.Resources.Resources", typeof(Resources).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		internal static Bitmap AcceptAllChangesImage
		{
			get
			{
				object @object = ResourceManager.GetObject("AcceptAllChangesImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap AcceptAllChangesImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("AcceptAllChangesImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string AcceptAllChangesMenuTexts
		{
			get
			{
				return ResourceManager.GetString("AcceptAllChangesMenuTexts", resourceCulture);
			}
		}
		internal static string AcceptAllRowCustomization
		{
			get
			{
				return ResourceManager.GetString("AcceptAllRowCustomization", resourceCulture);
			}
		}
		internal static string AcceptRowCustomization
		{
			get
			{
				return ResourceManager.GetString("AcceptRowCustomization", resourceCulture);
			}
		}
		internal static string AccountResearchManagerTexts
		{
			get
			{
				return ResourceManager.GetString("AccountResearchManagerTexts", resourceCulture);
			}
		}
		internal static string ApplicationName
		{
			get
			{
				return ResourceManager.GetString("ApplicationName", resourceCulture);
			}
		}
		internal static Icon ConfigureSignOffMenuIcon
		{
			get
			{
				object @object = ResourceManager.GetObject("ConfigureSignOffMenuIcon", resourceCulture);
				return (Icon)@object;
			}
		}
		internal static Bitmap ConfigureSignOffMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("ConfigureSignOffMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ConfigureSignOffMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("ConfigureSignOffMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string ConfigureSignOffMenuTexts
		{
			get
			{
				return ResourceManager.GetString("ConfigureSignOffMenuTexts", resourceCulture);
			}
		}
		internal static Bitmap DeleteRowsMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("DeleteRowsMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap DeleteRowsMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("DeleteRowsMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string DeleteRowsMenuTexts
		{
			get
			{
				return ResourceManager.GetString("DeleteRowsMenuTexts", resourceCulture);
			}
		}
		internal static Icon DeleteSignOffMenuIcon
		{
			get
			{
				object @object = ResourceManager.GetObject("DeleteSignOffMenuIcon", resourceCulture);
				return (Icon)@object;
			}
		}
		internal static Bitmap DeleteSignOffMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("DeleteSignOffMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap DeleteSignOffMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("DeleteSignOffMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string DeleteSignOffMenuTexts
		{
			get
			{
				return ResourceManager.GetString("DeleteSignOffMenuTexts", resourceCulture);
			}
		}
		internal static Bitmap ePAWPMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("ePAWPMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ePAWPMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("ePAWPMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap imagebulb
		{
			get
			{
				object @object = ResourceManager.GetObject("imagebulb", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap InsertRowAboveMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("InsertRowAboveMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap InsertRowAboveMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("InsertRowAboveMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string InsertRowAboveMenuTexts
		{
			get
			{
				return ResourceManager.GetString("InsertRowAboveMenuTexts", resourceCulture);
			}
		}
		internal static Bitmap InsertRowBelowMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("InsertRowBelowMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap InsertRowBelowMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("InsertRowBelowMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string InsertRowBelowMenuTexts
		{
			get
			{
				return ResourceManager.GetString("InsertRowBelowMenuTexts", resourceCulture);
			}
		}
		internal static string TorreZaMenuTexts
		{
			get
			{
				return ResourceManager.GetString("TorreZaMenuTexts", resourceCulture);
			}
		}
		internal static string TorreZaTickMarkToolbarTexts
		{
			get
			{
				return ResourceManager.GetString("TorreZaTickMarkToolbarTexts", resourceCulture);
			}
		}
		internal static string TorreZaToolbarTexts
		{
			get
			{
				return ResourceManager.GetString("TorreZaToolbarTexts", resourceCulture);
			}
		}
		internal static string KTGuidanceTexts
		{
			get
			{
				return ResourceManager.GetString("KTGuidanceTexts", resourceCulture);
			}
		}
		internal static Icon MarkAsNAMenuIcon
		{
			get
			{
				object @object = ResourceManager.GetObject("MarkAsNAMenuIcon", resourceCulture);
				return (Icon)@object;
			}
		}
		internal static Bitmap MarkAsNAMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("MarkAsNAMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap MarkAsNAMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("MarkAsNAMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string MarkAsNAMenuTexts
		{
			get
			{
				return ResourceManager.GetString("MarkAsNAMenuTexts", resourceCulture);
			}
		}
		internal static string NoTips_Msg_DoubleClick
		{
			get
			{
				return ResourceManager.GetString("NoTips_Msg_DoubleClick", resourceCulture);
			}
		}
		internal static string GaldalinTorreZaWebsite
		{
			get
			{
				return ResourceManager.GetString("GaldalinTorreZaWebsite", resourceCulture);
			}
		}
		internal static string ProtectTableMenuTexts
		{
			get
			{
				return ResourceManager.GetString("ProtectTableMenuTexts", resourceCulture);
			}
		}
		internal static string RejectAllRowCustomization
		{
			get
			{
				return ResourceManager.GetString("RejectAllRowCustomization", resourceCulture);
			}
		}
		internal static string RejectRowCustomization
		{
			get
			{
				return ResourceManager.GetString("RejectRowCustomization", resourceCulture);
			}
		}
		internal static Bitmap ResetAnswerMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("ResetAnswerMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ResetAnswerMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("ResetAnswerMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string ResetAnswerMenuTexts
		{
			get
			{
				return ResourceManager.GetString("ResetAnswerMenuTexts", resourceCulture);
			}
		}
		internal static Bitmap ShowAllReviewersImage
		{
			get
			{
				object @object = ResourceManager.GetObject("ShowAllReviewersImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ShowAllReviewersImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("ShowAllReviewersImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string ShowAllReviewersMenuTexts
		{
			get
			{
				return ResourceManager.GetString("ShowAllReviewersMenuTexts", resourceCulture);
			}
		}
		internal static string ShowCustomizationPane
		{
			get
			{
				return ResourceManager.GetString("ShowCustomizationPane", resourceCulture);
			}
		}
		internal static Icon SignoffMenuIcon
		{
			get
			{
				object @object = ResourceManager.GetObject("SignoffMenuIcon", resourceCulture);
				return (Icon)@object;
			}
		}
		internal static Bitmap SignOffMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("SignOffMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap SignOffMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("SignOffMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string SignoffMenuTexts
		{
			get
			{
				return ResourceManager.GetString("SignoffMenuTexts", resourceCulture);
			}
		}
		internal static string StandAloneClientBeginDatePopupTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientBeginDatePopupTexts", resourceCulture);
			}
		}
		internal static string StandAloneClientBeginDateTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientBeginDateTexts", resourceCulture);
			}
		}
		internal static string StandAloneClientEndDatePopupTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientEndDatePopupTexts", resourceCulture);
			}
		}
		internal static string StandAloneClientEndDateTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientEndDateTexts", resourceCulture);
			}
		}
		internal static string StandAloneClientInformation
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientInformation", resourceCulture);
			}
		}
		internal static string StandAloneClientInfoText
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientInfoText", resourceCulture);
			}
		}
		internal static string StandAloneClientInfoTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientInfoTexts", resourceCulture);
			}
		}
		internal static string StandAloneClientNamePopupTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientNamePopupTexts", resourceCulture);
			}
		}
		internal static string StandAloneClientNameTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneClientNameTexts", resourceCulture);
			}
		}
		internal static string StandaloneHelpFileName
		{
			get
			{
				return ResourceManager.GetString("StandaloneHelpFileName", resourceCulture);
			}
		}
		internal static string StandAloneInsertClientDataTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneInsertClientDataTexts", resourceCulture);
			}
		}
		internal static string StandAloneRefreshClientInfoTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneRefreshClientInfoTexts", resourceCulture);
			}
		}
		internal static string StandAloneTickMarkDefinationTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneTickMarkDefinationTexts", resourceCulture);
			}
		}
		internal static string StandAloneTickMarkTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneTickMarkTexts", resourceCulture);
			}
		}
		internal static string StandAloneTickMarkToolbarTexts
		{
			get
			{
				return ResourceManager.GetString("StandAloneTickMarkToolbarTexts", resourceCulture);
			}
		}
		internal static Bitmap TableTemplate
		{
			get
			{
				object @object = ResourceManager.GetObject("TableTemplate", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TableTemplate_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("TableTemplate_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TrackChangesImage
		{
			get
			{
				object @object = ResourceManager.GetObject("TrackChangesImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TrackChangesImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("TrackChangesImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string TrackChangesMenuTexts
		{
			get
			{
				return ResourceManager.GetString("TrackChangesMenuTexts", resourceCulture);
			}
		}
		internal static string UnprotectTableMenuTexts
		{
			get
			{
				return ResourceManager.GetString("UnprotectTableMenuTexts", resourceCulture);
			}
		}
		internal static Bitmap ViewSmartTipsMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("ViewSmartTipsMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ViewSmartTipsMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("ViewSmartTipsMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string ViewTipsMenuTexts
		{
			get
			{
				return ResourceManager.GetString("ViewTipsMenuTexts", resourceCulture);
			}
		}
		internal static string WordAddinID
		{
			get
			{
				return ResourceManager.GetString("WordAddinID", resourceCulture);
			}
		}
		internal static string WordCommands
		{
			get
			{
				return ResourceManager.GetString("WordCommands", resourceCulture);
			}
		}
		internal static Bitmap WorkpaperPropertiesMenuImage
		{
			get
			{
				object @object = ResourceManager.GetObject("WorkpaperPropertiesMenuImage", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap WorkpaperPropertiesMenuImage_Mask
		{
			get
			{
				object @object = ResourceManager.GetObject("WorkpaperPropertiesMenuImage_Mask", resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string WorkpaperPropertiesMenuTexts
		{
			get
			{
				return ResourceManager.GetString("WorkpaperPropertiesMenuTexts", resourceCulture);
			}
		}
		internal Resources()
		{
		}
	}
}
