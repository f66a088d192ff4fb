/*
 * Maps a row of ContentLibrary.ParagraphTemplate for LINQ to SQL as the parent end of a
 * one-to-many link to ParagraphDefinition. It holds descriptive text, several expression strings
 * and two XML elements, and each property raises PropertyChanging before and PropertyChanged after
 * a real change. Its ParagraphDefinitions set is keyed by ParagraphTemplateID on both tables. The
 * set's attach and detach callbacks set or clear each definition's ParagraphTemplate, and that
 * setter in turn updates this set, so membership and reference stay matched whichever side is
 * edited.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;
	using System.ComponentModel;
	using System.Linq.Expressions;
	using Galdalin.KnowledgeCoach.Interface;
	using System.Xml.Linq;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.ParagraphTemplate")]
	public class ParagraphTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ParagraphTemplateID;
		
		private string _RefTag;
		
		private string _Name;
		
		private string _Description;
		
		private string _DataReferenceExpression;
		
		private string _HideConditionalExpression;
		
		private string _TipExpression;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		private System.Xml.Linq.XElement _ParagraphTemplateOpenXML;
		
		private string _ItemXML;
		
		private EntitySet<ParagraphDefinition> _ParagraphDefinitions;
		
		public ParagraphTemplate()
		{
			// Wiring the callbacks here means every Add or Remove on the set, including those made
			// by ParagraphDefinition's setter, passes through attach_ParagraphDefinitions or
			// detach_ParagraphDefinitions.
			this._ParagraphDefinitions = new EntitySet<ParagraphDefinition>(new Action<ParagraphDefinition>(this.attach_ParagraphDefinitions), new Action<ParagraphDefinition>(this.detach_ParagraphDefinitions));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ParagraphTemplateID
		{
			get
			{
				return this._ParagraphTemplateID;
			}
			set
			{
				// A new key is not pushed to definitions already in the set; each copied the key
				// into its own ParagraphTemplateID when its ParagraphTemplate was assigned.
				if ((this._ParagraphTemplateID != value))
				{
					this.SendPropertyChanging();
					this._ParagraphTemplateID = value;
					this.SendPropertyChanged("ParagraphTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefTag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string RefTag
		{
			get
			{
				return this._RefTag;
			}
			set
			{
				if ((this._RefTag != value))
				{
					this.SendPropertyChanging();
					this._RefTag = value;
					this.SendPropertyChanged("RefTag");
				}
			}
		}
		
		/// <summary>
		/// Name and Description have tighter column limits, 64 and 128, than the NVarChar(MAX)
		/// expression columns; the setters do not enforce them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataReferenceExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string DataReferenceExpression
		{
			get
			{
				return this._DataReferenceExpression;
			}
			set
			{
				if ((this._DataReferenceExpression != value))
				{
					this.SendPropertyChanging();
					this._DataReferenceExpression = value;
					this.SendPropertyChanged("DataReferenceExpression");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HideConditionalExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string HideConditionalExpression
		{
			get
			{
				return this._HideConditionalExpression;
			}
			set
			{
				if ((this._HideConditionalExpression != value))
				{
					this.SendPropertyChanging();
					this._HideConditionalExpression = value;
					this.SendPropertyChanged("HideConditionalExpression");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string TipExpression
		{
			get
			{
				return this._TipExpression;
			}
			set
			{
				if ((this._TipExpression != value))
				{
					this.SendPropertyChanging();
					this._TipExpression = value;
					this.SendPropertyChanged("TipExpression");
				}
			}
		}
		
		/// <summary>
		/// Both XML columns are excluded from update concurrency checks; since XElement compares by
		/// reference, only assigning a different element raises change events, and editing one in
		/// place does not.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement MetaDataXML
		{
			get
			{
				return this._MetaDataXML;
			}
			set
			{
				if ((this._MetaDataXML != value))
				{
					this.SendPropertyChanging();
					this._MetaDataXML = value;
					this.SendPropertyChanged("MetaDataXML");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplateOpenXML", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement ParagraphTemplateOpenXML
		{
			get
			{
				return this._ParagraphTemplateOpenXML;
			}
			set
			{
				if ((this._ParagraphTemplateOpenXML != value))
				{
					this.SendPropertyChanging();
					this._ParagraphTemplateOpenXML = value;
					this.SendPropertyChanged("ParagraphTemplateOpenXML");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ItemXML
		{
			get
			{
				return this._ItemXML;
			}
			set
			{
				if ((this._ItemXML != value))
				{
					this.SendPropertyChanging();
					this._ItemXML = value;
					this.SendPropertyChanged("ItemXML");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ParagraphTemplate_ParagraphDefinition", Storage="_ParagraphDefinitions", ThisKey="ParagraphTemplateID", OtherKey="ParagraphTemplateID")]
		public EntitySet<ParagraphDefinition> ParagraphDefinitions
		{
			get
			{
				return this._ParagraphDefinitions;
			}
			set
			{
				// Assign empties and refills the existing set, firing detach for old members and
				// attach for new ones, rather than replacing the set object.
				this._ParagraphDefinitions.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_ParagraphDefinitions(ParagraphDefinition entity)
		{
			// The template is marked as changing before the definition's reference moves; that
			// setter also removes the definition from any earlier template's set and copies this
			// template's key.
			this.SendPropertyChanging();
			entity.ParagraphTemplate = this;
		}
		
		private void detach_ParagraphDefinitions(ParagraphDefinition entity)
		{
			this.SendPropertyChanging();
			// Clearing the reference also sets the definition's ParagraphTemplateID to Guid.Empty
			// through ParagraphDefinition's setter.
			entity.ParagraphTemplate = null;
		}
	}
}
