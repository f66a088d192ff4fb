/*
 * Rounds decimal or double values to a multiple of a RoundingLevel, whose int value is the step,
 * with three rules for values exactly halfway between multiples. Double overloads convert to
 * decimal and back; every public overload casts the level to int and calls a private decimal
 * worker that divides by the level, rounds to a whole count and multiplies back.
 * MessageIdExtensions adds a Text() call that fetches a message from ErrorHandler.
 */
using Galdalin.CommonLibrary;
using System;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Infrastructure
{
    public class RoundHelper
    {
        #region Round with midpoint to even 

        public static decimal RoundWithMidpointToEven(decimal unrounded, RoundingLevel level)
        {
            return RoundWithMidpointToEven(unrounded, (int)level);
        }

        public static double RoundWithMidpointToEven(double unrounded, RoundingLevel level)
        {
            return (double)RoundWithMidpointToEven((decimal)unrounded, (int)level);
        }

        private static decimal RoundWithMidpointToEven(decimal unrounded, int level)
        {
            // Level 10, value 25: 2.5 rounds to the even 2, giving 20; level 0 returns the value
            // unchanged.
            return (level == 0) // Avoid dividing by zero
                ? unrounded
                : Math.Round(unrounded / level, 0, MidpointRounding.ToEven) * level;
        }
        #endregion

        #region Round with midpoint away from zero

        public static decimal RoundWithMidpointAwayFromZero(decimal unrounded, RoundingLevel level)
        {
            return RoundWithMidpointAwayFromZero(unrounded, (int)level);
        }

        public static double RoundWithMidpointAwayFromZero(double unrounded, RoundingLevel level)
        {
            return (double)RoundWithMidpointAwayFromZero((decimal)unrounded, (int)level);
        }

        private static decimal RoundWithMidpointAwayFromZero(decimal unrounded, int level)
        {
            // Level 10, value 25: 2.5 rounds away from zero to 3, giving 30; -25 gives -30.
            return Math.Round(unrounded / level, 0, MidpointRounding.AwayFromZero) * level;
        }
        #endregion

        #region Round with midpoint to ceiling

        public static decimal RoundWithMidpointToCeiling(decimal unrounded, RoundingLevel level)
        {
            return RoundWithMidpointToCeiling(unrounded, (int)level);
        }

        public static double RoundWithMidpointToCeiling(double unrounded, RoundingLevel level)
        {
            return (double)RoundWithMidpointToCeiling((decimal)unrounded, (int)level);
        }

        private static decimal RoundWithMidpointToCeiling(decimal unrounded, int level)
        {
            // Midpoints go toward positive infinity, so at level 10, 25 gives 30 and -25 gives
            // -20; other values round to the nearest multiple.
            return level * (IsMidpoint(unrounded, level) 
                ? Math.Ceiling(unrounded / level)
                : Math.Round(unrounded / level, 0));
        }

        private static bool IsMidpoint(decimal actual, int level)
        {
            decimal remainder = Math.Abs(actual - (Convert.ToInt32(actual) / level) * level);
            return remainder * 2 == level;
        }
        #endregion
    }

    public static class MessageIdExtensions
    {
        public static string Text(this MessageId messageId) => ErrorHandler.GetMessage(messageId, "");
    }
}
