/*
 * Holds one selectable journal column (id, selection flag, abbreviation and name) for data
 * binding. Each setter raises PropertyChanged only when the new value differs from the stored one.
 * Equality and hash code use the id alone, so two instances with the same id are equal whatever
 * their selection or text.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using Galdalin.TrialBalance.UI.Annotations;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
	public class ColumnViewModel : INotifyPropertyChanged
	{
		#region Private ivar's

		private int _id;
		private bool _selected;
		private string _abbreviation;
		private string _name;

		#endregion

		#region Public Properties

		public int Id
		{
			get { return _id; }
			set
			{
				// An assignment that changes nothing returns early, so listeners get no event for
				// it.
				if ( value == _id )
					return;

				_id = value;

				OnPropertyChanged( nameof(Id) );
			}
		}

		public bool Selected
		{
			get { return _selected; }
			set
			{
				if ( value == _selected )
					return;

				_selected = value;

				OnPropertyChanged( nameof( Selected ) );
			}
		}

		public string Abbreviation
		{
			get { return _abbreviation; }
			set
			{
				// String == compares content, so an equal string from another instance raises no
				// event.
				if ( value == _abbreviation )
					return;

				_abbreviation = value;

				OnPropertyChanged( nameof(Abbreviation) );
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				if ( value == _name )
					return;

				_name = value;

				OnPropertyChanged( nameof( Name ) );
			}
		}

		#endregion

		#region Property Change events

		public event PropertyChangedEventHandler PropertyChanged;

		protected bool Equals( ColumnViewModel other )
		{
			return _id == other._id;
		}

		public override bool Equals( object obj )
		{
			if ( ReferenceEquals( null, obj ) )
				return false;
			if ( ReferenceEquals( this, obj ) )
				return true;
			// The runtime types must match exactly, so a subclass instance never equals a base
			// instance, even with the same id.
			if ( obj.GetType() != GetType() )
				return false;

			return Equals( (ColumnViewModel) obj );
		}

		public override int GetHashCode()
		{
			// Uses the same id as Equals, so equal instances hash alike.
			return _id;
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged( string propertyName )
		{
			// Copying the delegate first means a handler removed on another thread between the
			// check and the call cannot cause a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;

			if ( handler != null ) handler( this, new PropertyChangedEventArgs( propertyName ) );
		}

		#endregion
	}
}
