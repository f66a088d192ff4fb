/*
 * Builds the selection for a table cell content control. The cell ID is the control's Tag, and the
 * row and table IDs come from the bookmarks that WordLibrary finds around the control. The cell's
 * data is then fetched from ClientServices.
 */
using Microsoft.Office.Interop.Word;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;

namespace Galdalin.KnowledgeCoach.Word {
    public class CellElementSelection : ElementSelection {
        public CellElementSelection(ContentControl selectedConntentControl, VstoFacade.FacadeWord word) {
	        Reset();
	        this.CellID = selectedConntentControl.Tag;
            this.RowBookMarkID = BusinessLogic.WordLibrary.RowBookMarkID(selectedConntentControl);
            // Each ID is parsed from its bookmark name, so the bookmark must be read first; all
            // three IDs must be resolved before the cell data fetch below.
            this.RowID = BusinessLogic.WordLibrary.GetUIElementIdFromBookmarkName(this.RowBookMarkID, UIElementType.Row);
            this.TableBookMarkID = BusinessLogic.WordLibrary.TableBookmarkID(selectedConntentControl);
            this.TableID = BusinessLogic.WordLibrary.GetUIElementIdFromBookmarkName(TableBookMarkID, UIElementType.Table);

            VolatileCellData = Galdalin.KnowledgeCoach.Services.ClientServices.GetCellData(word.BinderId, word.WorkpaperInstanceId, TableID, RowID, CellID);
        }
    }
}
