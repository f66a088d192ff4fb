/*
 * Extends the Binder row handlers so that, when Parameters reports a different firm, a binder type
 * in the custom range is replaced by a fixed type that depends on the locale. Both RowAdded and
 * RowUpdated take the same row the base class calls rowSource, rewrite it, and only then delegate.
 * As a result, the base inserts and finalize adjustment see the new type.
 */
using System.Data;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Services;
using Galdalin.Engagement.BL.Sync;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Infrastructure.Serialization;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.CommonLibrary;
using Galdalin.Engagement.BL.Services;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events
{
    internal class BinderEvents : Binder.Events.BinderEvents
    {
        public BinderEvents(IWmAdminDataAccessLayer localAdminDataAccessLayer,
            IWmAdminDataAccessLayer remoteAdminDataAccessLayer, IWmBinDataAccessLayer localBinDataAccessLayer,
            IWmBinDataAccessLayer remoteBinDataAccessLayer, Parameters parameters)
            : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, localBinDataAccessLayer, remoteBinDataAccessLayer,
                   parameters)
        {
            // Same Parameters reference the base receives, kept here because the base field is
            // private.
            _packageParameters = parameters;
        }

        public override void RowAdded(object sender, RowChangeEventArgs e)
        {
            DataRow binderRow = e.Source ? e.RowDestination : e.RowSource;

            SetBinderTypeToOtherIfDifferentFirm(binderRow);

            base.RowAdded(sender, e);
        }

        public override void RowUpdated(object sender, RowChangeEventArgs e)
        {
            DataRow binderRow = e.Source ? e.RowDestination : e.RowSource;

            SetBinderTypeToOtherIfDifferentFirm(binderRow);

            base.RowUpdated(sender, e);
        }
        
        #region Private Members

        private readonly Parameters _packageParameters;
        private const short CustomBinderStatusRangeStart = 10001;
        private const short OtherBinderTypeAustralia = 210;
        private const short OtherBinderTypeCanada = 108;
        private const short OtherBinderTypeUs = 7;

        /// <summary>
        /// Example: with DifferentFirm set and Canada as locale, bndtype 10005 becomes 108; bndtype
        /// 500, or any value while DifferentFirm is false, stays unchanged.
        /// </summary>
        private void SetBinderTypeToOtherIfDifferentFirm(DataRow row)
        {
            if (!_packageParameters.DifferentFirm)
                return;
            // Unboxing to short throws if bndtype holds DBNull or another numeric type.
            if ((short)row["bndtype"] < CustomBinderStatusRangeStart)
                return;

            if (Localization.IsEnglishAustralia)
                row["bndtype"] = OtherBinderTypeAustralia;
            else if (Localization.IsCanada)
                row["bndtype"] = OtherBinderTypeCanada;
            else
                row["bndtype"] = OtherBinderTypeUs;

        }

        #endregion

    }
}
