using System;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure.ParameterValidation;
using Galdalin.CommonLibrary.Infrastructure.ApplicationContext;

namespace Galdalin.Engagement.BL.Entities.impl
{
    /// <summary>
    /// Representation of the KcAssociationDetail data.
    /// </summary>
    /// <remarks>
    /// <example>
    /// // Working with a list of Entities - Get mulitiple entities using a LINQ query
    /// List<KnowledgeCoach> KnowledgeCoachs;
    /// using (IContext context = Context.Instance)
    /// {
    /// KnowledgeCoachs = context.KnowledgeCoaches.Where(lambda).ToList();
    /// }
    /// </example>
    /// <example>
    /// // Working with a single Entity - Get a single entity given a valid GUID
    /// KnowledgeCoach KnowledgeCoach;
    /// using (IContext context = Context.Instance)
    /// {
    /// KnowledgeCoach = context.KnowledgeCoaches(myValidGuid);
    /// }
    /// </example>
    /// </remarks>
    public class KnowledgeCoachEntity : IKnowledgeCoachEntity
    {


        /// <summary>
        /// The wrapped record is never replaced, so every property reflects the row passed to the
        /// constructor.
        /// </summary>
        private readonly KnowledgeCoachDataModel _dataModel;

        private readonly IContext _context;

        private KnowledgeCoachDataModel DataModel
        {
            get
            {
                return _dataModel;
            }
        }

        public BinderGuid BinderGuid
        {
            get
            {
                // The cast turns the raw binder id into the typed BinderGuid so callers cannot mix
                // it up with other guid kinds.
                return (BinderGuid)DataModel.Bid;
            }
        }

        public FileRoomGuid FileRoomGuid
        {
            get
            {
                // Same typed-guid cast as BinderGuid, for the file room id.
                return (FileRoomGuid)DataModel.LfrGuid;
            }
        }

        public Guid KCBinderGUID
        {
            get
            {
                // Returned as a plain Guid without a typed wrapper, unlike BinderGuid and
                // FileRoomGuid.
                return DataModel.KCBid;
            }
        }


        public KnowledgeCoachEntity(KnowledgeCoachDataModel dataModel, IContext context)
        {
            this._dataModel = dataModel;
            this._context = context;
        }
    }
}
