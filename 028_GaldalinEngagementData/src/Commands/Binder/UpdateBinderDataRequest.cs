/*
 * Carries one BinderDataModel as the payload of an update-binder request, through a property
 * backed by a plain field with no checks.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder
{
    /// <summary>
    ///    DataRequest Model for UpdateBinderDataRequest
    /// </summary>
    public class UpdateBinderDataRequest
    {
        /// <summary>
        /// Starts out null until the DataModel setter assigns it.
        /// </summary>
        private BinderDataModel _binderDataModel;

        public BinderDataModel DataModel
        {
            get { return _binderDataModel; }
            set { _binderDataModel = value; }
        }
    }
}
