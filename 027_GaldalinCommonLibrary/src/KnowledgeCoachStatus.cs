using System;
using Microsoft.Win32;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Patterns.Exceptions;
using Galdalin.Patterns.Exceptions.Logging;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// class to check for KnowledgeCoach existence as well as interacting with KnowledgeCoach installation.
    /// </summary>
    public class KnowledgeCoachStatus
    {
        #region Public Methods

        /// <summary>
        /// Static method to check for KnowledgeCoach existence
        /// </summary>
        /// <returns>Boolean</returns>
        [Log(AttributeExclude = true)]
        public static bool IsKnowledgeCoachInstalled()
        {            

            // A missing, empty or whitespace-only install version counts as not installed; any
            // other text counts as installed, whatever the version.
            return !string.IsNullOrWhiteSpace(Galdalin.Engagement.Common.WmRegistryLocalMachine.KcInstallationVersion);
        }
        #endregion
    }
}
