/*
 * Holds one row of a stored-procedure result with three text columns. No ColumnAttribute gives a
 * Name, so LINQ to SQL matches each result column to the property of the same name and fills it
 * through the Storage field.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	public class USP_KC_Admin_GetDatabaseVersionResult
	{
		private string _DatabaseType;

		private string _DatabaseName;

		private string _DatabaseVersion;

		public USP_KC_Admin_GetDatabaseVersionResult()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseType", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string DatabaseType
		{
			get
			{
				return this._DatabaseType;
			}
			set
			{
				// Unlike the entity classes, these setters raise no events, because instances are
				// only filled from a result set and are not change-tracked.
				if ((this._DatabaseType != value))
				{
					this._DatabaseType = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseName", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string DatabaseName
		{
			get
			{
				return this._DatabaseName;
			}
			set
			{
				if ((this._DatabaseName != value))
				{
					this._DatabaseName = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseVersion", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string DatabaseVersion
		{
			get
			{
				return this._DatabaseVersion;
			}
			set
			{
				if ((this._DatabaseVersion != value))
				{
					this._DatabaseVersion = value;
				}
			}
		}
	}

}
