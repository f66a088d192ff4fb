namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using Annotations;
	using Galdalin.Engagement.BL.Entities.Enums;
	using Galdalin.Engagement.Infrastructure.Guids;
	using Galdalin.Engagement.UI.Shared;

	public class DefineWorkpaperViewModel : INotifyPropertyChanged, IDataErrorInfo, IEditableObject
	{
		private readonly Dictionary<string, string> _fieldErrors;
		private FieldValues _currentValues;
		private bool _initialized;
		private FieldValues _initializedValues;
		private FieldValues _oldValues;
		private string _selectedWorkpaperError;
		private WorkpaperGuid _id;
		private  string _lastReplaceFileWith;
		private  string _sourceFilePath;
		private  string _sourceFileExtension;
		private bool _overwrite = true;

		public DefineWorkpaperViewModel(string sourceFilePath, string sourceFileExtension)
		{
			this._fieldErrors = new Dictionary<string, string>();
			this._currentValues = new FieldValues();

			this.SourceFilePath = sourceFilePath;
			this.SourceFileExtension = sourceFileExtension;
			// Every instance gets a fresh identity, so two rows built from the same file still
			// have different Ids.
			this.Id = Guid.NewGuid();
		}

		public WorkpaperGuid Id
		{
			get => this._id;
			private set => this._id = value;
		}

		public string Index
		{
			get => this._currentValues.Index;
			set
			{
				if (value == this._currentValues.Index) return;
				this._currentValues.Index = value;
				this.OnPropertyChanged();
			}
		}

		public string Name
		{
			get => this._currentValues.Name;
			set
			{
				if (value == this._currentValues.Name) return;
				this._currentValues.Name = value;
				this.OnPropertyChanged();
			}
		}

		public SimpleTabViewModel Tab {
			get => this._currentValues.Tab;
			set
			{
				// object.Equals handles a null tab on either side; the comparison depends on
				// SimpleTabViewModel's own Equals.
				if (object.Equals(value, this._currentValues.Tab)) return;
				this._currentValues.Tab = value;
				this.OnPropertyChanged();
			}
		}

		public RollForward RollforwardId
		{
			get => this._currentValues.RollforwardId;
			set
			{
				if (value == this._currentValues.RollforwardId) return;
				this._currentValues.RollforwardId = value;

				// Leaving FromGlobalFile clears the replacement path and its error. Because the
				// setter below ignores empty values, LastReplaceFileWith survives this clear.
				if (value != RollForward.ReplaceInRollForwardWithLatestKnowledgeCoachContent)
				{
					this.ReplaceFileWith = string.Empty;
					this.ClearFieldError(nameof(this.ReplaceFileWith));
				}
				else
				{
					// Returning to FromGlobalFile restores the last non-blank path the user chose,
					// or else falls back to the source file itself.
					this.ReplaceFileWith = string.IsNullOrWhiteSpace(this.LastReplaceFileWith)
						? this.SourceFilePath : this.LastReplaceFileWith;
				}

				// Raised after ReplaceFileWith has already raised its own change, so listeners see
				// ReplaceFileWith update before RollforwardId.
				this.OnPropertyChanged();
			}
		}

		public string ReplaceFileWith
		{
			get => this._currentValues.ReplaceFileWith;
			set
			{
				if (value == this._currentValues.ReplaceFileWith) 
					return;

				// Only non-blank values are remembered, so clearing the field never erases the
				// previous choice.
				if (!string.IsNullOrWhiteSpace(value))
				{
					this.LastReplaceFileWith = value;
				}

				this._currentValues.ReplaceFileWith = value;
				this.OnPropertyChanged();
			}
		}

		/// <summary>
		/// In case the user changes RollForward from FromGlobalFile to
		/// something else and back.  If it's not empty, this remembers
		/// the old value.
		/// </summary>
		public string LastReplaceFileWith
		{
			get => this._lastReplaceFileWith;
			set => this._lastReplaceFileWith = value;
		}

		/// <summary>
		/// The file path to the workpaper file we're editing
		/// </summary>
		public string SourceFilePath
		{
			get => this._sourceFilePath;
			private set => this._sourceFilePath = value;
		}

		/// <summary>
		/// The file extension of the workpaper file (e.g. .wpf)
		/// </summary>
		public string SourceFileExtension
		{
			get => this._sourceFileExtension;
			private set => this._sourceFileExtension = value;
		}

		public bool Initialized
		{
			get => this._initialized;
			set
			{
				this._initialized = value;
				if (value)
				{
					// Snapshot taken only when set to true; HasEdits compares against it. Setting
					// false keeps the previous snapshot.
					this._initializedValues = new FieldValues(this._currentValues);
				}
			}
		}

		/// <summary>
		/// If a field's value is invalid, we put the reason here.
		/// Note that some reasons for failure are not associated with
		/// a field.
		/// </summary>
		public string this[string columnName] =>
			this._fieldErrors.ContainsKey(columnName)
				? this._fieldErrors[columnName]
				: null;

		/// <summary>
		/// Always empty; errors are reported per field.
		/// </summary>
		public string Error => "";

		/// <summary>
		/// Whether to over-write a duplicate on import
		/// </summary>
		public bool Overwrite
		{
			get => this._overwrite;
			set => this._overwrite = value;
		}

		/// <summary>
		/// Called by data binding before starting an edit, allowing us to save
		/// the current state off so we can restore it in case they
		/// cancel editing.
		/// </summary>
		public void BeginEdit()
		{
			// A copy, not the reference, so later setter writes into _currentValues leave the
			// snapshot untouched. Calling BeginEdit twice overwrites the earlier snapshot.
			this._oldValues = new FieldValues(this._currentValues);
		}

		/// <summary>
		/// Called by data binding when an edit is committed.
		/// </summary>
		public void EndEdit()
		{
			this._oldValues = null;
		}

		/// <summary>
		/// Called by data binding when they cancel an edit.  We restore the original
		/// values we had from BeginEdit().
		/// </summary>
		public void CancelEdit()
		{
			if (null != this._oldValues)
			{
				// The saved snapshot itself becomes the current values, so no copy is made here;
				// BeginEdit must run again before the next cancel can restore anything.
				this._currentValues = this._oldValues;
				this._oldValues = null;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public bool HasEdits()
		{
			if (!string.IsNullOrWhiteSpace(this.Error)) return true;

			// Any outstanding field error counts as an edit, even if the values match the
			// initialized snapshot.
			if (this._fieldErrors.Count > 0) return true;

			// Uses FieldValues' value equality, not reference equality. If Initialized was never
			// set true, the snapshot is null and this always reports edits.
			return this._currentValues != this._initializedValues;
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void ClearErrors()
		{
			// Clears without raising any change notification, unlike AddError and ClearFieldError.
			this._fieldErrors.Clear();
		}

		public void AddError(string fieldName, string error)
		{
			// Indexer assignment replaces an existing error for the same field instead of throwing
			// on a duplicate key.
			this._fieldErrors[fieldName] = error;
			this.SetWorkpaperErrorFromFieldErrors();
		}

		/// <summary>
		/// If there are any field errors, make sure our workpaper level
		/// error status causes the row to be rejected.
		/// </summary>
		private void SetWorkpaperErrorFromFieldErrors()
		{
			if (this._fieldErrors.Any())
			{
				// Raises a change named after this method rather than a property; listeners must
				// match that exact name. Nothing is raised when the last error is removed.
				this.OnPropertyChanged(nameof(this.SetWorkpaperErrorFromFieldErrors));
			}
		}

		public void ClearFieldError(string fieldName)
		{
			if (this._fieldErrors.ContainsKey(fieldName))
			{
				this._fieldErrors.Remove(fieldName);
			}

			this.SetWorkpaperErrorFromFieldErrors();
		}

		/// <summary>
		/// String names of the bindable properties; they must stay equal to the property names used
		/// in change notifications and error keys.
		/// </summary>
		public class PropertyNames
		{
			public const string Index = "Index";
			public const string Name = "Name";
			public const string ReplaceFileWith = "ReplaceFileWith";
			public const string RollforwardId = "RollforwardId";
			public const string Tab = "Tab";
		}

		/// <summary>
		/// This is kind of like a "struct" to hold the values as a group, so we can
		/// compare them.
		/// </summary>
		private class FieldValues : IEquatable<FieldValues>
		{
			public string Index;
			public string Name;
			public string ReplaceFileWith;
			public RollForward RollforwardId;
			public SimpleTabViewModel Tab;

			public FieldValues()
			{}

			public FieldValues(FieldValues toCopy)
			{
				this.Index = toCopy.Index;
				this.Name = toCopy.Name;
				this.ReplaceFileWith = toCopy.ReplaceFileWith;
				this.RollforwardId = toCopy.RollforwardId;
				this.Tab = toCopy.Tab;
			}

			public bool Equals(FieldValues other)
			{
				// This is the typed Equals; the == operator routes through object.Equals, so the
				// null check here does not recurse.
				if (other == null) return false;
				if (ReferenceEquals(this, other)) return true;

				return string.Equals(this.Index, other.Index)
				       && string.Equals(this.Name, other.Name)
				       && string.Equals(this.ReplaceFileWith, other.ReplaceFileWith)
				       && this.RollforwardId == other.RollforwardId
				       && object.Equals(this.Tab, other.Tab);
			}

			public override bool Equals(object obj)
			{
				if (obj == null) return false;
				if (ReferenceEquals(this, obj)) return true;
				if (obj.GetType() != GetType()) return false;
				return this.Equals((FieldValues) obj);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					// Fields are combined with the usual multiply-by-397 mix; unchecked lets the
					// product wrap instead of throwing on overflow.
					var hashCode = (this.Index != null ? this.Index.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^
					           (this.ReplaceFileWith != null ? this.ReplaceFileWith.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ this.RollforwardId.GetHashCode();
					hashCode = (hashCode * 397) ^ (this.Tab != null ? this.Tab.GetHashCode() : 0);
					return hashCode;
				}
			}

			public static bool operator ==(FieldValues left, FieldValues right)
			{
				return object.Equals(left, right);
			}

			public static bool operator !=(FieldValues left, FieldValues right)
			{
				return !object.Equals(left, right);
			}
		}
	}
}
