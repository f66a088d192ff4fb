/*
 * Pairs an lfrguid with a clientguid as a plain property bag with no logic.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class LFR_ClientDataModel
	{
        public Guid lfrguid { get; set; }
        public Guid clientguid { get; set; }
    }
}
