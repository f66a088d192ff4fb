/*
 * Base for the formatter's placeholder elements: it holds an optional hash spec, rebuilds an
 * element's spec text, and lets subclasses pass resolved text through that hash.
 */
using System.Collections.Generic;
using Galdalin.CommonLibrary.Hash;
using static Galdalin.CommonLibrary.Hash.HashRenderer;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements
{
    public abstract class Element : IElementSpecString
    {
        public HashRendererSpec HashSpec { get; private set; }

        public virtual string ElementName => string.Empty;

        protected Element()
        {
        }

        protected Element(HashRendererSpec hashSpec)
        {
            HashSpec = hashSpec;
        }


        /// <summary>
        /// Inverse of ElementParser: with a spec this gives Name|Base|Length, and without one just
        /// the name, which is empty for this base class.
        /// </summary>
        public virtual string ReconstructSpecString()
        {
            var components = new List<string> { ElementName };

            if (HashSpec != null)
            {
                components.Add(HashSpec.Base.ToString());
                components.Add(HashSpec.Length.ToString());
            }

            return string.Join("|", components);
        }

        public string ApplyOptionalHash(string input)
        {
            string returnValue;

            // Without a spec the input passes through unchanged, and any exception while hashing
            // yields an empty string.
            try
            {
                returnValue = 
                    HashSpec != null 
                        ? HashString.Compute(input, HashSpec.Base, HashSpec.Length) 
                        : input;
            }
            catch
            {
                returnValue = string.Empty;
            }

            return returnValue;
        }
    }
}
