/*
 * Passes a list of binder and staff pairs only when every pair has non-null staff and a binder
 * whose BinderGuid differs from Guid.Empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredBinderStaffAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var isValid = false;
            // Any value not of this exact list type, null included, fails; an empty list passes
            // because All is true when there are no elements.
            if (value is System.Collections.Generic.List<(Entities.IBinderEntity binder, Entities.IStaffEntity staff)> binderStaff)
            {
                isValid = binderStaff.All(bs => bs.staff != null && bs.binder.BinderGuid != Guid.Empty);
            }

            return isValid;
        }
    }
}
