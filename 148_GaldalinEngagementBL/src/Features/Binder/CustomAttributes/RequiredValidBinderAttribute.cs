/*
 * Passes a list of binders only when each one's BinderGuid is non-null and does not report
 * IsEmptyGuid; any other value fails, while an empty list passes.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredValidBinderAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var isValid = false;
            if (value is System.Collections.Generic.List<Entities.IBinderEntity> binderCollection)
            {
                isValid = binderCollection.All(bs => bs.BinderGuid != null && !bs.BinderGuid.IsEmptyGuid);
            }

            return isValid;
        }
    }
}
