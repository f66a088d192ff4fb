/*
 * Element that renders the member recorded as an exception's target site, optionally hashed,
 * through the shared reflection helper.
 */
using System;
using Galdalin.CommonLibrary.Hash;
using static Galdalin.CommonLibrary.Hash.HashRenderer;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements
{
    public class ExceptionSourceElement : Element
    {
        public const string Keyword = "ExceptionSource";

        public override string ElementName => Keyword;

        public ExceptionSourceElement()
        {
        }

        public ExceptionSourceElement(HashRendererSpec hashSpec) : 
            base(hashSpec)
        {
        }

        public string Resolve(Exception ex)
        {
            string returnValue;

            // Any exception here, including the NullReferenceException a null ex raises, becomes
            // an empty string so formatting can go on.
            try
            {
                var reflectionString = ReflectionHelper.GetReflectionString(ex.TargetSite, true);
                returnValue = ApplyOptionalHash(reflectionString);
            }
            catch
            {
                returnValue = string.Empty;
            }

            return returnValue;
        }
    }
}
