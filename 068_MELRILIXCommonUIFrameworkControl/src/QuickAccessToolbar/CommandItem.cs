/*
 * Plain data holder that pairs a title and a name with an image source; the constructor sets all
 * three, and each stays publicly writable.
 */
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls.QuickAccessToolbar
{
    public class CommandItem
    {
        public CommandItem(string title, string name, ImageSource image)
        {
            Title = title;
            Name = name;
            Image = image;
        }

        public string Name { get; set; }
        public string Title { get; set; }
        public ImageSource Image { get; set; }
    }
}
