using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public enum ControlType
    {
        /// <summary>
        /// Only RadioButton is numbered explicitly; CheckBox and ComboBox follow as 1 and 2.
        /// </summary>
        RadioButton = 0,
        CheckBox,
        ComboBox,
        // The names the VSTO facade (012) gives these controls.
        Radiobutton = RadioButton,
        Checkbox = CheckBox,
        Dropdown = ComboBox,
        // The names the title controls' risk panes (025) give the single- and multi-select controls.
        SingleSelect = RadioButton,
        Option = RadioButton,
        MultiSelect = CheckBox,
        // A member the knowledge-coach Word document (013) uses for free-form cells (3: no number stands for it in the tree).
        TextBox = 3
    }

    public delegate void UpdateFloatieData(OptionData optionData);

    public delegate void UpdateSelectedFlotieItem(FlotieItemType flotieItemType);
    
    public delegate void FilterActivated();
    

    /// <summary>
    /// referenceObject is untyped, so handlers must cast it to whatever type the caller passed.
    /// </summary>
    public delegate void UpdateCellDataFromFlotie(string cellId, OptionDataList optionList, string commentText, object referenceObject);

    public delegate bool ItemValidateDuplicate(string newName);

    public delegate void OkClicked(bool isOkClicked);

    public delegate void UpdateItems(OptionDataList selectedItems);

    /// <summary>
    /// A floatie control holds its option list, its current option, its parent control and two
    /// callbacks. StopEvents is a settable flag.
    /// </summary>
    public interface IFloatieControl
    {
        OptionDataList OptionDataList { get; set; }
        OptionData OptionData { get; set; }
        Control ParentFlotieControl { get; set; }
        UpdateFloatieData OnUpdateFloatieData { get; set; }
        UpdateSelectedFlotieItem OnUpdateSelectedFlotieItem { get; set; }
        bool StopEvents { get; set; }
    }
}
