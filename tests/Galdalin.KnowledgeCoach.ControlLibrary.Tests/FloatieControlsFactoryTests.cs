using System.Linq;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

public class FloatieControlsFactoryTests
{
    // A check-box cell's floatie: the "Add custom value" link item (made by the data objects as LINK) becomes a link
    // with a separator below it, each answer a check box.
    [Fact]
    public void Check_box_floatie_shows_the_custom_value_link_first_then_one_check_box_per_answer()
    {
        var options = new OptionDataList
        {
            new OptionData("Add custom value", FlotieItemType.LINK),
            new OptionData("Yes", FlotieItemType.Control),
            new OptionData("No", FlotieItemType.Control),
        };

        var controls = new FloatieControlsFactory().GetFloatieControls(ControlType.CheckBox, options, "Yes", "wp", "binder", "title", "table", "row", "cell", null);

        Assert.Equal(new[] { "FlotieLink", "Label", "FloatieCheckBox", "FloatieCheckBox" }, controls.Select(c => c.GetType().Name).ToArray());
    }

    // A combo box takes its leading and trailing links out of the caller's list: only the answers are left in it.
    [Fact]
    public void Combo_box_floatie_takes_the_links_out_of_the_answer_list()
    {
        var options = new OptionDataList
        {
            new OptionData("Add custom value", FlotieItemType.Link),
            new OptionData("High", FlotieItemType.Control),
            new OptionData("Low", FlotieItemType.Control),
            new OptionData("Edit list", FlotieItemType.Link),
        };

        var controls = new FloatieControlsFactory().GetFloatieControls(ControlType.ComboBox, options, null, "wp", "binder", "title", "table", "row", "cell", null);

        Assert.Equal(new[] { "High", "Low" }, options.Cast<OptionData>().Select(o => o.Text).ToArray());
        Assert.Equal(2, controls.OfType<FlotieLink>().Count());
        Assert.Single(controls.OfType<FloatieComboBox>());
    }

    // The drop-down holds only the answers, and choosing an item reports the answer it shows: a trailing link is not an
    // item, and an "Add custom value" entry, which is never shown, does not shift the answers after it.
    [Fact]
    public void Combo_box_lists_only_the_answers_and_reports_the_one_chosen()
    {
        var options = new OptionDataList
        {
            new OptionData("High", FlotieItemType.Control),
            new OptionData("Low", FlotieItemType.Control),
            new OptionData("Edit list", FlotieItemType.Link),
        };
        var controls = new FloatieControlsFactory().GetFloatieControls(ControlType.ComboBox, options, null, "wp", "binder", "title", "table", "row", "cell", null);
        Assert.Equal(new[] { "High", "Low" }, controls.OfType<FloatieComboBox>().Single().Items.Cast<string>().ToArray());

        var comboBox = new FloatieComboBox(new OptionDataList
        {
            new OptionData("Add custom value", FlotieItemType.Control),
            new OptionData("High", FlotieItemType.Control),
            new OptionData("Low", FlotieItemType.Control),
        }, null);
        OptionData chosen = null;
        comboBox.OnUpdateFloatieData = optionData => chosen = optionData;
        comboBox.SelectedIndex = 1;

        Assert.Equal("Low", (string)comboBox.SelectedItem);
        Assert.Equal("Low", chosen.Text);
        Assert.True(chosen.IsSelected);
    }
}
