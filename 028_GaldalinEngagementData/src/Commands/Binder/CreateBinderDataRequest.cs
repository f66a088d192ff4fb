/*
 * Holds one binder data model as the whole payload of a request.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Commands.Binder
{
    public class CreateBinderDataRequest
    {
        public BinderDataModel DataModel { get; set; }
    }
}
