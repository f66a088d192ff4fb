/*
 * Stores a pair of Guids and two timestamps as plain settable properties with no logic. None of
 * the fields is nullable, so a new instance reads Guid.Empty for both ids and DateTime.MinValue
 * for both times until they are set.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    using System;

    public class CFRSyncBackup
    {
        private Guid _cfrguid;
        private Guid _backupcfrguid;
        private DateTime _createddttm;
        private DateTime _lastupdateddttm;

        public Guid CFRGuid
        {
            get { return this._cfrguid; }
            set { this._cfrguid = value; }
        }

        public Guid BackupCFRGuid
        {
            get { return this._backupcfrguid; }
            set { this._backupcfrguid = value; }
        }

        public DateTime CreatedDtTm
        {
            get { return this._createddttm; }
            set { this._createddttm = value; }
        }

        public DateTime LastUpdatedDtTm
        {
            get { return this._lastupdateddttm; }
            set { this._lastupdateddttm = value; }
        }

        public CFRSyncBackup()
        {
        }
    }
}
