/*
 * Passes when the value, converted to a 16-bit integer (null becomes 0), names a binder type that
 * Context.Instance can find; the context is disposed after each lookup.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredValidBinderTypeAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            using (var context = Context.Instance)
            {
                return context.GetBinderType(Convert.ToInt16(value)) != null;
            }
        }
    }
}
