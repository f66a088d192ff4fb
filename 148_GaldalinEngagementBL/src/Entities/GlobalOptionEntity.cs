using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Entities
{
	/// <summary>
	/// Summary description for GlobalOption.
	/// </summary>
	public class GlobalOptionEntity : IGlobalOptionEntity
	{
        private readonly GlobalOptionDataModel _dataModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalOptionEntity"/> class.
        /// </summary>
        public GlobalOptionEntity(GlobalOptionDataModel dataModel)
		{
            _dataModel = dataModel;
        }

        /// <summary>
        /// The stored option id is cast straight to the enum, so an unknown number yields an
        /// undefined enum value rather than an error.
        /// </summary>
        public GlobalOptionIds Id => (GlobalOptionIds)_dataModel.optionid;
        /// <summary>
        /// Gets a value indicating whether this <see cref="GlobalOptionEntity" /> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get 
            {
                // A missing enable flag counts as disabled.
                if (_dataModel.enableflag == null) return false;
				// A missing dbflag also counts as disabled and is traced, so null data can be
				// spotted in logs.
				if(!_dataModel.dbflag.HasValue)
				{
					GaldalinTrace.WriteLine("global optin, dbflag was null");
					return false;
				}
                // Enabled requires both the enable flag to be true and dbflag to be exactly 0; any
                // other dbflag value disables the option.
                return (_dataModel.enableflag.Value) && _dataModel.dbflag.HasValue &&  _dataModel.dbflag == 0  ; 
            }
        }

        public string Value => _dataModel.OptionValue;
        public string XMLData => _dataModel.XMLData;
        public DateTime? LastChangedDate => _dataModel.lastchangeddate;
    }
}
