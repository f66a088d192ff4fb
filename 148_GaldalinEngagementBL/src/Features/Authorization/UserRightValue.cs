/*
 * Pairs a numeric right id with an allowed flag, both fixed at construction because the setters
 * are private. The int constructor accepts only ids defined in FunctionalRights, and the enum
 * constructor delegates to it. ToString gives a three-line description, which UserCategoryRights
 * repeats for each entry in its full diagnostic output.
 */
using System;
using System.Text;

using Galdalin.Engagement.Infrastructure.DataContracts.Authorization;

using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class UserRightValue
    {
        private int _id;
        private bool _allowed;

        /// <summary>
        /// RightsBuilder calls this with raw bit values, so every bit in its category lists must
        /// equal a defined FunctionalRights value, or this constructor throws.
        /// </summary>
        public UserRightValue(int id, bool allowed)
        {
            try
            {
                // Enum.IsDefined with an int looks for a member with exactly that value, so a
                // combined value such as 0x0003 fails unless a member has exactly that value.
                if(!Enum.IsDefined(typeof(FunctionalRights), id))
                {
                    throw new ArgumentException("not in defined values", "id");
                }

                Id = id;
                Allowed = allowed;
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }
        
        /// <summary>
        /// Delegates to the int constructor, so the range check runs there; this body adds nothing.
        /// </summary>
        public UserRightValue(FunctionalRights id, bool allowed)
            : this((int) id, allowed)
        {
            try
            {
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }

        public int Id
        {
            get
            {
                try
                {
                    return _id;
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }

            private set
            {
                try
                {
                    _id = value;
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
        
        public bool Allowed
        {
            get
            {
                try
                {
                    return _allowed;
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }

            private set
            {
                try
                {
                    _allowed = value;
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// The output lines are "UserRightValue", "Id: n" and "Allowed: True" or "False", each
        /// ending in a newline, so each right appears as its own block in the category dump.
        /// </summary>
        public override string ToString()
        {
            try
            {
                var stringBuilder = new StringBuilder(500);
                stringBuilder.AppendLine("UserRightValue");
                stringBuilder.AppendLine("Id: " + Id.ToString());
                stringBuilder.AppendLine("Allowed: " + Allowed.ToString());
                string output = stringBuilder.ToString();
                stringBuilder.Clear();
                stringBuilder.Length = 0;
                return output;
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }
    }
}
