/*
 * Wraps a vendor-year data model for tax data. The line and option-code collections are fetched
 * through the queries object, which is passed this entity. Each fetch goes through a LazyProperty
 * field's Get with a factory lambda. LinesDictionary is built from Lines, so reading it also
 * triggers the line query when nothing has been loaded yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanteLio.RefactoringTask;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;

namespace Galdalin.TrialBalance.BL.Entities
{
	[DoAsDescribed("Rename to AoptxVendorYearEntity")]
	public class TaxVendorYearEntity : ITaxVendorYearEntity
	{
		#region Fields

		private readonly TaxVendorYearDataModel _dataModel;
		private readonly IAoptxQueries _queries;
		/// <summary>
		/// Holds the tax lines returned by GetAllTaxLines.
		/// </summary>
		private readonly LazyProperty<List<ITaxLineEntity>> _lines = new LazyProperty<List<ITaxLineEntity>>();
		/// <summary>
		/// Key is the pair (TaxEntityId, Index) of each line.
		/// </summary>
		private readonly LazyProperty<Dictionary<Tuple<int, string>, ITaxLineEntity>> _linesDictionary = new LazyProperty<Dictionary<Tuple<int, string>, ITaxLineEntity>>();
		private readonly LazyProperty<List<ITaxOptionCodeEntity>> _optionCodes = new LazyProperty<List<ITaxOptionCodeEntity>>();

		#endregion

		#region Constructors

		public TaxVendorYearEntity(TaxVendorYearDataModel dataModel, IAoptxQueries queries)
		{
			_dataModel = dataModel;
			_queries = queries;
		}

		#endregion

		#region Public properties

		#region ITaxVendorYearEntity members

		public TaxVendorYearDataModel DataModel
		{
			get { return _dataModel; }
		}

		public int Year
		{
			get { return _dataModel.Year; }
		}

		public List<ITaxLineEntity> Lines
		{
			// The factory passes this entity to the query and runs only when Get calls it.
			get { return _lines.Get(() => _queries.GetAllTaxLines(this)); }
		}

		public Dictionary<Tuple<int, string>, ITaxLineEntity> LinesDictionary
		{
            // ToDictionary throws ArgumentException if two lines share the same TaxEntityId and
            // Index pair. For example, lines (5, "A") and (5, "A") would fail, while (5, "A") and
            // (6, "A") are kept apart.
            get { return _linesDictionary.Get(() => Lines.ToDictionary(l => new Tuple<int, string>(l.TaxEntityId, l.Index), l => l)); }
        }

        public List<ITaxOptionCodeEntity> OptionCodes
		{
			// Loaded the same way as Lines, with this entity passed to GetAllTaxOptionCodes.
			get { return _optionCodes.Get(() => _queries.GetAllTaxOptionCodes(this)); }
		}
		#endregion

		#endregion
	}
}
