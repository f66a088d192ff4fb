// Stands in for UpgradeHelpers.VB6.Gui's CommandButtonHelper: the designer component that carries VB6's CommandButton
// properties (Style, DisabledPicture, DownPicture, MaskColor, CorrectEventsBehavior) for the WinForms buttons of a
// form, as the trial balance import wizard (009) sets them. A graphical button (Style 1) shows its DownPicture while
// pressed and its DisabledPicture while disabled, as VB6 drew them.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UpgradeHelpers.VB6.Gui
{
    public class CommandButtonHelper : Component, ISupportInitialize
    {
        private class Settings
        {
            public int Style;
            public Image Picture;
            public bool Swapped;
            public Image DisabledPicture;
            public Image DownPicture;
            public Color MaskColor = Color.Silver;
            public bool CorrectEventsBehavior;
        }

        private readonly Dictionary<ButtonBase, Settings> _settings = new Dictionary<ButtonBase, Settings>();

        public CommandButtonHelper() { }

        public CommandButtonHelper(IContainer container) { container?.Add(this); }

        public void SetStyle(ButtonBase button, int style) { Of(button).Style = style; Show(button, false); }

        public int GetStyle(ButtonBase button) => Of(button).Style;

        public void SetDisabledPicture(ButtonBase button, Image picture) { Of(button).DisabledPicture = picture; Show(button, false); }

        public void SetDownPicture(ButtonBase button, Image picture) => Of(button).DownPicture = picture;

        public void SetMaskColor(ButtonBase button, Color color) => Of(button).MaskColor = color;

        public Color GetMaskColor(ButtonBase button) => Of(button).MaskColor;

        public void SetCorrectEventsBehavior(ButtonBase button, bool value) => Of(button).CorrectEventsBehavior = value;

        public bool GetCorrectEventsBehavior(ButtonBase button) => Of(button).CorrectEventsBehavior;

        public void BeginInit() { }

        public void EndInit() { }

        private Settings Of(ButtonBase button)
        {
            if (!_settings.TryGetValue(button, out var settings))
            {
                settings = new Settings();
                _settings.Add(button, settings);
                button.EnabledChanged += (s, e) => Show(button, false);
                button.MouseDown += (s, e) => Show(button, e.Button == MouseButtons.Left);
                button.MouseUp += (s, e) => Show(button, false);
            }
            return settings;
        }

        /// <summary>Shows a graphical button's picture for its state (disabled, pressed), else gives back its own.</summary>
        private void Show(ButtonBase button, bool pressed)
        {
            var settings = _settings[button];
            if (settings.Style != 1) return;
            var picture = !button.Enabled ? settings.DisabledPicture : pressed ? settings.DownPicture : null;
            if (picture != null)
            {
                if (!settings.Swapped) settings.Picture = button.Image;
                settings.Swapped = true;
                button.Image = picture;
            }
            else if (settings.Swapped)
            {
                settings.Swapped = false;
                button.Image = settings.Picture;
            }
        }
    }
}
