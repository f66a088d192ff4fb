/*
 * Holds the editable state of one tickmark for data binding: the current values, a snapshot taken
 * when SetInitalized is called, and a snapshot taken when the current edit began. Each text or Id
 * setter ignores an unchanged value, calls BeginEdit so the first change after initialization
 * captures the previous values, then raises PropertyChanged. HasEdits compares the current values
 * against whichever snapshot applies, and CancelEdit restores the edit snapshot. Field errors are
 * stored per field name and read through IDataErrorInfo, and HasErrorsOrNeedsEdits combines them
 * with the check that Name and Description are filled in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.TrialBalance.UI.Annotations;

namespace Galdalin.TrialBalance.UI.MVP.TickmarkDefinition
{
	public class TickmarkViewModel : INotifyPropertyChanged, IEditableObject, IDataErrorInfo
	{
		/// <summary>
		/// Error message for each field name. SetFieldError only adds names that pass
		/// ValidateFieldName and never stores a blank message.
		/// </summary>
		readonly Dictionary<string, string> _fieldErrors = new Dictionary<string, string>();

		FieldValues _currentValues = new FieldValues();
		bool _initialized;
		/// <summary>
		/// Snapshot taken by SetInitalized and null until then, so IsNewlyCreated and HasEdits
		/// check IsInitialized before reading it.
		/// </summary>
		FieldValues _initializedValues;
		/// <summary>
		/// Values from before the current edit, or null when no edit is open.
		/// </summary>
		FieldValues _oldValues;

		#region property members 
		public int? Id
		{
			get { return _currentValues.Id; }
			set
			{
				if (value == _currentValues.Id)
					return;

				// Must run before the assignment so that the snapshot holds the previous value.
				BeginEdit();
				_currentValues.Id = value;
				OnPropertyChanged();
			}
		}

		public string Name
		{
			get { return _currentValues.Name; }
			set
			{
				if (value == _currentValues.Name)
					return;

				BeginEdit();
				_currentValues.Name = value;
				OnPropertyChanged();
			}
		}

		public string Description
		{
			get { return _currentValues.Description; }
			set
			{
				if (value == _currentValues.Description)
					return;

				BeginEdit();
				_currentValues.Description = value;
				OnPropertyChanged();
			}
		}

		public string Filename
		{
			get { return _currentValues.FileName; }
			set
			{
				if (value == _currentValues.FileName)
					return;

				BeginEdit();
				_currentValues.FileName = value;
				OnPropertyChanged();
			}
		}

		public Image Image
		{
			get { return _currentValues.Image; }
			// Opens no edit and raises no notification. FieldValues equality also ignores Image,
			// so changing only the image does not make HasEdits return true.
			set { _currentValues.Image = value; }
		}
		#endregion

		#region IDataErrorInfo
		string IDataErrorInfo.this[string columnName]
		{
			get
			{
				if (!_fieldErrors.ContainsKey(columnName))
					return null;

				var errorMessage = _fieldErrors[columnName];
				if (string.IsNullOrWhiteSpace(errorMessage))
				{
					// Blank entries are pruned when read and reported as no error.
					_fieldErrors.Remove(columnName);
					return null;
				}

				return errorMessage;
			}
		}

		string IDataErrorInfo.Error => Error;

		private string Error { get; set; }
		#endregion

		#region IEditableObject

		public void BeginEdit()
		{
			// Before SetInitalized, changes count as initial loading and no snapshot is taken.
			if (!IsInitialized())
				return;

			// Only the first change of an edit takes a snapshot, so later setter calls keep the
			// original values.
			if (null == _oldValues)
				_oldValues = new FieldValues(_currentValues);
		}

		public void EndEdit()
		{
			_oldValues = null;
		}

		public void CancelEdit()
		{
			if (null == _oldValues)
				return;

			// The snapshot object itself becomes the current values.
			_currentValues = _oldValues;
			EndEdit();
		}
		#endregion
		public event PropertyChangedEventHandler PropertyChanged;

		public bool IsInitialized()
		{
			return _initialized;
		}

		public bool IsNewlyCreated()
		{
			// The default FieldValues sets FileName to an empty string, so a null or blank
			// Filename both count as unset.
			return IsInitialized()
				   && !_initializedValues.Id.HasValue
				   && string.IsNullOrWhiteSpace(_initializedValues.Name)
				   && string.IsNullOrWhiteSpace(_initializedValues.Description)
				   && string.IsNullOrWhiteSpace(_initializedValues.FileName);
		}

		public void SetInitalized()
		{
			_initialized = true;
			_initializedValues = new FieldValues(_currentValues);
		}

		public bool MinimumFieldsSetForSaving()
		{
			if (string.IsNullOrWhiteSpace(_currentValues.Name))
				return false;

			if (string.IsNullOrWhiteSpace(_currentValues.Description))
				return false;

			return true;
		}

		public bool NeedsEdits()
		{
			return !MinimumFieldsSetForSaving();
		}

		public bool HasErrorsOrNeedsEdits()
		{
			if (NeedsEdits())
				return true;

			if (!string.IsNullOrWhiteSpace(Error))
				return true;

			if (_fieldErrors.Count > 0)
				return true;

			return false;
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public bool HasEdits()
		{
		    if (!IsInitialized())
		        return false;

			// During an edit, the comparison is against the values from before it began. For
			// example, changing Name from A to B and back to A reports no edits.
			if (null != _oldValues)
				return _currentValues != _oldValues;

		    return _currentValues != _initializedValues;
		}

		public void ClearErrors()
		{
			Error = string.Empty;
			_fieldErrors.Clear();
		}

		/// <summary>
		/// A blank message removes the field's error. Any other message replaces the field's
		/// earlier message.
		/// </summary>
		public void SetFieldError(string fieldName, string errorMessage)
		{
			ValidateFieldName(fieldName);

			if (string.IsNullOrWhiteSpace(errorMessage))
			{
				if (_fieldErrors.ContainsKey(fieldName))
				{
					_fieldErrors.Remove(fieldName);
				}
			}
			else
			{
				_fieldErrors[fieldName] = errorMessage;
			}
		}

		void ValidateFieldName(string fieldName)
		{
			if (string.IsNullOrWhiteSpace(fieldName))
			{
				throw new ArgumentNullException(nameof(fieldName));
			}

			// Names not listed in TickmarkRequestModel.FieldNames.AllFieldNames are rejected with
			// ArgumentOutOfRangeException.
			if (!TickmarkRequestModel.FieldNames.AllFieldNames.Contains(fieldName))
			{
				throw new ArgumentOutOfRangeException(nameof(fieldName));
			}
		}

		public void EndEditIfNoErrors()
		{
			// Required fields that are blank, or any recorded error, leave the edit open, so
			// CancelEdit can still restore the earlier values.
			if (!HasErrorsOrNeedsEdits())
				EndEdit();
		}

		/// <summary>
		/// Equality and hashing cover Id, Name, Description and FileName, but not Image.
		/// </summary>
		private class FieldValues : IEquatable<FieldValues>
		{
			public string Description;
			public string FileName;
			public int? Id;
			public Image Image;
			public string Name;

			public FieldValues()
			{
				Description = string.Empty;
				FileName = string.Empty;
				Name = string.Empty;
			}

			public FieldValues(FieldValues toCopy)
			{
				Description = string.Empty;
				FileName = string.Empty;
				Name = string.Empty;

				Id = toCopy.Id;
				Name = toCopy.Name;
				Description = toCopy.Description;
				FileName = toCopy.FileName;
				Image = toCopy.Image;
			}

			public bool Equals(FieldValues other)
			{
				// The cast to object avoids the overloaded == operator, which would call back into
				// Equals.
				if (null == (object)other)
					return false;

				if (ReferenceEquals(this, other))
					return true;

				return Equals(Id, other.Id)
					   && string.Equals(Name, other.Name)
					   && string.Equals(Description, other.Description)
					   && string.Equals(FileName, other.FileName);
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
					return false;

				if (ReferenceEquals(this, obj))
					return true;

				if (obj.GetType() != GetType())
					return false;

				return Equals((FieldValues) obj);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					// Combines the fields with the multiply-by-397-and-XOR pattern. Image is
					// skipped to stay consistent with Equals.
					var hashCode = Id.HasValue ? Id.GetHashCode() : 0;
					hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
					hashCode = (hashCode*397) ^ (Description != null ? Description.GetHashCode() : 0);
					hashCode = (hashCode*397) ^ (FileName != null ? FileName.GetHashCode() : 0);
					return hashCode;
				}
			}

			public static bool operator ==(FieldValues left, FieldValues right)
			{
				// Static object.Equals handles null on either side, then calls the Equals(object)
				// override.
				return Equals(left, right);
			}

			public static bool operator !=(FieldValues left, FieldValues right)
			{
				return !Equals(left, right);
			}
		}

		/// <summary>
		/// The constants match the property names that OnPropertyChanged reports through
		/// CallerMemberName.
		/// </summary>
		public class FieldNames
		{
			public const string Id = "Id";
			public const string Name = "Name";
			public const string Description = "Description";
			public const string Filename = "Filename";
			public const string Image = "Image";

			public static List<string> AllFieldNames = new List<string>
			{
				Id, Name, Description, Filename, Image
			};
		}
	}
}
