/*
 * Carries three Guid values and a start timestamp as settable properties, with no logic,
 * validation or defaults, so callers must fill every field themselves.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Common;
using Galdalin.CommonLibrary.Messaging.Log.V2;
using Galdalin.CommonLibrary.Messaging.DS.V2;
using Galdalin.CommonLibrary.Messaging.V2;
using Galdalin.CommonLibrary.Messaging;
using Galdalin.CommonLibrary.Common.Exceptions;
using Galdalin.Engagement.Infrastructure.Interfaces;
using Galdalin.Engagement.Infrastructure.Implementations;
using Galdalin.Engagement.Data.Implementations.WorkManagement;
using PostSharp.Patterns.Diagnostics;


namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class BinderCreationWrkDataModel
    {
        #region Variables [Public]
        public Guid BinGuid { get; set; }
        public Guid Bid { get; set; }
        public Guid LfrGuid { get; set; }
        /// <summary>
        /// Its DateTimeKind is whatever the caller assigns; nothing here converts it to local or
        /// UTC time.
        /// </summary>
        public DateTime BinderCreationStartTime { get; set; }
        #endregion
    }
}
