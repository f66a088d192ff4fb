using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The dialog of a date range: a start and an end, each a date or a keyword (DatePickerKeywordControl).
    /// StartValue, EndValue and SelectionType seed it; on OK they hold what was chosen, on Cancel SelectionType is
    /// None.
    /// </summary>
    public class MultiDatePickerKeywordControl : Window
    {
        private readonly DatePickerKeywordControl _start = new DatePickerKeywordControl();
        private readonly DatePickerKeywordControl _end = new DatePickerKeywordControl();

        public MultiDatePickerKeywordControl()
        {
            // A default only. The caller seeds SelectionType after construction.
            SelectionType = MultiSelectionType.None;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;

            Button ok = new Button { Content = CommonUIStrings.OKInCaps, IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
            Button cancel = new Button { Content = CommonUIStrings.Cancel, IsCancel = true, MinWidth = 75, Margin = new Thickness(4) };
            ok.Click += delegate { Accept(); };
            // Cancel resets SelectionType to None so the caller can tell nothing was chosen.
            // Setting DialogResult closes the window.
            cancel.Click += delegate { SelectionType = MultiSelectionType.None; DialogResult = false; };

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(_start);
            panel.Children.Add(_end);
            panel.Children.Add(buttons);
            Content = panel;

            // Seeding waits for Loaded because StartValue, EndValue, KeyWordsList and
            // SelectionType are set after the constructor runs.
            Loaded += delegate { Seed(); };
        }

        public string StartValue { get; set; }

        public string EndValue { get; set; }

        public ObservableCollection<KeywordData> KeyWordsList { get; set; }

        public MultiSelectionType SelectionType { get; set; }

        private void Seed()
        {
            _start.KeyWordsList = KeyWordsList;
            _end.KeyWordsList = KeyWordsList;
            // The first word of each MultiSelectionType names the start and the second the end;
            // for example, KeywordAndDate is a keyword start and a date end.
            bool startIsKeyword = SelectionType == MultiSelectionType.KeywordAndDate || SelectionType == MultiSelectionType.KeywordAndKeyword;
            bool endIsKeyword = SelectionType == MultiSelectionType.DateAndKeyword || SelectionType == MultiSelectionType.KeywordAndKeyword;
            Seed(_start, StartValue, startIsKeyword);
            Seed(_end, EndValue, endIsKeyword);
        }

        private static void Seed(DatePickerKeywordControl picker, string value, bool isKeyword)
        {
            // An empty value leaves the picker as it is.
            if (string.IsNullOrEmpty(value))
                return;
            if (isKeyword)
            {
                picker.SetKeyword(value);
            }
            else
            {
                picker.Text = value;
            }
        }

        private void Accept()
        {
            // If either picker is invalid, the dialog stays open and StartValue, EndValue and
            // SelectionType keep their earlier values.
            if (!_start.CheackIsValid() || !_end.CheackIsValid())
                return;
            StartValue = _start.Text;
            EndValue = _end.Text;
            bool startIsKeyword = _start.SelectedType == SelectedDateType.Keyword;
            bool endIsKeyword = _end.SelectedType == SelectedDateType.Keyword;
            // The reverse of Seed's mapping: the start picks the first word, the end the second.
            if (startIsKeyword)
                SelectionType = endIsKeyword ? MultiSelectionType.KeywordAndKeyword : MultiSelectionType.KeywordAndDate;
            else
                SelectionType = endIsKeyword ? MultiSelectionType.DateAndKeyword : MultiSelectionType.DateAndDate;
            DialogResult = true;
        }
    }
}
