/*
 * A login form's view model: it holds the titles, labels, button text and location list a bound
 * view shows, plus the user id and password the user types. Setting UserId or Password runs
 * Validate, which records or clears an error per field and then raises PropertyChanged with an
 * empty name so the view rereads every property. The IDataErrorInfo indexer and Error both read
 * that error store, and EnableLogin is true only while Error is blank. The other setters return
 * early when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.CommonLogin {
  public class CommonLoginViewModel : INotifyPropertyChanged, IDataErrorInfo {
    public const int UserIdMaxLength = 16;
    public const int PasswordMaxLength = 128;
    /// <summary>
    /// Maps a property name to its current error message; a field that passes has no entry at all,
    /// so Count is the number of failing fields.
    /// </summary>
    readonly Dictionary<string, string> _fieldErrors;
    string _cancelButtonText;
    string _changePasswordButtonText;
    string _copywriteText;
    string _formTitle;
    string _locationLabel;
    BindingList<string> _locations;
    string _messages;
    string _okButtonText;
    string _password;
    string _passwordLabel;
    string _productName;
    bool _showLocation;
    string _userId;
    string _userIdLabel;
    string _versionText;

    public CommonLoginViewModel() {
      _fieldErrors = new Dictionary<string, string>();
    }

    public string VersionText {
      get { return (_versionText); }
      set {
        if (value == _versionText) return;
        _versionText = value;
        OnPropertyChanged();
      }
    }

    public string CopywriteText {
      get { return (_copywriteText); }
      set {
        if (value == _copywriteText) return;
        _copywriteText = value;
        OnPropertyChanged();
      }
    }

    public string UserId {
      get { return (_userId); }
      set {
        // There is no equality check here, so assigning the same id still revalidates and
        // notifies.
        _userId = value;
        Validate();
        OnPropertyChanged();
      }
    }

    public string Password {
      get { return (_password); }
      set {
        if (value == _password) return;
        _password = value;
        // Validate checks only UserId, so a blank password adds no error, but the call still
        // refreshes the bindings through SetError's notification.
        Validate();
        OnPropertyChanged();
      }
    }

    public bool EnableLogin {
      // Has no setter of its own; it is refreshed by SetError's empty-name notification. Example:
      // UserId "  " makes Error "Required", so this is false.
      get { return (string.IsNullOrWhiteSpace(Error)); }
    }

    public string OkButtonText {
      get { return (_okButtonText); }
      set {
        if (value == _okButtonText) return;
        _okButtonText = value;
        OnPropertyChanged();
      }
    }

    public string ChangePasswordButtonText {
      get { return (_changePasswordButtonText); }
      set {
        if (value == _changePasswordButtonText) return;
        _changePasswordButtonText = value;
        OnPropertyChanged();
      }
    }

    public string CancelButtonText {
      get { return (_cancelButtonText); }
      set {
        if (value == _cancelButtonText) return;
        _cancelButtonText = value;
        OnPropertyChanged();
      }
    }

    public string FormTitle {
      get { return (_formTitle); }
      set {
        if (value == _formTitle) return;
        _formTitle = value;
        OnPropertyChanged();
      }
    }

    public bool ShowLocation {
      get { return (_showLocation); }
      set {
        if (value == _showLocation) return;
        _showLocation = value;
        OnPropertyChanged();
      }
    }

    public string Messages {
      get { return (_messages); }
      set {
        if (value == _messages) return;
        _messages = value;
        OnPropertyChanged();
      }
    }

    public string ProductName {
      get { return (_productName); }
      set {
        if (value == _productName) return;
        _productName = value;
        OnPropertyChanged();
      }
    }

    public string UserIdLabel {
      get { return (_userIdLabel); }
      set {
        if (value == _userIdLabel) return;
        _userIdLabel = value;
        OnPropertyChanged();
      }
    }

    public string PasswordLabel {
      get { return (_passwordLabel); }
      set {
        if (value == _passwordLabel) return;
        _passwordLabel = value;
        OnPropertyChanged();
      }
    }

    public string LocationLabel {
      get { return (_locationLabel); }
      set {
        if (value == _locationLabel) return;
        _locationLabel = value;
        OnPropertyChanged();
      }
    }

    public BindingList<string> Locations {
      get { return (_locations); }
      set {
        // BindingList does not override Equals, so this compares by reference: a new list with the
        // same items still notifies.
        if (Equals(value, _locations)) return;
        _locations = value;
        OnPropertyChanged();
      }
    }

    public string this[string fieldName] {
      // Returns an empty string rather than null for a field without an entry, which binding
      // treats as no error.
      get { return ((_fieldErrors.ContainsKey(fieldName)) ? (_fieldErrors[fieldName]) : (string.Empty)); }
    }

    public string Error {
      // Joins all messages with commas in dictionary order. With only the UserId entry, Error is
      // just "Required".
      get { return ((_fieldErrors.Count < 1) ? (string.Empty) : (string.Join(",", _fieldErrors.Values))); }
    }

    public void Validate() {
      // Whitespace counts as missing: "  " gives "Required", while "bob" clears the entry.
      SetError("UserId", ((string.IsNullOrWhiteSpace(UserId)) ? ("Required") : (string.Empty)));
    }
    void SetError(string fieldName, string message) {
      if (string.IsNullOrWhiteSpace(message)) {
        if (_fieldErrors.ContainsKey(fieldName)) _fieldErrors.Remove(fieldName);
      } else {
        _fieldErrors[fieldName] = message;
      }
      // An empty property name tells listeners that all properties may have changed, which is how
      // the computed EnableLogin and Error get reread.
      OnPropertyChanged("");
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
      // Copying to a local keeps a handler that is removed between the null check and the call
      // from causing a null invocation.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
