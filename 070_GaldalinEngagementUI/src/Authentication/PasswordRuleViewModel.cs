/*
 * Holds one password rule's display text and pass/fail state for data binding, raising
 * PropertyChanged when either changes. It can be built from a key and text, from rule data and
 * text, or from a check result. SetFrom later updates the pass state, but only when the result's
 * key matches this rule's key.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.Authentication
{
    public class PasswordRuleViewModel : INotifyPropertyChanged
    {
        private readonly PasswordRuleKeys _id;
        private bool _pass;
        private string _text;

        public PasswordRuleViewModel(PasswordRuleKeys id, string text)
        {
            _id = id;
            Text = text;
        }

        public PasswordRuleViewModel(PasswordRuleCheckResult validationResult)
        {
            _id = validationResult.Id;
            // The check result carries no display text, so Text falls back to the enum key's name.
            Text = Id.ToString();
            SetFrom(validationResult);
        }

        public PasswordRuleViewModel(PasswordRuleData passwordRuleData, string text)
        {
            _id = passwordRuleData.Id;
            Text = text;
        }

        public PasswordRuleKeys Id => _id;

        public string Text
        {
            get { return _text; }
            set
            {
                if (value == _text)
                    return;

                _text = value;
                OnPropertyChanged();
            }
        }

        public bool Pass
        {
            get { return _pass; }
            set
            {
                if (value == _pass)
                    return;

                _pass = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void SetFrom(PasswordRuleCheckResult validationResult)
        {
            // Results for other rules are ignored, so a caller can hand every result to every rule
            // view model.
            if(validationResult.Id == Id)
            {
                Pass = validationResult.Success == PasswordRuleResultValue.Pass;
                // An empty property name tells listeners that all properties may have changed.
                // Bindings therefore refresh even when Pass was unchanged and its setter stayed
                // silent.
                OnPropertyChanged(string.Empty);
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the handler to a local first means the null check and the call see the same
            // delegate, even if the last subscriber leaves in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
