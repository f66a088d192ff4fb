/*
 * Adjusts the binder pattern factory for moving a binder: the "Binder" table gets its own
 * comparison and preserve patterns, and every other table name is handled by the binder factory.
 * Both constructors pass their arguments straight to the matching binder constructors.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Client.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Patterns;
using Galdalin.Engagement.Infrastructure.Guids;
using static Galdalin.CommonLibrary.ExceptionManagement.ExceptionManagement;

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder.Patterns
{
    public class PatternFactory : Binder.Patterns.PatternFactory, IPatternFactory
    {
        public PatternFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer, IWmAdminDataAccessLayer remoteAdminDataAccessLayer, Binder.Parameters parameters) : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters)
        {
        }

        public PatternFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer, IWmAdminDataAccessLayer remoteAdminDataAccessLayer, Binder.Parameters parameters, Client.Patterns.IPatternFactory clientPatternFactory) : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters, clientPatternFactory)
        {
        }

        /// <summary>
        /// For "Binder", the comparison looks only at the nullable lastchangeddateDestCFR date.
        /// This replaces the binder factory's ComparisonPatternBinder.
        /// </summary>
        public override IComparisonPattern CreateComparisonPattern(string tableName)
        {
            switch (tableName)
            {
                case "Binder":
                    return new ComparisonPatternNullableDate("lastchangeddateDestCFR");

                default:
                    return base.CreateComparisonPattern(tableName);
            }
        }

        /// <summary>
        /// For "Binder", only lfrGuid is preserved, so the retention, DCD and CFR columns that the
        /// binder factory keeps on update are overwritten by the move.
        /// </summary>
        public override IPreservePattern CreatePreservePattern(string tableName, FileRoomGuid fileRoomGuid)
        {
            switch (tableName)
            {
                case "Binder":
                    return new PreservePatternGuid("lfrGuid", fileRoomGuid);
                default:
                    return base.CreatePreservePattern(tableName, fileRoomGuid);
            }
        }
    }
}
