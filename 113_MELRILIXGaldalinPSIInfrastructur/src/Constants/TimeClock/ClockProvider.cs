using System;
using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock
{
    /// <summary>
    /// Time Clock Provider Enum
    /// </summary>
    public enum ClockProvider
    {
        /// <summary>
        /// Foundation Practice
        /// </summary>
        FoundationPractice,
        /// <summary>
        /// SaaS Practice
        /// </summary>
        SaaSPractice,
        /// <summary>
        /// Practice Management
        /// </summary>
        PracticeManagement,
        /// <summary>
        /// Practice Advantage
        /// </summary>
        PracticeAdvantage
    }
}
