/*
 * Template that adds a list of SDK client filter expressions to the column map held by
 * TemplateDataCommon.
 */
using System;
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    /// <summary>
    /// Represents the Template Data Object
    /// </summary>
    public class TemplateData: TemplateDataCommon, ITemplateData
    {
        #region Constructor
        /// <summary>
        /// The parameterless constructor leaves both the column map and the filter list null.
        /// </summary>
        public TemplateData()
        {
        }

        public TemplateData(Dictionary<IColumn, IColumn> columns, List<MELRILIX.Galdalin.TPI.SDK.Client.Expression> filters)
            : base(columns)
        {
            this.MappedColumns = columns;
            // The list is stored by reference, so later changes the caller makes to it show
            // through FilterList.
            this.FilterList = filters;
        }
        #endregion

        #region ITemplateData Members
        private List<MELRILIX.Galdalin.TPI.SDK.Client.Expression> filterList;
        public List<TPI.SDK.Client.Expression> FilterList
        {
            get
            {
                return this.filterList;
            }
            set
            {
                this.filterList = value;
            }
        }
        #endregion

    }
}
