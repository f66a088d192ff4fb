/*
 * Checks that a proposed roll-forward value is a defined member of the RollForward enum. Every
 * failure, including an exception, goes into the returned ValidationResult under the "RollForward"
 * key instead of being thrown.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities.Enums;
using System;
using Galdalin.Engagement.BL.Models;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.CommonLibrary.Infrastructure.Exceptions;


namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class DefineWorkpaperRollForwardValidator : IValidateDefineWorkpaperRollForward
    {
        public ValidationResult Validate(ValidateDefineWorkpaperFieldRequest request)
        {

            var result = new ValidationResult();
            try
            {
                // A null value fails at once, so the unboxing cast below never sees null.
                if (request.ProposedValue == null)
                {
                    result.Add("RollForward", "Roll Forward value was not an allowed value");
                    return result;
                }

                // If the boxed value cannot be unboxed to RollForward, the cast throws and the
                // catch block reports the same message.
                var rollForward = (RollForward)request.ProposedValue;
                // Rejects numbers that have no named member, such as an integer cast to the enum
                // outside its defined range.
                if (!Enum.IsDefined(typeof(RollForward), rollForward))
                {
                    result.Add("RollForward", "Roll Forward value was not an allowed value");
                }


            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                result.Add("RollForward", "Roll Forward value was not an allowed value");
            }


            return result;
        }
    }
}
